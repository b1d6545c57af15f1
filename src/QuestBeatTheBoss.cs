/*
 * Marks a boss quest as done from boss and player state during unpaused normal play, once the game
 * level reaches the quest's level. The QuestID picks which test applies. Each branch only ever
 * sets status to true, so a condition once met stays met.
 */
using UnityEngine;

public class QuestBeatTheBoss : Quest
{
    public int numOfKills;
    public float requiredTimeToKill;

    public Boss boss;
    public PlayerCharacter player;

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
                if (GameManager.Level >= requiredLevel)
                {
                    // The three kill-count quests share one test and differ only in the numOfKills
                    // set on each instance.
                    if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS ||
                        QuestID == QuestManager.QUEST_ID.BEATTHEBOSS5 ||
                        QuestID == QuestManager.QUEST_ID.BEATTHEBOSS10)
                    {
                        if (boss.DieCount >= numOfKills)
                            status = true;
                    }
                    else if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS_IN2MINS)
                    {
                        // The timer must still be below requiredTimeToKill in a frame where the
                        // boss's HP is zero or lower.
                        if (boss.HP <= 0 && GameManager.GameTimer < requiredTimeToKill)
                            status = true;
                    }
                    else if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS_WITHOUTREVIVE)
                    {
                        if(boss.HP <= 0)
                        {
                            if (GameManager.questCounterReviveInAGame == 0)
                                status = true;
                        }
                    }
                    else if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS_WITH5HEARTSREMAINING)
                    {
                        // Life must be exactly 5, not at least 5.
                        if (boss.HP <= 0 && player.life == 5)
                            status = true;
                    }
                }
            }
        }
    }
}
