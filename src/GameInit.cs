/*
 * Runs the startup sequence as a state machine that advances once per frame. It shows a timed
 * splash, then spends one frame setting up the text, sound, music, social, skill, shop, save and
 * daily-challenge systems and starting sign-in. After that it may show a cloud loading screen,
 * then waits, fades to black and loads scene index 1. myState holds the current step, and
 * waitStart with waitDuration times the waiting steps; every loading path ends in WAIT, then
 * LOADINGCOMPLETE and TRANSIT. The sign-in callback can change myState from outside the switch,
 * and the static InitializeGameSaveData sets the static flags firstRunEver,
 * isAddBonusForOldPlayers and isDone.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;


public class GameInit : MonoBehaviour {
    public GameObject CynerelGames;
    public GameObject loadingScreen;
    public GameObject monkeyFace;
    public Animator screenTint;
    /// <summary>
    /// Set to true as the last step of InitializeGameSaveData, after save data, options and the
    /// last-launch date are in place.
    /// </summary>
    public static bool isDone = false;
    public TextMesh nowLoadingText;
    /// <summary>
    /// The three sprites mark loading progress on monkeyFace: smile 1 when the loading screen
    /// appears, smile 2 during quest data loading, and smile 3 when loading is complete.
    /// </summary>
    public Sprite monkeySmile1;
    public Sprite monkeySmile2;
    public Sprite monkeySmile3;

    public static bool isAddBonusForOldPlayers;

    public enum State
    {
        SPLASH = 0,
        INIT = 1,
        WAIT = 2,
        TRANSIT = 3,
        STARTDATALOADING = 4,
        DATALOADING = 5,
        LOADINGCOMPLETE = 6

    }

    private AnimatorStateInfo aInfo;

    /// <summary>
    /// Makes DATALOADING request the quest slot only once; the frames after that just wait for
    /// success or the timeout.
    /// </summary>
    private bool questStateLoadStarted;
    private State myState;
    /// <summary>
    /// waitStart is reset every time a timed step begins; waitDuration is set only in Start, so
    /// SPLASH and WAIT each last just over 3 seconds.
    /// </summary>
    private float waitStart, waitDuration;

	public static bool firstRunEver;

    /// <summary>
    /// Picks between a fresh save and a stored save, using whether the RELEASE_FIRST_RUN key
    /// exists. It must run before code that reads GameManager.myGameSaveData, such as the premium
    /// check in INIT.
    /// </summary>
    public static void InitializeGameSaveData()
    {
        QuestManager.CloudQuestData = new byte[1];
        if (!PlayerPrefs.HasKey(GameConstants.RELEASE_FIRST_RUN))
        {
            GameManager.myGameSaveData = new GameSaveData();

            firstRunEver = true; //for achievements & hints

            if (PlayerPrefs.HasKey(GameConstants.FIRST_RUN))
            {
                isAddBonusForOldPlayers = true;
                // Clears every PlayerPrefs key, FIRST_RUN included, which is why RELEASE_FIRST_RUN
                // is written only after this block; written earlier, it would be erased as well.
                PlayerPrefs.DeleteAll();
                SocialPlatform.ClearSaveState(0); //gamedata
                MapSelection.giveBetaRewards = true;
            }

            PlayerPrefs.SetInt(GameConstants.RELEASE_FIRST_RUN, 1);

            GameManager.myGameSaveData.SetForcedAssistant(true);

            // Saves the fresh data with a starting purse of 0 coins and 5 gems before quest data
            // and options are reset.
            GameManager.AddCoinPurse(0, alsoSaveToData:true);
            GameManager.AddGemPurse(5, alsoSaveToData:true);
            GameManager.SaveGame();

            PlayerPrefs.DeleteKey(GameConstants.QUESTDATA_SAVE);
            // Stores the quest version that CheckQuestRevision later compares with the save data's
            // quest version.
            PlayerPrefs.SetString(GameConstants.QUEST_VER, "2.0");


            PlayerPrefs.SetInt(GameConstants.OPTIONS_AUDIO, 1); //true
            PlayerPrefs.SetInt(GameConstants.OPTIONS_VISUAL, 1); //true
            OptionsManager.Initialize();
        }
        else
        {
            // On later runs the options are set up from their stored values before the save data
            // is loaded.
            OptionsManager.Initialize();
            GameManager.myGameSaveData = GameSaveData.LoadFromPlayerPref();
            PlayerPrefs.SetInt(GameConstants.RELEASE_FIRST_RUN, 0);
            Debug.Log("mygamesavedata: " + GameManager.myGameSaveData.ToString());
        }
        // Runs after either branch, so the last-launch date comes from the new save on a first run
        // and from the loaded save otherwise.
        GameManager.dateLastLaunched = GameManager.myGameSaveData.GetDateLastLaunched();

        isDone = true;

    }


    // Use this for initialization

	void Start () {
        loadingScreen.SetActive(false);
        myState = State.SPLASH;
        // The splash ends on the first frame where more than 3 seconds have passed since Start.
        waitDuration = 3f;
        waitStart = Time.time;

        questStateLoadStarted = false;
	}
	
	// Update is called once per frame
	void Update () {
        switch (myState)
        {
            case State.SPLASH:
                // The trigger is set again on every splash frame until layer 0 of the tint
                // animator is in a state tagged INVISIBLE.
                aInfo = screenTint.GetCurrentAnimatorStateInfo(0);
                if (!aInfo.IsTag(GameConstants.ANIM_STRING_SCREENTINT_INVISIBLE))
                    screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_INVISIBLE);
                if (Time.time - waitStart > waitDuration)
                {
                    myState = State.INIT;
                }
                break;
            case State.INIT:

                StringTable.Initialize();
                StringTable.SetActiveLanguage(StringTable.LANGUAGES.EN);
                SoundManager.Initialize();
                MusicManager.Initialize();
                SocialPlatform.Initialize();
                SkillTable.Initialize();
                ShopItemTable.Initialize();
                // Save data is initialized here, before DailyChallenge and before the premium
                // check below, both of which come after it.
                InitializeGameSaveData();
                DailyChallenge.Initialize();
                bool signInAttempted = SocialPlatform.ProcessSignIn((bool success) =>
                {
                    if (success)
                    {
                        if (SocialPlatform.IsOnline)
                        {
                            SocialPlatform.LoadState(GameConstants.GameDataIndex);
                        }
                    }
                    // The callback moves to DATALOADING whatever the sign-in result; the cloud
                    // game slot is loaded only when sign-in succeeded and the platform is online.
                    myState = State.DATALOADING;
                });

                // Only the character 'Y' removes ads; any other status turns ads on and
                // initializes AdEngine.
                if (GameManager.myGameSaveData.GetPremiumAppStatus() == 'Y') {
                    AdEngine.HasAd = false;
                }
                else {
                    AdEngine.HasAd = true;
                }

                if (AdEngine.HasAd)
                {
                    AdEngine.Initialize();
                }
                
                // When sign-in is not attempted (offline), the callback has already answered false,
                // so the flow moves straight to WAIT.
                if (signInAttempted)
                {
                    myState = State.STARTDATALOADING;
                    waitStart = Time.time;
                }
                else
                {
                    myState = State.WAIT;
                    waitStart = Time.time;
                }

                break;
            case State.WAIT:
                if (Time.time - waitStart > waitDuration)
                {

                    myState = State.LOADINGCOMPLETE;
                    screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                }
                break;
            case State.STARTDATALOADING:
                // The loading screen is switched on only on the first frame of this step; later
                // frames skip it because it is already active.
                if (!loadingScreen.activeSelf)
                {
                    CynerelGames.SetActive(false);
                    loadingScreen.SetActive(true);
                    
                    nowLoadingText.text = StringTable.StringById(StringTable.STRING_ID.TXT_LOADING_SCREEN, 0);
                    monkeyFace.transform.GetComponent<SpriteRenderer>().sprite = monkeySmile1;
                }

                // This step has no timer: it waits for the sign-in callback to move it to
                // DATALOADING, and it falls back to WAIT as soon as the platform reports offline.
                if (!SocialPlatform.IsOnline)
                {
                    myState = State.WAIT;
                    waitStart = Time.time;
                }
                break;
            case State.DATALOADING:
                if (monkeyFace.GetComponent<SpriteRenderer>().sprite != monkeySmile2) {
                    monkeyFace.transform.GetComponent<SpriteRenderer>().sprite = monkeySmile2;
                }
                if (SocialPlatform.IsOnline)
                {

                    if (!questStateLoadStarted)
                    {
                        SocialPlatform.LoadState(GameConstants.QuestDataIndex);
                        questStateLoadStarted = true;
                        waitStart = Time.time;
                    }
                    else
                    {
                        // The 3-second timeout starts when the quest slot is requested. For
                        // example, if a load never reports success, the revision check still runs
                        // on the first frame more than 3 seconds after the request.
                        if (SocialPlatform.isLoadingSuccess || Time.time - waitStart > 3.0f)
                        {
                            CheckQuestRevision();
                            myState = State.WAIT;
                            waitStart = Time.time;
                        }
                    }
                }
                else
                {
                    myState = State.WAIT;
                    waitStart = Time.time;
                }
                break;
            case State.LOADINGCOMPLETE:
                // The loading screen is active only if startup went through STARTDATALOADING, so
                // the final smile is shown only on that path.
                if (loadingScreen.activeSelf) {
                    monkeyFace.transform.GetComponent<SpriteRenderer>().sprite = monkeySmile3;
                }
                myState = State.TRANSIT;
                break;
            case State.TRANSIT:
                aInfo = screenTint.GetCurrentAnimatorStateInfo(0);
                // Checked every frame until the fade triggered in WAIT reaches a state tagged
                // COVER SCREEN BLACK.
                if (aInfo.IsTag(GameConstants.ANIM_STRING_SCREENTINT_COVER_SCREEN_BLACK))
                {
                    nowLoadingText.text = string.Empty;
                    Application.LoadLevel(1);
                }
                break;
            default:
                break;
        }

	}

    /// <summary>
    /// Runs only from DATALOADING while online. When the stored QUEST_VER is lower than the save
    /// data's quest version, it deletes the cloud quest data and stores the newer version. For
    /// example, a stored "2.0" against "2.1" compares lower.
    /// </summary>
    public static void CheckQuestRevision()
    {
        if (GameSaveData.CompareVersions(PlayerPrefs.GetString(GameConstants.QUEST_VER, string.Empty), GameManager.myGameSaveData.GetQuestVersion()) < 0)
        {
            QuestManager.DeleteQuestFromCloud();
            PlayerPrefs.SetString(GameConstants.QUEST_VER, GameManager.myGameSaveData.GetQuestVersion());
            // Cloud quest data is written back only when QuestManager reports a change; otherwise
            // the version is updated with no save call.
            if (QuestManager.questDataChanged)
            {
                SocialPlatform.QuestSaveState(QuestManager.CloudQuestData);
            }
        }
       
    }
}
