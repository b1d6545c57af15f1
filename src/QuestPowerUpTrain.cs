/*
 * Completes when the game's pow-dash or shield use count, chosen by QuestID, reaches reqNoUse.
 */
using UnityEngine;

public class QuestPowerUpTrain : Quest
{
    public int reqNoUse;
    private int AbilityCount;

    // Use this for initialization
    void Start()
    {
        AbilityCount = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (GameManager.myState == GameManager.State.NORMAL)
        {
            if (!GameManager.Paused)
            {
                if (QuestID == QuestManager.QUEST_ID.POWDASHTIMES3)
                {
                    AbilityCount = GameManager.PowDashCount;
                }
                else if (QuestID == QuestManager.QUEST_ID.POWSHIELDTIMES3)
                {
                    AbilityCount = GameManager.ShieldCount;
                }
                else
                {
                    // Any other QuestID returns before the comparison, so AbilityCount stays 0 and
                    // the quest never completes.
                    return;
                }

                // The test is >=, so reqNoUse 3 completes on the third use.
                if (AbilityCount >= reqNoUse)
                    status = true;
            }
        }
    }
}
