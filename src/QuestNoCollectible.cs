/*
 * Works in two modes, chosen by whether a boss is assigned. With a boss, the
 * no-bugs-until-game-over quest latches when a game flag is set; without one, the quest completes
 * once the no-collectible tree count reaches requiredTree. It is checked in ESCAPE_SPECIAL as well
 * as normal play.
 */
using UnityEngine;

public class QuestNoCollectible : Quest
{
    public int requiredTree;

    public Boss boss;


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
                if (boss != null)
                {
                    if (QuestID == QuestManager.QUEST_ID.NOBUGSUNTILGAMEOVER)
                    {
                        if (GameManager.questIsNoCollectibleUntilGameOver)
                            status = true;
                    }
                }
                else
                {
                    if (PlayerCharacter.ReachTreeCountNoCollectible >= requiredTree)
                        status = true;
                }
            }
        }
    }
}
