/*
 * Checks boss quests each frame until status becomes true, after which the outer guard skips all
 * work. The first-blow and spitoon quests can pass at any time in unpaused normal play. The kill
 * quests are tested only in frames where the boss's HP is zero or below.
 */
using UnityEngine;

public class QuestBoss : Quest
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
        // Once completed, the quest is never evaluated again, so a later change in life, timer or
        // revive count cannot undo it.
        if (status == false)
        {
            if (GameManager.myState == GameManager.State.NORMAL)
            {
                if (!GameManager.Paused)
                {
                    if (GameManager.Level >= requiredLevel)
                    {
                        if (QuestID == QuestManager.QUEST_ID.BOSS_LANDFIRSTBLOW)
                        {
                            // Passes in the first frame in which the boss has lost HP while the
                            // player is still at full life and the butterfly flag is false.
                            if (player.life == GameConstants.PLAYER_MAX_LIFE && 
                                GameManager.questIsConsumedButterfly == false && 
                                boss.HP < boss.maxHP)
                            {
                                status = true;
                            }
                                
                        }
                        else if (QuestID == QuestManager.QUEST_ID.DAMAGEBOSS_WITHSPITOON)
                        {
                            if(GameManager.questIsDamageBossWithSpitoon)
                                status = true;
                        }
                        
                        if (boss.HP <= 0)
                        {
                            if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS ||
                            QuestID == QuestManager.QUEST_ID.BEATTHEBOSS5 ||
                            QuestID == QuestManager.QUEST_ID.BEATTHEBOSS10)
                            {
                                // The +1 counts the kill now happening. With numOfKills 5 and
                                // DieCount 4, a boss at 0 HP gives 4 + 1 = 5 >= 5, and the quest
                                // completes.
                                if (boss.DieCount + 1 >= numOfKills)
                                    status = true;
                            }
                            else if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS_IN2MINS)
                            {
                                if(GameManager.GameTimer < requiredTimeToKill)
                                    status = true;
                            }
                            else if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS_WITHOUTREVIVE)
                            {                        
                                if (GameManager.questCounterReviveInAGame == 0)
                                    status = true;
                            }
                            else if (QuestID == QuestManager.QUEST_ID.BEATTHEBOSS_WITH5HEARTSREMAINING)
                            {
                                // Life must be exactly 5 at the frame the boss reaches 0 HP.
                                if (player.life == 5)
                                    status = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
