/*
 * Completes combo quests when the boss's combo manager reports a count at or above the threshold
 * fixed by the QuestID: 3, 6 or 9. It is checked only in unpaused normal play at or above the
 * required level, and any other QuestID leaves status unchanged.
 */
using UnityEngine;

public class QuestCombo : Quest
{
    public int numOfCombos;
    public Boss boss;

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
                    // The thresholds are written in code and are not read from a field.
                    if (QuestID == QuestManager.QUEST_ID.COMBO3)
                    {
                        if (boss.comboManager.comboCount >= 3)
                            status = true;
                    }
                    else if (QuestID == QuestManager.QUEST_ID.COMBO6)
                    {
                        if (boss.comboManager.comboCount >= 6)
                            status = true;
                    }
                    else if (QuestID == QuestManager.QUEST_ID.COMBO9)
                    {
                        if (boss.comboManager.comboCount >= 9)
                            status = true;
                    }
                }
            }
        }
    }
}
