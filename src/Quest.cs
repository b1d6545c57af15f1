/*
 * Holds a quest's required level, exp, coin and gem rewards, description id, quest id and three
 * bool flags.
 */
using UnityEngine;

public class Quest : MonoBehaviour 
{
    public bool status { get; set; }
    public bool check { get; set; }
    public bool locked { get; set; }
    public int requiredLevel;
    public int rewardExp;
    public int rewardCoins;
    public int rewardGems;
    public StringTable.STRING_ID missionDesc;
    public QuestManager.QUEST_ID QuestID;
}
