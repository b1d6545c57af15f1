using UnityEngine;

/// <summary>
/// Only the POACHER2CATCHWITHSHIELD quest follows the player's shield-on-hold flag each unpaused
/// normal frame; any other QuestID forces status to false.
/// </summary>
public class QuestPowShieldCatch : Quest
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.myState == GameManager.State.NORMAL)
        {
            if (!GameManager.Paused)
            {
                if (QuestID == QuestManager.QUEST_ID.POACHER2CATCHWITHSHIELD)
                {
                    status = PlayerCharacter.PowShieldOnHold;
                }
                else
                {
                    status = false;
                }
            }
        }
    }
}
