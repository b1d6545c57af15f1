/*
 * Owns the quests under its object. At start it gathers every Quest child, restores completion
 * from a per-map save string of '0' and '1' characters, and enables quests that are unlocked and
 * not yet done. Each frame it scans the active list for quests whose status has turned true,
 * records each one once in the save string, adds its reward exp to the pool and shows a
 * notification. Awake must run first, because Start and Update index the save data with mapIndex -
 * 1. Static members expose the quest lists to other code.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class QuestManager : MonoBehaviour {
    /// <summary>
    /// These numbers are stored as ints in lastCompletedQuest, so changing a value changes what
    /// gets recorded. QUESTCOUNT sits just past the last quest.
    /// </summary>
    public enum QUEST_ID
    {
        JUMPTREES20 = 1,
        JUMPTREES50 = 2,
        JUMPTREES100 = 3,
        SIGNINACCT = 4,
        SHAREONFB = 5,
        DASHTIMES5 = 6,
        DASHTIMES10 = 7,
        DASHCONSEC3 = 8,
        OUTRUNPOACHER = 9,
        DODGEPOACHERNET = 10,
        LIFTTIMES5 = 11,
        LIFTTIMES10 = 12,
        DODGEPOACHERTREE = 13,
        TOUCHBUSH = 14,
        TOUCHBUSHTIMES5 = 15,
        GLIDETIMES5 = 16,
        GLIDETIMES10 = 17,
        FLYPASTTREES5 = 18,
        FLYPASTTREES10 = 19,
        DIVETIMES5 = 20,
        DIVETIMES10 = 21,
        NOBUGS30 = 22,
        NOBUGS50 = 23,
        TREESPIKE10 = 24,
        TREESPIKE20 = 25,
        FLYTREESPIKE20 = 26,
        DODGEPOACHERNETPOWDASH = 27,
        DODGEPOACHER2POWDASH = 28,
        POWDASHTIMES3 = 29,
        POWDASHSPIKE = 30,
        POWSHIELDTIMES3 = 31,
        POACHER2CATCHWITHSHIELD = 32,
        SHIELDDAMAGETIMES1 = 33,
        SHIELDDAMAGETIMES3 = 34,
        REVIVE = 35,
        DODGEEAGLE = 36,
        POWSHIELDUPGRADE = 37,
        POWEDASHUPGRADE = 38,
        TAILUPGRADE = 39,
        FEETUPGRADE =40,
        EXPIRESHIELDNODMG = 41,
        SHIELDEAGLE = 42,
        POWDASHWHILEEAGLEFLY = 43,
        DODGEEAGLE3 = 44,
        SHIELDDMGCONSEC5 = 45,
        SHIELDUPSEC7 = 46,
        POWDASHKILLEAGLE = 47,
        SHIELDUPSEC10 = 48,
        POWDASHKILLEAGLE3 = 49,
        GLIDESEC4 = 50,
        BEATTHEBOSS = 51,
        BEATTHEBOSS5 = 52,
        BEATTHEBOSS10 = 53,
        NOBUGSUNTILGAMEOVER = 54,
        BEATTHEBOSS_IN2MINS = 55,
        BEATTHEBOSS_WITHOUTREVIVE = 56,
        BEATTHEBOSS_WITH5HEARTSREMAINING = 57,
        COMBO3 = 58,
        COMBO6 = 59,
        COMBO9 = 60,
        AVOIDATTACK_RAINOFBLADES = 61,
        AVOIDATTACK_WHIRLPOOL = 62,
        AVOIDATTACK_BLACKFEATHERBLADES = 63,
        AVOIDATTACK_WHITEFEATHERBLADES = 64,
        AVOIDATTACK_CLAW = 65,
        SHIELD_DONOTUSE_INAGAME = 66,
        SHIELD_USE_ONWHIRLPOOL = 67,
        SHIELD_USE_ONCLAW = 68,
        SHIELD_USE_ONWHITEFEATHERBLADES_3TIMES = 69,
        DASH_DURINGCLAW = 70,
        DAMAGEBOSS_DURINGCLAW = 71,
        DIVE_DURINGCLAW = 72,
        BOSS_LANDFIRSTBLOW = 73,
        RATING_2STAR = 74,
        RATING_3STAR = 75,
        DEFLECT_BLACKFEATHERBLADES = 76,
	DAMAGEBOSS_USINGBLACKFEATHERBLADE = 77,
	DAMAGEBOSS_WITHSPITOON = 78,
	SHIELDUPSEC5 = 79,
	
	QUESTCOUNT = 80
    }

    public Animator screenNotification;
    public TextMesh completedQText;
    public AudioSource audioNotification;

    public string MapID;

    /// <summary>
    /// Both lists are rebuilt in Start, and QuestListActive is a subset of QuestListTotal. A
    /// quest's position in QuestListTotal is its character position in the saved map string.
    /// </summary>
    public static List<Quest> QuestListTotal;
    public static List<Quest> QuestListActive;
    public static int lastCompletedQuest;

    /// <summary>
    /// totalCompleted counts saved completions plus this session's, and is written to the save;
    /// completedQuests counts only this session and drives the on-screen text.
    /// </summary>
    private short totalCompleted = 0;
    private int completedQuests = 0;

    // static for savedata cache
    public static List<byte> QuestData;
    public static byte[] CloudQuestData;    // for cloud quest read
    
    public static int mapIndex;
    public static bool questDataChanged = false;

    /// <summary>
    /// Searches the quests in order and returns the first with a matching ID, or null when the list
    /// is not built yet or no quest has that ID.
    /// </summary>
    public static Quest GetQuestData(QUEST_ID id)
    {
        if (QuestManager.QuestListTotal != null)
        {
            foreach (Quest obj in QuestManager.QuestListTotal)
            {
                if (obj.QuestID == id)
                {
                    return obj;
                }
            }
        }
        return null;
    }

    bool GetQuestStatus(int index)
    {
        // The save data takes a zero-based slot, so the one-based mapIndex is shifted down. The
        // index must fall inside the string, which Start ensures by padding first.
        return (GameManager.myGameSaveData.GetQuestMap(mapIndex - 1)[index] == '1');
    }

    public static int GetQuestMapIndex()
    {
        return mapIndex;
    }

    /// <summary>
    /// This mapIndex parameter hides the static field, so callers pass the already shifted
    /// zero-based slot.
    /// </summary>
    public void UpdateQuestStatusForMap(int mapIndex, int questIndexToUpdate)
    {
        string qmap = GameManager.myGameSaveData.GetQuestMap(mapIndex);
        // Removing the character at the index and inserting "1" there sets just that flag: "01000"
        // with index 2 becomes "01100". The index must be within the string.
        qmap = qmap.Remove(questIndexToUpdate, 1);
        qmap = qmap.Insert(questIndexToUpdate, "1");
        GameManager.myGameSaveData.SetQuestMap(mapIndex, qmap);
    }

    /// <summary>
    /// Builds the map string with one '0' per quest, or pads one saved when the map had fewer
    /// quests, so saved progress is never overwritten. Example: 5 quests gives "00000", and a
    /// saved "01" becomes "01000".
    /// </summary>
    public void CreateQuestStatusForMap(int mapIndex, int totalQuest)
    {
        // A saved string already at or above totalQuest characters is left unchanged and is not
        // trimmed.
        if (GameManager.myGameSaveData.GetQuestMap(mapIndex).Length < totalQuest)
        {
            // init map quests data
            string questmap = GameManager.myGameSaveData.GetQuestMap(mapIndex);
            for (int i = questmap.Length; i < totalQuest; i++)
            {
                questmap = questmap + "0";
            }
            GameManager.myGameSaveData.SetQuestMap(mapIndex, questmap);
        }
    }

    // Use this for initialization
    void Awake () {
        // Drops the first three characters and parses the rest, so "Map02" gives mapIndex 2. A
        // non-numeric remainder makes Convert.ToInt32 throw.
        mapIndex = Convert.ToInt32(MapID.Remove(0, 3)); //MapXX
    }

    void Start () {

        QuestData = new List<byte>();
        QuestListActive = new List<Quest>();
        // The true argument includes inactive children, so disabled quest objects still get an
        // index and a saved flag. Reordering quest children changes which saved character each
        // quest reads.
        QuestListTotal = new List<Quest>(GetComponentsInChildren<Quest>(true));

        // add to savedata
        CreateQuestStatusForMap(mapIndex - 1, QuestListTotal.Count);
        // The padding just above guarantees that every index used below reaches a character in the
        // saved string.
        int questIndex = 0;
        foreach (Quest objectQuest in QuestListTotal)
        {
            // check is cleared so that Update counts each quest's completion only once.
            objectQuest.check = false;

            // check if quest complted in past
            objectQuest.status = GetQuestStatus(questIndex);
            // Quests finished in past sessions raise totalCompleted here, so the count saved in
            // Update includes them.
            if (objectQuest.status)
            {
                totalCompleted++;
                Debug.Log("questid: " + objectQuest.QuestID + " index: " + questIndex);
            }

            // determine if quest is locked
            
            if(GameManager.myGameSaveData.GetGameLevel() >= objectQuest.requiredLevel)
            {
                objectQuest.locked = false;
            }
            else
            {
                objectQuest.locked = true;
            }

            // quests not locked and not completed are active
            if (!objectQuest.locked && !objectQuest.status)
            {
                // Only unlocked, unfinished quests enter the active list and are enabled here. The
                // others are not enabled and are never scanned by Update.
                QuestListActive.Add(objectQuest);
                objectQuest.gameObject.SetActive(true);
            }

            questIndex++;
        }

        // save the amount of quest per map
        GameManager.myGameSaveData.SetTotalQuestCount(mapIndex-1, Convert.ToInt16(QuestListTotal.Count));
    }
    
    // Update is called once per frame
    void Update () {
        // The notification state is read once per frame, so all quests completed in the same frame
        // see the same tag.
        AnimatorStateInfo notificationState = screenNotification.GetCurrentAnimatorStateInfo(0); 

        // Completions are collected in play and at game over, so a quest met in the last frame of
        // play is saved before the game-over check shows it; in the other states they wait.
        if (GameManager.myState == GameManager.State.NORMAL ||
            GameManager.myState == GameManager.State.ESCAPE_SPECIAL ||
            GameManager.myState == GameManager.State.GAME_OVER ||
            GameManager.myState == GameManager.State.GAME_OVER_WAIT)
        {
            if (QuestListActive != null)
            {
                foreach (Quest objectQuest in QuestListActive)
                {
                    // Status stays true and the quest stays in the active list after completion,
                    // so this flag keeps the rewards and save update from repeating each frame.
                    if (!objectQuest.check)
                    {
                        if (objectQuest.status)
                        {
                            lastCompletedQuest = (int)objectQuest.QuestID;
                            objectQuest.check = true;
                            completedQuests++;
                            totalCompleted++;

                            // update saveData with index of the quest, using lambda
                            int questIndex = QuestListTotal.FindIndex(obj => obj.QuestID == objectQuest.QuestID);
                            // FindIndex returns the first quest with that ID, so quests sharing an
                            // ID would all mark the first one's flag.
                            UpdateQuestStatusForMap(mapIndex - 1, questIndex);

                            completedQText.text = completedQuests.ToString();

                            // play sound
                            SoundManager.PlaySfx(SoundManager.SfxIndex.NOTIFY1, audioNotification);

                            // add exp
                            GameManager.expPool += objectQuest.rewardExp;

                            // notification
                            if (notificationState.IsTag(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_INVISIBLE))
                            {
                                // An invisible notification appears and an idle one bounces; in
                                // any other state no trigger is set for this completion.
                                screenNotification.SetTrigger(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_APPEAR);
                            }
                            else if (notificationState.IsTag(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_IDLE))
                            {
                                screenNotification.SetTrigger(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_BOUNCE);
                            }
                        }
                    }
                }
            }

           
            // update quest complete count insde map data
            GameManager.myGameSaveData.SetCompletedQuestCount(mapIndex - 1, totalCompleted);
        }
        else if (GameManager.myState == GameManager.State.AWARD_EXP )
        {
            // When exp is awarded, the notification is told to disappear unless it is already
            // disappearing or hidden, so the trigger is not set again every frame.
            if (!notificationState.IsTag(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_DISAPPEAR) &&
                !notificationState.IsTag(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_INVISIBLE))
                screenNotification.SetTrigger(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_DISAPPEAR);
        }
    }

    /// <summary>
    /// For each byte of the local delete array, removes the first equal entry from a copy of
    /// CloudQuestData, then stores the copy back as a new array. CloudQuestData must not be null,
    /// because the List constructor rejects null.
    /// </summary>
    public static void DeleteQuestFromCloud()
    {
        byte[] arrDelSaveData;
        arrDelSaveData = new byte[1];

        List<byte> tempQuestData = new List<byte>(CloudQuestData);

        byte QIndex = 0;
        // The flag is reset, then set true whenever the loop body runs, whether or not a matching
        // entry was found.
        questDataChanged = false;
        foreach (byte QIndexFromDeleteString in arrDelSaveData)
        {
            QIndex = tempQuestData.Find(x => x == QIndexFromDeleteString);
            // List.Remove drops only the first equal element and does nothing when none matches.
            tempQuestData.Remove(QIndex);
            questDataChanged = true;
        }

        CloudQuestData = tempQuestData.ToArray();
    }
}
