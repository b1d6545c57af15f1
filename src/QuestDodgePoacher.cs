/*
 * Each unpaused normal frame, copies the catch-fail flag of one of two poacher types into status,
 * picked by QuestID. Any other QuestID keeps status false, and status tracks the flag rather than
 * latching.
 */
using UnityEngine;

public class QuestDodgePoacher : Quest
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
                if (QuestID == QuestManager.QUEST_ID.DODGEPOACHERNET)
                {
                    status = Poacher.QuestCatchFail;
                }
                else if (QuestID == QuestManager.QUEST_ID.DODGEPOACHERTREE)
                {
                    status = Poacher2.QuestCatchFail;
                }
                else
                {
                    status = false;
                }
            }
        }
    }
}
