/*
 * Handles only the SHIELD_DONOTUSE_INAGAME quest, and only in ESCAPE_SPECIAL state, where status
 * copies the game's do-not-use flag. In NORMAL play and for any other QuestID, status is left as
 * it is.
 */
using UnityEngine;

public class QuestShield : Quest
{
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (GameManager.myState == GameManager.State.NORMAL || GameManager.myState == GameManager.State.ESCAPE_SPECIAL)
        {
            if (!GameManager.Paused)
            {
                if (GameManager.Level >= requiredLevel)
                {
                    if (QuestID == QuestManager.QUEST_ID.SHIELD_DONOTUSE_INAGAME && 
                        GameManager.myState == GameManager.State.ESCAPE_SPECIAL)
                    {
                        status = GameManager.questShieldDoNotUseInAGame;
                    }
                }
            }

        }
    }
}
