/*
 * Runs one gameplay scene as a state machine that advances once per frame. Start loads the saved
 * purses, level, experience and high score, and prepares the game-over and continue windows.
 * Update then runs the branch that matches the static myState, and helper methods and coroutines
 * choose the state for later frames. A run goes from INIT through TITLE to NORMAL. On death it
 * moves to the continue prompt, where a possible butterfly revive and countdown lead back to play.
 * Without a revive it passes through game over, experience and level-up awards, quests, the daily
 * challenge and saving. Static fields carry score, purses, level, experience and quest flags, so
 * other components can read and change them directly.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameManager : UIInputListener
{
    /// <summary>
    /// Values held in myState. Update runs the branch for the current value once per frame. NONE,
    /// EVALUATE_EXP, LEVEL_UP_WAIT and WAIT_FOR_INPUT have no branch, so NONE parks the machine
    /// while a fade coroutine picks the next state. TOGGLE_PARALLAX is a one-frame detour that
    /// returns to prevState.
    /// </summary>
    public enum State
    {
        INIT,           //-Assign initial variables
        BENCHMARK,
        INTRO_TIPS,     //-Falcora drops tutorial tips for the kakto
        TITLE,          //-Show main menu panel
        NORMAL,         //-Panel is hidden and GameTimer start ticking
        GAME_OVER,      //-Show game over panel
        ESCAPE_SPECIAL, //-Show escape sequence cues and sequence
        CHECK_QUESTS,   //-Go through all active quests and flag for completion
        COMPLETE_QUEST,
        CHECK_DAILYCHALLENGE,   //-Process daily challenge and set to Save Game Data State
        AWARD_EXP,      //-Transition to level up state
        EVALUATE_EXP,
        LEVEL_UP,       //-Show Level up panel/s
        LEVEL_UP_WAIT,
        NOTIFY_UNLOCK,  //-Unlock Skill/s as refleced per level
        SAVE_GAMEDATA,  //-Save data
        GAME_OVER_WAIT, //-Enable game over panel level rewards
        ABOUT,
        QUESTLOG_MENU,  //-Quest Log Menu State
        SHOP_MENU,      //-Shop Menu State
        UPGRADE_MENU,   //-Upgrade Menu State
        HELP,           //-Tutorial State
        COUNTDOWN_RESUME,   //-Counts down to NORMAL state
        CONTINUE_PROMPT,
        CONTINUE_CUTSCENE,
        CONTINUE_CUTSCENE_WAIT,
        CONTINUE_REVIVE_PLAYER,
        NONE,
        OPTIONS_WINDOW,
        TOGGLE_PARALLAX,
        WAIT_FOR_INPUT,
        QUIT,
    };

    /// <summary>
    /// Per-run quest trackers kept as public statics so any component can set them. The avoid flags
    /// start true and the others start false. INIT resets only some of them. Static fields keep
    /// their values when the scene reloads on retry, so the rest carry over from earlier runs.
    /// </summary>
    public static bool questIsAvoidRainOfBlades = true;
    public static bool questIsAvoidBlackFeatherblades = true;
    public static bool questIsAvoidWhiteFeatherblades = true;
    public static bool questIsAvoidWhirlpool = true;
    public static bool questIsAvoidClaw = true;
    /// <summary>
    /// Cleared in Start. While set, Update waits for SocialPlatform to report the save succeeded
    /// and then reloads that slot's state. QUIT also holds the scene until this wait ends.
    /// </summary>
    public static bool CloudSaveTriggered = false;
    public static bool CloudQuestSaveTriggered = false;
    /// <summary>
    /// Set to 2 when the level 10 unlock notice is shown. High-score slots in Start and
    /// SAVE_GAMEDATA are chosen by QuestManager.mapIndex, not by this field.
    /// </summary>
    public static int mapIndex = 1;
    public static int questCounterReviveInAGame = 0;
    public static int questCounterShieldUsedOnWhiteFeatherblades = 0;
    public static int questStarsCount = 0;
    public static int questCounterDeflectBlackFeatherblades = 0;
    public static int questGoldenBugsCount = 0;
    public static int questLastHeartCountMelee = 0;
    public static bool questIsBossPerformedRainOfBlades = false;
    public static bool questIsBossPerformedBlackFeatherblades = false;
    public static bool questIsBossPerformedWhiteFeatherblades = false;
    public static bool questIsBossPerformedWhirlpool = false;
    public static bool questIsBossPerformedClaw = false;
    public static bool questIsShieldUsedOnWhirlpool = false;
    public static bool questIsShieldUsedOnClaw = false;
    public static bool questIsDashDuringClaw = false;
    public static bool questIsDamageBossDuringClaw = false;
    public static bool questIsDiveDuringClaw = false;
    /// <summary>
    /// The ESCAPE_SPECIAL branch sets this true again when questGoldenBugsCount is still below 1.
    /// </summary>
    public static bool questIsNoCollectibleUntilGameOver = true;
    public static bool questShieldDoNotUseInAGame = true;
    public static bool questIsConsumedButterfly = false;
    public static bool questIsDamageBossWithSpitoon = false;
    public static bool questIsDamageBossWithBlackFeatherblade = false;
    /// <summary>
    /// Static copy of the inspector flag bossBattle, written in Start and readable without an
    /// instance.
    /// </summary>
    public static bool bossBattleStatic = false;
	/// <summary>
	/// Start calls its getters and SAVE_GAMEDATA its setters, so it has to be assigned before this
	/// component's Start runs or Start throws a NullReferenceException.
	/// </summary>
	public static GameSaveData myGameSaveData;

    public string leaderboardID;
    /// <summary>
    /// Seconds of Time.time that must pass after the last interstitial closed before Start chooses
    /// another one; 600 s is ten minutes.
    /// </summary>
    private float interstitialInterval = 600F;
    /// <summary>
    /// WaitForInput treats a touch held longer than this much GameTimer as if it were released, so
    /// a long press acts without waiting for the finger to lift.
    /// </summary>
    private float inputBeginThreshold = 0.25f; //arbitrary shown number in seconds
    /// <summary>
    /// Inspector flag for the boss variant. Start fills the player's life and starts Score at 1.
    /// NORMAL skips CheckScore and LevelLogic. GAME_OVER waits for the life display to finish, and
    /// a revive restores life.
    /// </summary>
    public bool bossBattle = false;
    public ParticleSystem gameStartEffect;
    public Sprite starSprite;
    public Sprite crownSprite;   //-Change this if wanted to add more levels
    public PlayerCharacter playerCharacter;
    public TreeGenerator treeGenerator;
    /// <summary>
    /// Start and the revive cutscene both move the player to this object's position.
    /// </summary>
    public GameObject playerMarker;    //summary: To get the player location from the scene
    public TextMesh scoreText;
    public GameObject parallaxBackgroundLayer;
    /// <summary>
    /// The fade coroutines trigger this animator and then poll its current state's tag every 0.2 s
    /// to learn when a fade has finished.
    /// </summary>
    public Animator screenTint;     // to use as cover with animations
    public Poacher poacher;
    public CollectibleGenerator collectibleGenerator;
    public TextMesh coinsCountText;     // so that we can see how many coins we have during the run
    public Animator powerUpUI;      // summary: This object contains the power up UI
    public GameObject countDownPrefab;     // summary: Need this to spawn the numbers during game start/resume
    /// <summary>
    /// Scaled to 0.001 while the about screen shows and back to one afterwards, which hides
    /// gameplay without deactivating its objects.
    /// </summary>
    public GameObject gameplayGroup;    //-Root object of the gameplay-related objects

    public MenuMain mainMenu;
    public GameObject butterflyPrefab;
	public GameObject DataSaveIndicatorPrefab;

    public GameObject helpWindowPrefab;
    public GameObject gameOverWindowPrefab;

    public GameObject aboutScreenPrefab;

    public GameObject notificationWindowPrefab;
    public GameObject questLogMenuPrefab;
    public GameObject questCompletePrefab;
    public GameObject shopMenuPrefab;
    public GameObject upgradeMenuPrefab;
    public GameObject uiLevelUpPrefab;
    public GameObject continueGameWindowPrefab;
    public GameObject optionsWindowPrefab;

    public GameObject controlsOverlayPrefab;
    public GameObject ChallengeCompleteWindowPrefab;

    public static float ScrollSpeedModifier = 1f;

    public ButtonPowerUp ShieldButton;
    public ButtonPowerUp DashButton;
    public ButtonPowerUp SpitoonButton;
    public ButtonQuestNotification QNotifyButton;
    
    public static DateTime dateLastLaunched;
    /// <summary>
    /// Applied to parallaxBackgroundLayer in the TOGGLE_PARALLAX branch. BENCHMARK sets it false
    /// when the first frame-rate reading is below 50.
    /// </summary>
    public static bool isParallaxEnabled = true;
    public UIOverlay uiOverlay;
    public UILevel uiLevel;
    public UIPlayerLife uiPlayerLife;
    public static bool isCloudNull = false;
    /// <summary>
    /// Exp held at the start of the run, copied in Start. CheckScore adds it to the run's projected
    /// exp to decide when the level threshold is reached.
    /// </summary>
    public static Int64 expPool = 0;

    /// <summary>
    /// Windows and menus created from prefabs. wgo and wc are built in Start and kept all scene.
    /// The others are instantiated when their state or Show method first needs them, so they can be
    /// null before then.
    /// </summary>
    private Butterfly butterfly;
    private UIControlsOverlay uiControlsOverlay;
    private UILevelUp uiLevelUp;
    private GameObject aboutScreen;
    private WindowTutorial wt;
    private WindowGameOver wgo;
    private WindowNotification wn;
    private WindowQuestComplete wqc;
    private WindowContinue wc;
    private WindowOptions wo;
    private WindowChallengeComplete wcc;
    private MenuQuestLog mql;
    private MenuShop msp;
    private MenuUpgrade mup;
    /// <summary>
    /// One GameTimer mark reused by several timed waits: the 1.5 s delay before the continue prompt
    /// and the unlock buttons, the 4 s level-up hold, and the 0.02 s step between exp points.
    /// </summary>
    private float gameOverTimerStart;
    /// <summary>
    /// True until the run's first tap. That tap plays the start effects and alerts the player
    /// instead of jumping. Swipes are ignored while it is true, because the swipe test requires it
    /// to be false.
    /// </summary>
    private bool firstInput = true;
    private float scrollSpeedModifier = 1f;
    private float benchmarkTimerStart;
    /// <summary>
    /// Static, so it survives a scene reload on retry. A value of 0 means no interstitial has
    /// closed yet, which Start treats as due.
    /// </summary>
    private static float interstitialTimerStart = 0;
    private bool showBannerAd;
    private bool showInterstitialAd;
    /// <summary>
    /// Set as AdThread begins, so SAVE_GAMEDATA starts that coroutine at most once per scene load.
    /// </summary>
    private bool adThreadStarted;
    /// <summary>
    /// True from CONTINUE_PROMPT until a revive. CloseMainMenu checks it to return to AWARD_EXP
    /// instead of resuming play.
    /// </summary>
    private bool gameOver;
    private TextMesh countdownText;
    /// <summary>
    /// Counts 3, 2, 1 during COUNTDOWN_RESUME and is paired with countDownTimer, which holds the
    /// Time.time of the last step.
    /// </summary>
    private int countDownNumber;
    private float countDownTimer;
    /// <summary>
    /// World-space corners of the camera view taken in Start, bottom-left then top-right. The
    /// butterfly spawns on the right edge at a random height between them.
    /// </summary>
    private Vector3 screenP1;
    private Vector3 screenP2;
    /// <summary>
    /// World positions where the touch began and ended. The release logic compares them to tell a
    /// swipe from a tap.
    /// </summary>
    private Vector2 oldTouchPos;
    private bool marked = false;
    private bool released = false;
    private Vector2 newTouchPos;
    private Touch touch;
    private bool showHelp;
    /// <summary>
    /// Filled from the score at game over or from a quest reward, then drained one point per tick
    /// in AWARD_EXP.
    /// </summary>
    private float pendingExp;    //-Added exp as incremental values using this variable
    /// <summary>
    /// Set to 0 on entering CONTINUE_PROMPT. It keeps its value between CHECK_QUESTS visits, so
    /// each active quest is examined once even though the scan stops after every completed quest.
    /// </summary>
    private int questCheckIndex = 0;   //-Quest Status Checker will start here

    /// <summary>
    /// Static, so static methods such as ToggleParallaxBackgroundLayer and other components can
    /// read or switch the state.
    /// </summary>
    public static State myState { get; set; }
    public static State prevState { get; set; }
    /// <summary>
    /// Static gate checked by WaitForInput, turned on at the end of Start.
    /// </summary>
    public static bool listenToInput = false;
    /// <summary>
    /// Cleared while a notification covers the HELP menu and set again when that notification is
    /// dismissed.
    /// </summary>
    public bool TapToExitMenu { get; set; }

    //Info for Notification Window
    private float inputBeginTimer = 0f;
    private bool notificationVisible = false;
    /// <summary>
    /// Set by the static ShowNotification(string) from any caller. Update builds the window on its
    /// next frame and clears this flag when NEXT is pressed, while notificationVisible stops the
    /// window from being built twice.
    /// </summary>
    private static bool showNotification = false;
	private bool showDebug = false;
    private static string notificationText;

	//Social Platform
    private static Facebook.FacebookDelegate signInCallback;
	private static Facebook.FacebookDelegate errorCallback;
	private static Facebook.FacebookDelegate cancelledCallback;

    private string setLevel = GameConstants.MAX_LEVEL.ToString();

    /// <summary>
    /// Advances by Time.deltaTime only while Paused is false, so every wait measured against it
    /// freezes during menus and countdowns.
    /// </summary>
    public static float GameTimer { get; set; }
    public static float ScrollSpeed { get; set; }
    /// <summary>
    /// Starts at -1 in normal runs and at 1 in boss battles. The IncrementScore overloads raise it.
    /// </summary>
    public static Int64 Score { get; set; }
    public static Int64 HighScore { get; set; }
    public static int TreesPassed { get; set; }
    public static bool Paused { get; set; }
    public static Int64 CoinPurse { get; set; }
	public static Int64 GemPurse { get; set; }
    public static Int64 Exp { get; set; }
    public static int Level { get; set; }
    public static int PowDashCount { get; set; }
    public static int ShieldCount { get; set; }

    /// <summary>
    /// Prepares a run. It loads saved totals, creates the persistent windows, hides power-up
    /// buttons the level has not unlocked, and chooses a banner or interstitial ad. It also resets
    /// per-run counters before the state machine starts at INIT. Retry reloads the scene, so this
    /// runs again for each run.
    /// </summary>
    void Start()
    {
        // A boss battle always starts with full life, whatever the player object held.
        if (bossBattle)
        {
            playerCharacter.life = GameConstants.PLAYER_MAX_LIFE;
        }
        GameTimer = 0f;

        //Get screen dimension and add padding
        var mainCamera = Camera.main;
        screenP1 = mainCamera.ViewportToWorldPoint(new Vector3(0f, 0f, mainCamera.nearClipPlane));
        screenP2 = mainCamera.ViewportToWorldPoint(new Vector3(1f, 1f, mainCamera.nearClipPlane));

        // The game-over and continue windows are created once here and kept hidden, because later
        // states poll them every frame without null checks.
        GameObject gow = Instantiate(gameOverWindowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        GameObject cw = Instantiate(continueGameWindowPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        wgo = gow.GetComponent<WindowGameOver>();
        wgo.Initialize();
        wgo.Deactivate();

        wc = cw.GetComponent<WindowContinue>();
        wc.Initialize();
        wc.Disable();

        // Zeroed so that BENCHMARK waits for a fresh FPS reading during its 2 s window.
        FPS.Value = 0;
        // We need to do this to set the player initial position
        playerCharacter.transform.position = playerMarker.transform.position;
        myState = State.INIT;
        OptionsManager.Initialize();
        benchmarkTimerStart = GameTimer;
        TreesPassed = -1;
        if (bossBattle)Score = 1;
        else Score = -1;
        pendingExp = 0;
        Paused = false;
        gameOver = false;
        // QuestManager.mapIndex counts from 1, and the save data keeps one high score per map at
        // mapIndex - 1, so map 1 uses slot 0.
        HighScore = myGameSaveData.GetHighscore(QuestManager.mapIndex - 1);
        CoinPurse = myGameSaveData.GetCoinPurse();
        Level = myGameSaveData.GetGameLevel();
        Exp = myGameSaveData.GetGameExp();
		GemPurse = myGameSaveData.GetGemPurse();
        scoreText.gameObject.SetActive(false);

        firstInput = true;

        showBannerAd = true;
        showInterstitialAd = false;
        adThreadStarted = false;

        // Shield, dash and spitoon buttons unlock at levels 6, 7 and 8. The controls overlay gets
        // one page per level reached, capped at 8: level 3 gives 3 pages and level 12 gives 8.
        if (Level < 6) ShieldButton.SetActive(false);
        if (Level < 7) DashButton.SetActive(false);
        if (Level < 8) SpitoonButton.SetActive(false);
        UIControlsOverlay.MaxPage = (Level < 9) ? Level : 8;

        //if Time.time - interstitialTimerStart >= interstitialInterval then show interstitial ad
        if (Time.time - interstitialTimerStart >= interstitialInterval || interstitialTimerStart == 0)
        {
            // An interstitial replaces the banner when none has closed yet (the timer is still 0)
            // or 600 s have passed. For example, an ad closed at Time.time 100 and a run starting
            // at 750 gives 650 ≥ 600, so the interstitial is chosen.
            showBannerAd = false;
            showInterstitialAd = true;
        }

        //Set MAX_LEVEL sprites
        if (Level == GameConstants.MAX_LEVEL)
        {
            // At max level the exp readout is hidden and the level icon becomes the crown sprite.
            // AWARD_EXP does the same when a run ends at max level.
            uiLevel.HideExp();
            uiLevel.SetSprite(crownSprite);
        }

        CloudSaveTriggered = false;
        CloudQuestSaveTriggered = false;

        PowDashCount = 0;
        ShieldCount = 0;

        PlayerCharacter.InitializePowerUps();

        bossBattleStatic = bossBattle;

        listenToInput = true;
        QNotifyButton.Listen = true;

        TapToExitMenu = true;
        // Snapshot of the saved exp before play, which CheckScore adds to the run's projected exp.
        expPool = Exp;
    }

    /// <summary>
    /// Turns the first touch into at most one player action, on release or after a hold longer than
    /// inputBeginThreshold. A swipe of 0.75 world units or more along its main axis kicks (right,
    /// level 4+), jumps (up, level 3+) or dives (down, level 5+). Anything shorter jumps when
    /// clearForJump is set and otherwise glides (level 2+). It returns true only when an action
    /// ran, which is how TITLE knows to start play.
    /// </summary>
    private bool WaitForInput()
    {
        bool done = false;

        // Both the player and the static listenToInput must accept input. Otherwise no touch is
        // read and the press state stays as it was.
        if (!playerCharacter.ListeningToInput) return false;

        if (!listenToInput) return false;

        if (Input.touchCount > 0)
        {
            // Only the first finger is read. Began records the press point, and Ended records the
            // release point and marks the release.
            touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
            {
                Vector3 vec = Camera.main.ScreenToWorldPoint(touch.position);
                newTouchPos = new Vector2(vec.x, vec.y);

                oldTouchPos = newTouchPos;
                // The hold timer starts once per press. A value of 0 doubles as "no press in
                // progress".
                if (inputBeginTimer == 0) inputBeginTimer = GameTimer;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                Vector3 vec = Camera.main.ScreenToWorldPoint(touch.position);
                newTouchPos = new Vector2(vec.x, vec.y);
                released = true;
                inputBeginTimer = 0;
            }
        }
        else inputBeginTimer = 0; // a touch that ended unread here (a button's) is not held

        //Check if timer exceeds inputBeginThreshold
        if (!released && inputBeginTimer != 0 && GameTimer - inputBeginTimer > inputBeginThreshold)
        {
            // Held past the threshold, the press acts now as if released. newTouchPos still equals
            // the press point set at Began, so the distance is 0 and the press is handled as a
            // tap.
            released = true;
            marked = false;
            inputBeginTimer = 0;
        }        

        if (released)
        {
            // Cleared first, so one release yields at most one action.
            released = false;
            
            //A finger gesture is detected, figure out where to go
            if (Vector2.Distance(oldTouchPos, newTouchPos) >= 0.75f && !firstInput)
            {
                // The larger axis change decides the direction. From (0,0) to (1.0,0.4) the
                // distance is about 1.08, which is at least 0.75, and deltaX is larger, so this is
                // a right swipe and a kick. Left swipes and moves not yet unlocked do nothing and
                // return false.
                float deltaX = Mathf.Abs(newTouchPos.x - oldTouchPos.x);
                float deltaY = Mathf.Abs(newTouchPos.y - oldTouchPos.y);

                if (deltaX > deltaY)
                {
                    //swipe left or right
                    if ((newTouchPos.x - oldTouchPos.x) > 0) 
                    { 
                        if (Level >= 4)
                        {
                            playerCharacter.Kick(); 
                            done = true;
                        }
                    }
                }
                else
                {
                    //swipe up or down
                    if ((newTouchPos.y - oldTouchPos.y) > 0) 
                    { 
                        if (Level >= 3)
                        {
                            playerCharacter.Jump(true); 
                            done = true;
                        }
                    }
                    else
                    {
                        if (Level >= 5)
                        {
                            playerCharacter.Dive();
                            done = true;
                        }
                    }
                }
            }
            else
            {
                //either jump or glide
                if (playerCharacter.clearForJump)
                {
                    // The run's first tap only alerts the player; later taps jump with false,
                    // unlike the upward swipe, which passes true.
                    if (firstInput) playerCharacter.Alert();
                    else playerCharacter.Jump(false);
                    done = true;
                }
                else
                {
                    // When the player is not clear to jump, a tap glides, which is unlocked at
                    // level 2. At level 1 it does nothing.
                    if (Level >= 2)
                    {
                        done = true;
                        playerCharacter.Glide();
                    }
                }
                // The start effects play on the first tap even when no action ran, for example a
                // level 1 player who is not clear to jump. Clearing firstInput then enables
                // swipes.
                if (firstInput)
                {
                    //play game start trigger
                    SoundManager.PlaySfx(SoundManager.SfxIndex.GUNSHOT);
                    SoundManager.PlaySfx(SoundManager.SfxIndex.STING);
                    SoundManager.PlaySfx(SoundManager.SfxIndex.WINGS);

                    screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FLASH_ONCE);
                    gameStartEffect.Play();
                    firstInput = false;
                }
            }
            if (done)
            {
                //Upon every successful input, refresh the hint bubble value, make it invisible until glide cue is shown again
                if (uiOverlay.MyState == UIOverlay.State.IDLE || uiOverlay.MyState == UIOverlay.State.WITH_HINT)
                {
                    // This runs only while the overlay is IDLE or WITH_HINT. Once it is INVISIBLE,
                    // later actions leave the score text and power-up UI as they are.
                    uiOverlay.SetState(UIOverlay.State.INVISIBLE);
                    scoreText.gameObject.SetActive(true);
                    powerUpUI.SetTrigger(GameConstants.ANIM_STRING_POWER_UP_APPEAR);
                }
            }
        }
        return done;
    }

    /// <summary>
    /// Static entry point for any caller. It only stores the text and raises the flag, and the
    /// instance's Update builds the window from its prefab on the next frame.
    /// </summary>
    public static void ShowNotification(string text)
    {
        GameManager.showNotification = true;
        GameManager.notificationText = text;
    }

    /// <summary>
    /// Builds the notification window with a NEXT button. Update later polls it through wn and
    /// clears the flags when NEXT is pressed.
    /// </summary>
    private void ShowNotification()
    {
        GameObject nw = Instantiate(notificationWindowPrefab, Vector3.zero, Quaternion.identity) as GameObject;

        wn = nw.GetComponent<WindowNotification>();
        wn.Initialize();
        wn.myState = WindowNotification.State.APPEAR;
        wn.SetTextMessage(notificationText);
        wn.SetButtonActive(WindowNotification.ButtonActive.NEXT);

        // Over the HELP menu, tap-to-exit and all menu and tutorial buttons stay locked until
        // Update sees NEXT and unlocks them.
        if (myState == GameManager.State.HELP)
        { 
            TapToExitMenu = false;
            if (wt) wt.LockAllButtons();
            if (mainMenu) mainMenu.LockAllButtons(); 
        }

        notificationVisible = true;
    }

    /// <summary>
    /// Enters HELP with a fresh tutorial window whose page count follows Level. HELP is the hub
    /// state for the main menu's quest, upgrade, shop, options, about, leaderboard, close and quit
    /// buttons. Any game-over window present is hidden behind it.
    /// </summary>
    private void ShowTutorialWindow(WindowTutorial.PageId defaultPage, bool hasCloseButton)
    {
        showHelp = true;
        myState = State.HELP;
        //instantiate help window
        GameObject hw = Instantiate(helpWindowPrefab) as GameObject;
        wt = hw.GetComponent<WindowTutorial>();
        wt.Initialize();
        wt.SetDefaultPage(defaultPage);
        wt.SetCloseButtonVisible(hasCloseButton);
        if (wgo != null) wgo.Hide();
        wt.SetMaxPage(Level);        
        wt.Activate();        
    }

    /// <summary>
    /// Pauses play, swaps the tutorial window for the upgrade menu and enters UPGRADE_MENU, which
    /// restores HELP when the menu closes. wt is used without a null check, so a tutorial window
    /// must exist. Player and tree colliders stay off until CloseMainMenu or the shop's return to
    /// the continue prompt turns them back on.
    /// </summary>
    private void ShowUpgradeMenu(MenuUpgrade.Section startPage, int startIndex)
    {
        Paused = true;
        wt.Deactivate();
        mainMenu.Hide();

        GameObject menuObject = Instantiate(upgradeMenuPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        mup = menuObject.GetComponent<MenuUpgrade>();
        mup.Initialize();
        mup.Appear();
        myState = State.UPGRADE_MENU;

        playerCharacter.DisableCollider();
        treeGenerator.DisableColliders();
    }

    /// <summary>
    /// Same pause pattern as the upgrade menu. OPTIONS_WINDOW waits for the window's CLOSE message
    /// and returns to HELP.
    /// </summary>
    private void ShowOptionsMenu()
    {
        Paused = true;
        wt.Deactivate();
        mainMenu.Hide();

        GameObject windowObject = Instantiate(optionsWindowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        wo = windowObject.GetComponent<WindowOptions>();
        myState = State.OPTIONS_WINDOW;

        playerCharacter.DisableCollider();
        treeGenerator.DisableColliders();
    }

    /// <summary>
    /// Can also be opened from the continue prompt's GET_GEM button, where wt can be null after
    /// CloseMainMenu destroyed it, so the tutorial window is deactivated only if present.
    /// </summary>
    private void ShowShopMenu(MenuShop.Section startPage, int startIndex)
    {
        Paused = true;
        if (wt) wt.Deactivate();
        mainMenu.Hide();
        GameObject menuObject = Instantiate(shopMenuPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        msp = menuObject.GetComponent<MenuShop>();
        msp.Initialize();
        msp.Appear();
        myState = State.SHOP_MENU;

        playerCharacter.DisableCollider();
        treeGenerator.DisableColliders();
    }

    /// <summary>
    /// Opened from HELP on the active section, or from the quest notification button during play on
    /// the completed section at QuestManager.lastCompletedQuest. In the second case there may be no
    /// tutorial window, and the QUESTLOG_MENU branch builds one on close.
    /// </summary>
    private void ShowQuestlogMenu(MenuQuestLog.Section startPage, int startIndex)
    {
        Paused = true;
        if (wt) wt.Deactivate();
        mainMenu.Hide();
        GameObject menuObject = Instantiate(questLogMenuPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        mql = menuObject.GetComponent<MenuQuestLog>();
        mql.Initialize();
        mql.Appear(startPage,startIndex);
        myState = State.QUESTLOG_MENU;

        playerCharacter.DisableCollider();
        treeGenerator.DisableColliders();
    }

    /// <summary>
    /// Closes the upgrade menu straight into play without passing through HELP. CloseMainMenu then
    /// chooses AWARD_EXP, TITLE or the resume countdown and destroys the tutorial window, so wt
    /// must be set.
    /// </summary>
    public void QuickExitUpgradeMenu()
    {
        mup.Disappear();
        mainMenu.Partial();
        CloseMainMenu();
    }

    /// <summary>
    /// Refreshes the HUD each frame and advances GameTimer unless paused. It then finishes cloud
    /// saves, services the notification window and handles the main menu's HELP request before
    /// running exactly one branch of the myState chain. Branches set myState for the next frame and
    /// do not fall through.
    /// </summary>
    void Update()
    {
        scoreText.text = Score.ToString();

        uiLevel.levelText.text = Level.ToString();
        uiLevel.expText.text = Exp.ToString();
        // The bar's width is the fraction of EXP_REQ earned. With an EXP_REQ of 200, Exp 50 gives
        // an x scale of 0.25.
        uiLevel.expBar.localScale = new Vector3((float)Exp / GameConstants.EXP_REQ, uiLevel.expBar.localScale.y, 1);
        coinsCountText.text = CoinPurse.ToString();

        // While paused, the quest notification button is switched off every frame. TITLE and the
        // end of the resume countdown switch it back on.
        if (!Paused)
            GameTimer += Time.deltaTime;
        else
            QNotifyButton.Listen = false;

        //Process Cloud Save
        if (CloudSaveTriggered && SocialPlatform.isSaveSuccess)
        {
            // Once the cloud save reports success, the slot is loaded back and the trigger
            // cleared, so this happens once per save. The quest slot follows the same pattern
            // below.
            SocialPlatform.LoadState(GameConstants.GameDataIndex);
            CloudSaveTriggered = false;
        }
        if (CloudQuestSaveTriggered && SocialPlatform.isQuestSaveSuccess)
        {
            SocialPlatform.LoadState(GameConstants.QuestDataIndex);
            CloudQuestSaveTriggered = false;
        }

        //notification event detection
        if (GameManager.showNotification)
        {          
            // The first frame after the flag is raised builds the window. Later frames poll it for
            // NEXT, which hides it, unlocks the HELP menu if that is the state, and clears both
            // flags.
            if (!notificationVisible)
            {                
                ShowNotification();
            }
            else
            {
                if (wn.GetMessage(WindowNotification.Message.NEXT))
                {
                    wn.myState = WindowNotification.State.DISAPPEAR;
                    if (myState == State.HELP)
                    {
                        TapToExitMenu = true; 
                        if (wt) wt.UnlockAllButtons();
                        if (mainMenu) mainMenu.UnlockAllButtons(); 
                    }
                    notificationVisible = false;
                    GameManager.showNotification = false;
                }
            }
        }

        //summary: opens up the tutorial window
        if (mainMenu.GetMessage(MenuMain.Message.HELP))
        {
            // Clears any tap held in the inherited input status, hides the power-up UI and title
            // hint, and removes a running countdown. CloseMainMenu later starts a fresh countdown,
            // which creates new text because countdownText is null.
            Status = InputStatus.RELEASED;
            ShowTutorialWindow(WindowTutorial.PageId.JUMP, false);
            if (powerUpUI.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_POWER_UP_IDLE))
                powerUpUI.SetTrigger(GameConstants.ANIM_STRING_POWER_UP_DISAPPEAR);
            if (uiOverlay.MyState == UIOverlay.State.WITH_HINT)
                uiOverlay.MyState = UIOverlay.State.IDLE;
            // An open countdown is abandoned because myState becomes HELP. Without destroying the
            // text it would stay on screen.
            if (countdownText != null)
            {
                Destroy(countdownText.gameObject);
                countdownText = null;
            }
            treeGenerator.DisableColliders();
            playerCharacter.DisableCollider();            
        }
        
        // process resume countdown here
        if (myState == State.COUNTDOWN_RESUME)
        {
            // Steps 3, 2, 1 once per second of Time.time. GameTimer cannot be used because Paused
            // is true here. One second after 1 is shown, play resumes in NORMAL and the text is
            // destroyed.
            if (Time.time - countDownTimer >= 1.0f)
            {
                if (countDownNumber == 1)
                {
                    myState = State.NORMAL;
                    Destroy(countdownText.gameObject);
                    countdownText = null;
                    Paused = false;
                    QNotifyButton.Listen = true;
                }
                else
                {
                    countDownNumber--;
                    countdownText.text = countDownNumber.ToString();
                    countDownTimer = Time.time;
                    SoundManager.PlaySfx(SoundManager.SfxIndex.COLLECTIBLE1);
                }
            }
        }
        else if (myState == State.TOGGLE_PARALLAX)
        {
            // One-frame detour from ToggleParallaxBackgroundLayer: apply the flag to the layer,
            // then return to the state saved in prevState.
            parallaxBackgroundLayer.SetActive(isParallaxEnabled);
            myState = prevState;
        }
        else if (myState == State.OPTIONS_WINDOW)
        {
            // Closing options shows the main menu and the tutorial window again and returns to
            // HELP.
            if (wo != null && wo.GetMessage(WindowOptions.Message.CLOSE))
            {              
                mainMenu.Show();
                wo.Deactivate();
                wt.Activate();
                myState = State.HELP;
            }
        }
        else if (myState == State.UPGRADE_MENU)
        {
            if (mup != null && mup.GetMessage(MenuUpgrade.Message.CLOSE))
            {                
                mainMenu.Show();                
                mup.Disappear();                
                wt.Activate();
                myState = State.HELP;
            }
        }
        else if (myState == State.SHOP_MENU)
        {
            if (msp != null && msp.GetMessage(MenuShop.Message.CLOSE))
            {                
                // An INVISIBLE continue window means the shop was opened over the continue prompt,
                // since GET_GEM hides it. Closing the shop then goes back to the prompt and
                // re-enables colliders; otherwise it returns to the HELP menu.
                if (wc.myState == WindowContinue.State.INVISIBLE)
                {
                    msp.Disappear();
                    wc.Show();
                    treeGenerator.EnableColliders();
                    playerCharacter.EnableCollider();
                    myState = State.CONTINUE_PROMPT;
                }
                else
                {
                    mainMenu.Show();
                    msp.Disappear();
                    wt.Activate();
                    myState = State.HELP;
                }
            }
        }
        else if (myState == State.QUESTLOG_MENU)
        {
            // After the quest log closes, the existing tutorial window is reopened. When none
            // exists, as after opening from the notification button, ShowTutorialWindow builds one
            // and enters HELP.
            if (mql != null && mql.GetMessage(MenuQuestLog.Message.CLOSE))
            {                                
                mainMenu.Show();
                mql.Disappear();
                if (wt)
                {
                    wt.Activate();
                    myState = State.HELP;
                }
                else ShowTutorialWindow(WindowTutorial.PageId.JUMP,false);
            }
        }
        else if (myState == State.ABOUT)
        {
            // The about screen's CLOSE starts the fade back, and FadeOutAboutScreen sets HELP when
            // it ends.
            if ((aboutScreen != null) && (aboutScreen.GetComponent<AboutScreen>().GetMessage(AboutScreen.Message.CLOSE)))
            {               
                StartCoroutine(FadeOutAboutScreen());
            }
        }
        else if (myState == State.AWARD_EXP)
        {
            // At max level no exp is awarded. Pending exp is dropped and the crown is shown before
            // moving to quests.
            if (Level == GameConstants.MAX_LEVEL)
            {
                pendingExp = 0;
                uiLevel.HideExp();
                uiLevel.SetSprite(crownSprite);
                myState = State.CHECK_QUESTS;
            }
            else
            {
                //Add steadily exp equal to score
                if (pendingExp > 0)
                {
                    // Adds at most one point per frame and per 0.02 s of GameTimer, so 120 pending
                    // points take at least 2.4 s.
                    if (GameTimer - gameOverTimerStart > 0.02f)
                    {
                        gameOverTimerStart = GameTimer;
                        pendingExp--;
                        Exp++;
                        SoundManager.PlaySfx(SoundManager.SfxIndex.BEEP1);
                    }
                }
                else
                {
                    // Drained, so quests are checked next. Quest rewards set pendingExp and return
                    // here, so their exp is drained the same way before CHECK_QUESTS resumes its
                    // scan.
                    myState = State.CHECK_QUESTS;
                }

                // Exp rises by exactly 1 per tick, so it reaches EXP_REQ exactly and resetting it
                // to 0 loses nothing. Any pendingExp still left is awarded after the level-up
                // display returns here.
                if (Exp >= GameConstants.EXP_REQ)
                {
                    Exp = 0;
                    Level++;
                    screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FLASH_ONCE);

                    // The level-up panel is shown while the game-over window is hidden. LEVEL_UP
                    // waits for the panel to go IDLE.
                    GameObject luw = Instantiate(uiLevelUpPrefab) as GameObject;
                    uiLevelUp = luw.GetComponent<UILevelUp>();
                    uiLevelUp.Initialize();
                    myState = State.LEVEL_UP;

                    uiLevelUp.SetText(Level.ToString());
                    uiLevelUp.myState = UILevelUp.State.APPEAR;
                    //sound here
                    SoundManager.PlaySfx(SoundManager.SfxIndex.CHEER);
                    wgo.Hide();
                    // Restarts the GameTimer mark used by LEVEL_UP's 4 s hold and the unlock
                    // notice's 1.5 s delay.
                    gameOverTimerStart = GameTimer;
                }
            }
        }
        else if (myState == State.LEVEL_UP)
        {
            // Once the panel is idle, levels 2 to 8 and 10 get an unlock notice. Other levels,
            // such as 9 or 11, hold the panel for 4 s of GameTimer and return to AWARD_EXP to
            // drain any exp still pending.
            if (uiLevelUp.myState == UILevelUp.State.IDLE)
            {
                if (Level <= 8 || Level == 10)
                {
                    gameOverTimerStart = GameTimer;
                    GameObject nw = Instantiate(notificationWindowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    wn = nw.GetComponent<WindowNotification>();
                    wn.Initialize();
                    myState = State.NOTIFY_UNLOCK;
                    // Levels 2 to 5 get a HINT button that opens the new move's tutorial page.
                    // Level 6 and above get NEXT, which continues the award.
                    if (Level < 6) wn.SetButtonActive(WindowNotification.ButtonActive.HINT);
                    else wn.SetButtonActive(WindowNotification.ButtonActive.NEXT);
                    wn.myState = WindowNotification.State.APPEAR;
                    if (Level == 2)
                    {
                        wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_GLIDE, 22));
                    }
                    else
                        if (Level == 3)
                        {
                            wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_RISE, 22));
                        }
                        else
                            if (Level == 4)
                            {
                                wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_DASH, 22));
                            }
                            else
                                if (Level == 5)
                                {
                                    wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_DIVE, 22));
                                }
                                else
                                    if (Level == 6)
                                    {
                                        wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_SHIELD, 22));
                                    }
                                    else
                                        if (Level == 7)
                                        {
                                            wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_POWER_DASH, 22));
                                        }
                                        else
                                            if (Level == 8)
                                            {
                                                wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_SPITOON, 22));
                                            }
                                            else
                                                if (Level == 10)
                                                {
                                                    wn.SetTextMessage(StringTable.StringById(StringTable.STRING_ID.TXT_UNLOCK_UPGRADE_LVL2, 22));
                                                    // Reaching level 10 also sets the static mapIndex to
                                                    // 2.
                                                    mapIndex = 2;
                                                }
                }
                else //just created the level panel, adding fake wait time
                {
                    if ((GameTimer - gameOverTimerStart) > 4.0f)
                    {
                        uiLevelUp.myState = UILevelUp.State.DISAPPEAR;
                        wgo.Show();
                        gameOverTimerStart = GameTimer;
                        myState = State.AWARD_EXP;
                    }
                }
            }
        }
        else if (myState == State.NOTIFY_UNLOCK)
        {
            // Buttons are ignored until the window is idle and 1.5 s of GameTimer have passed
            // since it was created.
            if (wn.myState == WindowNotification.State.IDLE && (GameTimer - gameOverTimerStart) > 1.5f)
            {
                // HINT pauses the award for the tutorial. It opens the new move's page and enters
                // HELP, and closing that menu goes through CloseMainMenu, which returns to
                // AWARD_EXP because gameOver is set.
                if (wn.GetMessage(WindowNotification.Message.SHOW_HINT))
                {
                    wn.myState = WindowNotification.State.DISAPPEAR;
                    uiLevelUp.myState = UILevelUp.State.DISAPPEAR;
                    switch (Level)
                    {
                        case 2:
                            ShowTutorialWindow(WindowTutorial.PageId.GLIDE, true);
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.GLIDE;
                            // Each unlock also points the controls overlay at the new move's page
                            // and turns on the assistant, saved as forced. NORMAL clears all three
                            // when the player dies.
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 3:
                            ShowTutorialWindow(WindowTutorial.PageId.LIFT, true);
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.LIFT;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 4:
                            ShowTutorialWindow(WindowTutorial.PageId.DASH, true);
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.DASH;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 5:
                            ShowTutorialWindow(WindowTutorial.PageId.DIVE, true);
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.DIVE;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 6:
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.SHIELD;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 7:
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.POWDASH;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 8:
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.SPITOON;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                    }
                }
                else if (wn.GetMessage(WindowNotification.Message.NEXT))
                {
                    // NEXT hides the notice and panel and resumes draining exp. Levels 6 to 8 also
                    // set the overlay page and the assistant.
                    wn.myState = WindowNotification.State.DISAPPEAR;
                    uiLevelUp.myState = UILevelUp.State.DISAPPEAR;
                    gameOverTimerStart = GameTimer;
                    myState = State.AWARD_EXP;
                    switch (Level)
                    {
                        case 6:
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.SHIELD;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 7:
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.POWDASH;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                        case 8:
                            UIControlsOverlay.StartPage = UIControlsOverlay.PageID.SPITOON;
                            GameAssistant.AssistantWanted = true;
							myGameSaveData.SetForcedAssistant (true);
                            break;
                    }
                }
                
            }            
        }
        else if (myState == State.CHECK_QUESTS)
        {
            // Scans active quests from questCheckIndex. The first quest with status set is marked
            // checked, its coins and gems are paid at once, and its exp goes to pendingExp.
            // COMPLETE_QUEST then shows its window. The index has already moved past that quest,
            // so the next visit continues after it. A scan that completes nothing moves on to the
            // daily challenge.
            bool completedSomething = false;

            if (QuestManager.QuestListTotal != null)
                while (questCheckIndex < QuestManager.QuestListActive.Count)
                {
                    Quest q = QuestManager.QuestListActive[questCheckIndex];
                    questCheckIndex++;
                    if (q.status)
                    {
                        completedSomething = true;
                        q.check = true;

                        //is Quest_controller, instantiate questCompleteWindow
                        GameObject qcw = Instantiate(questCompletePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                        wqc = qcw.GetComponent<WindowQuestComplete>();
                       
                        myState = State.COMPLETE_QUEST;
                        //clear any screen taps
                        Status = InputStatus.RELEASED;

                        //add up coins
                        pendingExp = q.rewardExp * GameConstants.EXP_MULTIPLIER;
                        GameManager.AddCoinPurse(q.rewardCoins);
						GameManager.AddGemPurse (q.rewardGems);

                        wqc.Initialize(q.QuestID);
                        wqc.Appear();
                        break;
                    }
                }

            if (!completedSomething)
            {
                // No further completions, so the game-over window comes back for the daily
                // challenge and save steps.
                myState = State.CHECK_DAILYCHALLENGE;
                wgo.Show();
            }
        }
        else if (myState == State.COMPLETE_QUEST)
        {
            // Closes on the window's CLOSE message or on any tap picked up by ScanInput. The
            // status is cleared, so the same tap is not read again, and AWARD_EXP drains the
            // quest's exp.
            ScanInput();
            if (wqc.GetMessage(WindowQuestComplete.Message.CLOSE) || (Status != InputStatus.RELEASED))
            {
                Status = InputStatus.RELEASED;
                wqc.Disappear();
                myState = State.AWARD_EXP;
            }
        }
        else if (myState == State.CHECK_DAILYCHALLENGE)
        {
            // The first frame creates the challenge window when the score meets the target and the
            // rewards are unclaimed; otherwise it goes straight to saving. Later frames wait for
            // CLOSE, then claim the rewards and save.
            if (wcc == null)
            {
                //Daily Challenge
                if (GameManager.Score >= DailyChallenge.TargetScore && !DailyChallenge.IsRewardsClaimed)
                {
                    GameObject cw = Instantiate(ChallengeCompleteWindowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    wcc = cw.GetComponent<WindowChallengeComplete>();
                }
                else
                {
                    myState = State.SAVE_GAMEDATA;
                }
            }
            else
            {
                if (wcc.GetMessage(WindowChallengeComplete.Message.CLOSE))
                {
                    SoundManager.PlaySfx(SoundManager.SfxIndex.STAR3);
                    wcc.Hide();
                    DailyChallenge.ClaimRewards();
                    myState = State.SAVE_GAMEDATA;
                }
            }
        }
        else if (myState == State.SAVE_GAMEDATA)
        {
            // Copies purses, exp and level into the save data, and records and posts a new high
            // score for the current map. It starts the ad coroutine if an ad is available, saves
            // through SocialPlatform and leaves the game-over window waiting for the player.
            myGameSaveData.SetCoinPurse(CoinPurse);
			myGameSaveData.SetGemPurse (GemPurse);
            myGameSaveData.SetGameExp(Exp);
            myGameSaveData.SetGameLevel(Level);
            // The comparison is strict, so tying the high score neither rewrites the slot nor
            // posts to the leaderboard.
            if (Score > HighScore)
            {
                HighScore = Score;
                myGameSaveData.SetHighscore(QuestManager.mapIndex - 1,HighScore);
                SocialPlatform.PostToLeaderboard(leaderboardID, HighScore);
            }
            
            //first time initialize, start thread
            if (!adThreadStarted && AdEngine.HasAd)
            {
                StartCoroutine(AdThread());
            }

            SaveGame();
            wgo.myState = WindowGameOver.State.IDLE;
            myState = State.GAME_OVER_WAIT;
        }
        else if (myState == State.GAME_OVER_WAIT)
        {
            // Called every frame in this state, raising the music that SetupGameOverState
            // silenced.
            MusicManager.VolumeUp(0.1f);
            questStarsCount = wgo.starsCount;
            // RETRY reloads the current scene, which runs Start again. Static fields such as the
            // quest flags and interstitialTimerStart keep their values across the reload.
            if (wgo.Value == WindowGameOver.Message.RETRY)
            {
                wgo.Value = WindowGameOver.Message.NONE;
                Application.LoadLevel(Application.loadedLevel);
            }
            else if (wgo.Value == WindowGameOver.Message.LEADERBOARD)
            {
                wgo.Value = WindowGameOver.Message.NONE;
                // Each message is reset to NONE before it is acted on, so it is handled once.
                // Offline, the leaderboard opens only if sign-in succeeds.
                if (SocialPlatform.IsOnline == false)
					SocialPlatform.ProcessSignIn(success => {
						if (success == true) {
                            SocialPlatform.ShowLeaderboardUI(leaderboardID);}
                            });
				else
                    SocialPlatform.ShowLeaderboardUI(leaderboardID);
            }
            else if (wgo.Value == WindowGameOver.Message.FACEBOOK_SHARE)
            {
                wgo.Value = WindowGameOver.Message.NONE;

                // Signs in, then shares the score, a star picture chosen by starsCount and the
                // player's level. PlayerPrefs FB_SHARE is set to 1 only when the share response
                // has no error. Sign-in errors and cancellations do nothing.
                SocialPlatform.FacebookSignIn(
						success =>
						{
							SocialPlatform.FacebookShare(
								(StringTable.StringById(StringTable.STRING_ID.TXT_FB_HEADER,0) + " " + GameManager.Score + "!"),// message for title line
								GameConstants.STR_FACEBOOKFEED_PICTURE + wgo.starsCount + ".png", // picture of stars
								("I'm Level " + GameManager.Level + "! " + StringTable.StringById(StringTable.STRING_ID.TXT_FB_CAPTION,0)), // caption below the link
								GameConstants.STR_FACEBOOKFEED_PLAYLINK, response=>
								{
									if (response.Error == null)
									{
										//Feed is sent out
										PlayerPrefs.SetInt(GameConstants.FB_SHARE, 1);
									}
								});
						},
						error =>
						{
							/*error in fb signin*/
						},
						cancelled =>
						{
							/*opted user out of signin*/
						} );
            }
        }
        else if ((myState == State.ESCAPE_SPECIAL))
        {           
            // Entered from CheckScore when this run would level the player up. It marks the result
            // successful, hides the menu and updates the golden-bug quest flag every frame. Boss
            // battles also call LifeToScore every frame. When the player is in GAMEOVER or the
            // escape sequence ends, it goes to GAME_OVER without a continue prompt.
            if (bossBattle)
            {                
                uiPlayerLife.LifeToScore();
            }
            wgo.IsSuccessful = true;
            mainMenu.gameObject.SetActive(false);
            //Quest Counter
            if (GameManager.questGoldenBugsCount < 1) GameManager.questIsNoCollectibleUntilGameOver = true;
            if (playerCharacter.myState == PlayerCharacter.State.GAMEOVER)
            {
                gameOverTimerStart = GameTimer;
                SetupGameOverState(State.GAME_OVER);
            }
            else
            {
                EscapeSpecial();
                
            }
        }
        else if (myState == State.CONTINUE_PROMPT)
        {
            // Entered from NORMAL on death. It marks the run over, rewinds the quest scan and
            // hides the menu and overlay. After 1.5 s of GameTimer it shows the continue window
            // and reacts to it: CONTINUE starts the butterfly revive, GET_GEM opens the shop and
            // SKIP goes to GAME_OVER.
            gameOver = true;
            questCheckIndex = 0;
            mainMenu.gameObject.SetActive(false);
            if (uiOverlay.MyState != UIOverlay.State.INVISIBLE) uiOverlay.MyState = UIOverlay.State.INVISIBLE;
            if ((GameTimer - gameOverTimerStart) >= 1.5f)
            {
                // The window is shown once it has no pending message and is not already up. This
                // also covers coming back from the shop.
                if ((wc.GetMessage(WindowContinue.Message.NONE) &&
                    (wc.myState != WindowContinue.State.IDLE)))
                {
                    wc.Show();
                }
                else
                    if (wc.GetMessage(WindowContinue.Message.CONTINUE))
                    {
                        myState = State.CONTINUE_CUTSCENE;
                        wc.Disable();
                    }
                    else
                        if (wc.GetMessage(WindowContinue.Message.GET_GEM))
                        {
                            // The gem shop opens on top of the prompt. When the shop closes while
                            // this window is INVISIBLE, the SHOP_MENU branch comes back to
                            // CONTINUE_PROMPT.
                            wc.Hide();
                            ShowShopMenu(MenuShop.Section.SHOP, 0);
                        }
                        else
                            if (wc.GetMessage(WindowContinue.Message.SKIP))
                            {
                                wc.Disable();
                                myState = State.GAME_OVER;
                            }
            }
        }
        else if (myState == State.GAME_OVER)
        {
            // In boss battles this waits until the life display has finished. It then activates
            // the game-over window. When the window reports WAIT_GAME_MANAGER, exp is set to the
            // score times a star multiplier and rounded: 2 stars use SCORE_MULTIPLIER_1, 3 use
            // SCORE_MULTIPLIER_2, and otherwise the score counts once. For example, score 40 with
            // 3 stars and a multiplier of 1.5 gives 60.
            bool go = true;
            gameOver = true;
            if (bossBattle)
            {
                if (uiPlayerLife.myState != UIPlayerLife.State.FINISHED)
                {
                    go = false;
                }
            }
            if (go)
            {
                if (wgo.myState == WindowGameOver.State.INVISIBLE)
                {
                    wgo.Activate();
                }
                else
                {
                    if (wgo.myState == WindowGameOver.State.WAIT_GAME_MANAGER)
                    {
                        // Using >= rather than == means any level at or above MAX_LEVEL earns no
                        // exp.
                        if (Level >= GameConstants.MAX_LEVEL) { pendingExp = 0; }
                        else
                        {
                            pendingExp = Score;
                            if (wgo.starsCount == 2) pendingExp *= GameConstants.SCORE_MULTIPLIER_1;
                            else if (wgo.starsCount == 3) pendingExp *= GameConstants.SCORE_MULTIPLIER_2;
                            pendingExp = Mathf.Round(pendingExp);
                            gameOverTimerStart = GameTimer;
                        }
                        
                        // AWARD_EXP then feeds pendingExp into Exp one point at a time.
                        myState = State.AWARD_EXP;                        
                    }
                }
            }           
        }
        else if (myState == State.NORMAL)
        {
            // Live play. The power-up buttons, or keys S, D and F, are tried in that order, with
            // at most one per frame. When none is pressed and the main menu has no message, touch
            // goes to WaitForInput. Difficulty, button affordability, cooldowns, death and the
            // quest notification button are handled afterwards.
            if (playerCharacter.ListeningToInput)
            {
                
                if (ShieldButton.GetStatus() || Input.GetKeyDown(KeyCode.S))
                {
                    // powerUp entries 0, 1 and 2 hold the cost and cooldown used here for shield,
                    // dash and spitoon. The shield needs to be inactive, its button off cooldown
                    // and the purse at least its cost. The cost is taken at once, the pressed
                    // button glows and the other two are disabled.
                    if (playerCharacter.ActivePower != PlayerCharacter.PowerUp.SHIELD && !ShieldButton.Cooldown && CoinPurse >= PlayerCharacter.powerUp[0].coinCost)
                    {
                        playerCharacter.PowerUpActivate(PlayerCharacter.PowerUp.SHIELD);
                        ShieldCount++;
                        SubtractCoinPurse(PlayerCharacter.powerUp[0].coinCost);
                        ShieldButton.myState = Button.State.PRESSED_GLOW;
                        DashButton.myState = Button.State.DISABLED;
                        SpitoonButton.myState = Button.State.DISABLED;
                    }
                }
                else if (DashButton.GetStatus() || Input.GetKeyDown(KeyCode.D))
                {
                    if (playerCharacter.ActivePower != PlayerCharacter.PowerUp.DASH && !DashButton.Cooldown && CoinPurse >= PlayerCharacter.powerUp[1].coinCost)
                    {
                        playerCharacter.PowerUpActivate(PlayerCharacter.PowerUp.DASH);
                        PowDashCount++;
                        SubtractCoinPurse(PlayerCharacter.powerUp[1].coinCost);
                        DashButton.myState = Button.State.PRESSED_GLOW;
                        ShieldButton.myState = Button.State.DISABLED;
                        SpitoonButton.myState = Button.State.DISABLED;
                    }
                }
                else if (SpitoonButton.GetStatus() || Input.GetKeyDown(KeyCode.F))
                {
                    if (playerCharacter.ActivePower != PlayerCharacter.PowerUp.DASH && !SpitoonButton.Cooldown && CoinPurse >= PlayerCharacter.powerUp[2].coinCost)
                    {
                        playerCharacter.PowerUpActivate(PlayerCharacter.PowerUp.SPITOON);
                        PowDashCount++;
                        SubtractCoinPurse(PlayerCharacter.powerUp[2].coinCost);
                        SpitoonButton.myState = Button.State.PRESSED_GLOW;
                        ShieldButton.myState = Button.State.DISABLED;
                        DashButton.myState = Button.State.DISABLED;
                    }
                }
                else if (mainMenu.GetMessage(MenuMain.Message.NONE)) WaitForInput();  // so that it will not power up when pausing the game
            }

            // Boss battles skip score-based escape and difficulty and start collectibles at once.
            if (!bossBattle)
            {
                CheckScore();
                LevelLogic();
            }
            else
            {
                CollectibleGenerator.StartCollectibles = true;
            }

            // Each visible button tracks affordability. Dropping below the cost disables it once
            // and sets InsufficientCoin, and regaining the coins while that flag is set calls
            // EnterGlowState. For example, with a cost of 50, a purse of 49 disables the button
            // and collecting one more coin lights it again.
            if (ShieldButton.gameObject.activeSelf)
            {
                if (CoinPurse < PlayerCharacter.powerUp[0].coinCost)
                {
                    if (!ShieldButton.InsufficientCoin)
                    {
                        ShieldButton.myState = Button.State.DISABLED;
                        ShieldButton.InsufficientCoin = true;
                    }
                }
                else
                {
                    if (ShieldButton.InsufficientCoin)
                    {
                        ShieldButton.EnterGlowState();
                    }
                }
            }

            if (DashButton.gameObject.activeSelf)
            {
                if (CoinPurse < PlayerCharacter.powerUp[1].coinCost)
                {
                    if (!DashButton.InsufficientCoin)
                    {
                        DashButton.myState = Button.State.DISABLED;
                        DashButton.InsufficientCoin = true;
                    }
                }
                else
                {
                    if (DashButton.InsufficientCoin)
                    {
                        DashButton.EnterGlowState();
                    }
                }
            }

            if (SpitoonButton.gameObject.activeSelf)
            {
                if (CoinPurse < PlayerCharacter.powerUp[2].coinCost)
                {
                    if (!SpitoonButton.InsufficientCoin)
                    {
                        SpitoonButton.myState = Button.State.DISABLED;
                        SpitoonButton.InsufficientCoin = true;
                    }
                }
                else
                {
                    if (SpitoonButton.InsufficientCoin)
                    {
                        SpitoonButton.EnterGlowState();
                    }
                }
            }

            // A glowing button is disabled while another button shows PRESSED_GLOW. Only the first
            // matching rule runs each frame.
            if (ShieldButton.myState == Button.State.GLOW && (DashButton.myState == Button.State.PRESSED_GLOW || SpitoonButton.myState == Button.State.PRESSED_GLOW))
                ShieldButton.myState = Button.State.DISABLED;
            else if (DashButton.myState == Button.State.GLOW && (ShieldButton.myState == Button.State.PRESSED_GLOW || SpitoonButton.myState == Button.State.PRESSED_GLOW))
                DashButton.myState = Button.State.DISABLED;
            else if (SpitoonButton.myState == Button.State.GLOW && (DashButton.myState == Button.State.PRESSED_GLOW || ShieldButton.myState == Button.State.PRESSED_GLOW))
                SpitoonButton.myState = Button.State.DISABLED;

            // When the player raises startShieldCooldown, affordable buttons not already cooling
            // down return to idle, and the shield starts its cooldown if it is still affordable.
            // The flag is then cleared so this runs once. The dash and spitoon blocks below mirror
            // this.
            if (playerCharacter.startShieldCooldown)
            {
                if (CoinPurse >= PlayerCharacter.powerUp[1].coinCost && DashButton.myState != Button.State.COOLDOWN) DashButton.EnterIdleState();
                if (CoinPurse >= PlayerCharacter.powerUp[2].coinCost && SpitoonButton.myState != Button.State.COOLDOWN) SpitoonButton.EnterIdleState();

                if (CoinPurse >= PlayerCharacter.powerUp[0].coinCost)
                    ShieldButton.EnterCooldownState(PlayerCharacter.powerUp[0].cooldown);
                playerCharacter.startShieldCooldown = false;
            }

            if (playerCharacter.startDashCooldown)
            {
                if (CoinPurse >= PlayerCharacter.powerUp[0].coinCost && ShieldButton.myState != Button.State.COOLDOWN) ShieldButton.EnterIdleState();
                if (CoinPurse >= PlayerCharacter.powerUp[2].coinCost && SpitoonButton.myState != Button.State.COOLDOWN) SpitoonButton.EnterIdleState();

                if (CoinPurse >= PlayerCharacter.powerUp[1].coinCost)
                    DashButton.EnterCooldownState(PlayerCharacter.powerUp[1].cooldown);
                playerCharacter.startDashCooldown = false;
            }

            if (playerCharacter.startSpitoonCooldown)
            {
                if (CoinPurse >= PlayerCharacter.powerUp[0].coinCost && ShieldButton.myState != Button.State.COOLDOWN) ShieldButton.EnterIdleState();
                if (CoinPurse >= PlayerCharacter.powerUp[1].coinCost && DashButton.myState != Button.State.COOLDOWN) DashButton.EnterIdleState();

                if (CoinPurse >= PlayerCharacter.powerUp[2].coinCost)
                    SpitoonButton.EnterCooldownState(PlayerCharacter.powerUp[2].cooldown);
                playerCharacter.startSpitoonCooldown = false;
            }

            // On death the assistant and the overlay's start page are cleared, and the run moves
            // to the continue prompt.
            if (playerCharacter.myState == PlayerCharacter.State.GAMEOVER)
            {
                gameOverTimerStart = GameTimer;
				myGameSaveData.SetForcedAssistant (false);
				GameAssistant.AssistantWanted = false;
                UIControlsOverlay.StartPage = UIControlsOverlay.PageID.NONE;
                SetupGameOverState(State.CONTINUE_PROMPT);
            }

            //Notify button
            if (QNotifyButton.GetStatus())
            {
                // Opens the quest log on the completed section at the last completed quest, which
                // pauses play.
                QNotifyButton.Listen = false;
                ShowQuestlogMenu(MenuQuestLog.Section.COMPLETED, QuestManager.lastCompletedQuest);
            }
        }
        else if (myState == GameManager.State.INIT)
        {
            // A launch with RELEASE_FIRST_RUN unset in PlayerPrefs goes through BENCHMARK;
            // otherwise the screen fades in and intro tips start directly. INIT also resets the
            // per-run quest counters and creates the controls overlay, whose visibility INTRO_TIPS
            // waits on.
            if (PlayerPrefs.GetInt(GameConstants.RELEASE_FIRST_RUN, 0) == 0)
            {                               
                myState = State.BENCHMARK;
            }
            else
            {
                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_BLACK);
                myState = State.INTRO_TIPS;
            }

            //Quest Counter flags
            questCounterReviveInAGame = 0;
            questGoldenBugsCount = 0;
            questShieldDoNotUseInAGame = true;
            questCounterShieldUsedOnWhiteFeatherblades = 0;
            questIsShieldUsedOnClaw = false;
            playerCharacter.questIsUsedHeart = false;
            questStarsCount = 0;
            questIsDamageBossWithSpitoon = false;

            GameObject overlayObject = Instantiate(controlsOverlayPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            uiControlsOverlay = overlayObject.GetComponent<UIControlsOverlay>();
        }
        else if (myState == State.BENCHMARK)
        {
            // Waits for an FPS reading for up to 2 s of GameTimer. A first reading below 50 calls
            // ToggleParallaxBackgroundLayer(false), which sets isParallaxEnabled to false. After
            // any reading, or once 2 s have passed, it fades in and moves to INTRO_TIPS.
            if (GameTimer - benchmarkTimerStart < 2.0f)
            {
                if (FPS.Value == 0)
                    return;
                if (FPS.Value < 50.0f)
                {
                    GameManager.ToggleParallaxBackgroundLayer(false);
                }
            }
            screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_BLACK);
            myState = State.INTRO_TIPS;
        }
        else if (myState == State.INTRO_TIPS)
        {
            // Keeps the main menu hidden while the controls overlay is active. Once the overlay is
            // inactive, it shows the menu and goes to TITLE.
            if (uiControlsOverlay.gameObject.activeSelf) mainMenu.gameObject.SetActive(false);
            else
            {
                mainMenu.gameObject.SetActive(true);
                myState = State.TITLE;
            }
        }
        else if (myState == State.TITLE)
        {

            //summary: UI Overlay holds the swipe commands hints alongside the CUE, so it has to be visible in title
            uiOverlay.MyState = UIOverlay.State.WITH_HINT;

            // Taps are ignored while the main menu has a pending message. The first tap that
            // WaitForInput turns into an action starts the run, with trees at normal spacing.
            if (mainMenu.GetMessage(MenuMain.Message.NONE))
            {
                if (WaitForInput())
                {
                    myState = State.NORMAL;
                    QNotifyButton.Listen = true;
                    treeGenerator.minDistance = GameConstants.NORMAL_TREE_DISTANCE;
                    treeGenerator.maxDistance = GameConstants.NORMAL_TREE_DISTANCE;
                }
            }
        }
        else if (myState == State.CONTINUE_CUTSCENE)
        {
            // Spawns one butterfly on the right edge of the view at a random height and hands it
            // the player. When it reports done, play pauses, the state parks at NONE and
            // FadeToWhite moves on to CONTINUE_CUTSCENE_WAIT once white covers the screen.
            if (butterfly == null)
            {
                //instantiate a butterfly on the other side of the screen (on the world)
                Vector3 spawnPos = new Vector3(screenP2.x, UnityEngine.Random.Range(screenP1.y, screenP2.y));
                GameObject bt = Instantiate(butterflyPrefab, spawnPos, Quaternion.identity) as GameObject;
                butterfly = bt.GetComponent<Butterfly>();
                butterfly.player = playerCharacter;
            }
            else
            {
                if (butterfly.GetStatus())
                {
                    Paused = true;
                    myState = State.NONE;
                    StartCoroutine(FadeToWhite(State.CONTINUE_CUTSCENE_WAIT));
                    
                    //sfx
                    SoundManager.PlaySfx(SoundManager.SfxIndex.REVIVE);
                    MusicManager.VolumeNormalize();
                }
            }
        }
        else if (myState == State.CONTINUE_CUTSCENE_WAIT)
        {
            // Runs under the white cover. It parks at NONE first so this branch runs once, removes
            // the butterfly, moves the player back to the marker and fades out to
            // CONTINUE_REVIVE_PLAYER.
            myState = State.NONE;
            Destroy(butterfly.gameObject);
            butterfly = null;

            playerCharacter.transform.position = playerMarker.transform.position;
            StartCoroutine(FadeFromWhite(State.CONTINUE_REVIVE_PLAYER));
        }
        else if (myState == State.CONTINUE_REVIVE_PLAYER)
        {
            // Charges one gem, which reaches the save data when SAVE_GAMEDATA copies GemPurse. It
            // clears gameOver and relaunches the player mid-jump with invincibility and input off.
            // Boss battles also restore life and set the butterfly quest flag. It ends in the 3,
            // 2, 1 countdown that resumes NORMAL.
            AddGemPurse(-1);
            
            gameOver = false;

            myState = State.NONE;

            playerCharacter.myState = PlayerCharacter.State.JUMP_TRAVEL;
            playerCharacter.InvincibilityOn();
            playerCharacter.clearForJump = true;
            playerCharacter.RecentlyRevived = true;

            playerCharacter.ListeningToInput = false;
            playerCharacter.Jump(false);

            if (bossBattle)
            {
                uiPlayerLife.RestoreLife();
                questIsConsumedButterfly = true;
            }

            SetupCountdownResumeState();
            
        }
        else if (myState == State.QUIT)
        {
            // canQuit starts true. Each pending cloud save clears it, and that save's success sets
            // it again. Once 10 s of Time.time have passed since Quit it is forced true, and the
            // main menu scene loads.
            bool canQuit = true;
            if (CloudSaveTriggered)
            {
                canQuit = false;
                if (!SocialPlatform.isSaveSuccess)
                {
                    Debug.Log("Waiting for SaveSuccess");
                }
                else
                {
                    canQuit = true;
                }
            }
            if (CloudQuestSaveTriggered)
            {
                canQuit = false;
                if (!SocialPlatform.isQuestSaveSuccess)
                {
                    Debug.Log("Waiting for QuestSaveSuccess");
                }
                else
                {
                    canQuit = true;
                }
            }
            // countDownTimer holds the moment Quit was called, so it doubles as the start of this
            // 10 s limit.
            if (Time.time - countDownTimer>10.0f)  //10 seconds has passed
            {
                canQuit = true;
            }
            if (canQuit)
            {
                Application.LoadLevel("mainmenu");
            }
        }
        else if (myState == State.HELP)
        {
            // Hub for the main menu while paused. Each frame handles at most one menu message, in
            // the order shown. Every opener switches myState, so this branch stops running until
            // that menu closes back into HELP.
            Paused = true;
            if (mainMenu.GetMessage(MenuMain.Message.QUEST))
            {
                ShowQuestlogMenu(MenuQuestLog.Section.ACTIVE,-1);
            }
            else if (mainMenu.GetMessage(MenuMain.Message.UPGRADE))
            {
                ShowUpgradeMenu(MenuUpgrade.Section.UPGRADES, 0);                
            }
            else if (mainMenu.GetMessage(MenuMain.Message.SHOP))
            {
                ShowShopMenu(MenuShop.Section.SHOP, 0);
            }
            else if (mainMenu.GetMessage(MenuMain.Message.ABOUT))
            {
                StartCoroutine(FadeInAboutScreen());
            }
            else if (mainMenu.GetMessage(MenuMain.Message.OPTIONS))
            {
                ShowOptionsMenu();
            }
            else if (mainMenu.GetMessage(MenuMain.Message.LEADERBOARD))
            {
                if (SocialPlatform.IsOnline == false)
					SocialPlatform.ProcessSignIn(success => { 
						if (success == true) {
                        SocialPlatform.ShowLeaderboardUI(leaderboardID);}
                        });
				else
                    SocialPlatform.ShowLeaderboardUI(leaderboardID);
            }
            else if (mainMenu.GetMessage(MenuMain.Message.CLOSE) || wt.GetMessage(WindowTutorial.Message.CLOSE))
            {
				CloseMainMenu();
            }
            else if (mainMenu.GetMessage(MenuMain.Message.QUIT))
            {
                // Saves, then reloads myGameSaveData from PlayerPrefs before the quit fade starts.
                SaveGame();
                myGameSaveData = GameSaveData.LoadFromPlayerPref();
                Quit();
            }
            else if (wt.GetMessage(WindowTutorial.Message.BUTTON_INTERNAL))
            {
                
            }
        }
    }

    /// <summary>
    /// Leaves the menu for the right place. After game over it returns to AWARD_EXP to finish exp
    /// and quests, before the first tap it returns to TITLE, and otherwise it starts the 3, 2, 1
    /// countdown. It destroys the tutorial window, so wt must be set. It restores the title hint if
    /// the overlay is idle during a live run and re-enables colliders.
    /// </summary>
    public void CloseMainMenu()
    {
        GameManager.Paused = false;
        if (gameOver)
        {
            gameOverTimerStart = GameTimer;
            GameManager.myState = GameManager.State.AWARD_EXP;
        }
        else if (firstInput)
        {
            GameManager.myState = GameManager.State.TITLE;
        }
        else
        {
            SetupCountdownResumeState();
        }

        Destroy(wt.gameObject);
        wt = null;

        if (!gameOver)
            if (uiOverlay.MyState == UIOverlay.State.IDLE)
            {
                uiOverlay.SetState(UIOverlay.State.WITH_HINT);
            }
        treeGenerator.EnableColliders();
        playerCharacter.EnableCollider();
    }

    /// <summary>
    /// Static entry point. It saves the current state in prevState and switches to TOGGLE_PARALLAX,
    /// so the layer changes on the next Update and the saved state resumes. A caller that sets
    /// myState right after this replaces the detour.
    /// </summary>
    public static void ToggleParallaxBackgroundLayer(bool isEnabled)
    {
        prevState = myState;
        myState = State.TOGGLE_PARALLAX;
        isParallaxEnabled = isEnabled;
    }

    /// <summary>
    /// Fades to black, locks the menu and shows the save indicator. countDownTimer marks the start
    /// of QUIT's 10 s limit.
    /// </summary>
    public void Quit()
    {
        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
        mainMenu.LockAllButtons();
        countDownTimer = Time.time;
        Instantiate(DataSaveIndicatorPrefab);
        myState = GameManager.State.QUIT;

    }

    /// <summary>
    /// Starts the resume countdown. It reuses any existing countdown text, shows 3, pauses play and
    /// turns the main menu on. COUNTDOWN_RESUME then steps it down once per second.
    /// </summary>
    public void SetupCountdownResumeState()
    {
        myState = GameManager.State.COUNTDOWN_RESUME;
        powerUpUI.SetTrigger(GameConstants.ANIM_STRING_POWER_UP_APPEAR);

        //Create countdown before game resume is activated
        if (!countdownText)
            countdownText = ((GameObject)Instantiate(countDownPrefab, Vector3.zero, Quaternion.identity)).GetComponent<TextMesh>();

        countDownNumber = 3;
        countdownText.text = countDownNumber.ToString();
        countDownTimer = Time.time;
        mainMenu.gameObject.SetActive(true);
        Paused = true;

        //Sound here
        SoundManager.PlaySfx(SoundManager.SfxIndex.COLLECTIBLE1);
    }

    /// <summary>
    /// Switches to CONTINUE_PROMPT or GAME_OVER. Unless the power-up UI is already invisible, it
    /// hides that UI and silences the music, which GAME_OVER_WAIT raises again.
    /// </summary>
    public void SetupGameOverState(GameManager.State continueOrGameover)
    {
        myState = continueOrGameover;
        if (!powerUpUI.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_POWER_UP_INVISIBLE))
        {
            powerUpUI.SetTrigger(GameConstants.ANIM_STRING_POWER_UP_DISAPPEAR);
            MusicManager.VolumeSilence();
        }
    }

    /// <summary>
    /// A negative amount spends gems. With alsoSaveToData the purse is written to the save data at
    /// once; without it the change is kept only when SAVE_GAMEDATA copies it.
    /// </summary>
    public static void AddGemPurse(Int32 amount = 1, bool alsoSaveToData = false)
    {
        GameManager.GemPurse += amount;
		if (alsoSaveToData) myGameSaveData.SetGemPurse (GameManager.GemPurse);
    }

    public static void AddCoinPurse(Int32 amount = 1, bool alsoSaveToData = false)
    {
        GameManager.CoinPurse += amount;
        if (alsoSaveToData) myGameSaveData.SetCoinPurse(GameManager.CoinPurse);
    }

    /// <summary>
    /// Does not clamp at zero. NORMAL checks the purse against the cost before calling it.
    /// </summary>
    public static void SubtractCoinPurse(Int32 amount = 0, bool alsoSaveToData = false)
    {
        GameManager.CoinPurse -= amount;
        if (alsoSaveToData) myGameSaveData.SetCoinPurse(GameManager.CoinPurse);
    }

    /// <summary>
    /// Triggers the white fade-in and polls every 0.2 s until the animator's current state has the
    /// cover tag, then sets nextState. The caller parks myState at NONE meanwhile.
    /// </summary>
    protected IEnumerator FadeToWhite(State nextState)
    {
        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_WHITE);
        while (!screenTint.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_SCREENTINT_COVER_SCREEN_WHITE))
        {
            yield return new WaitForSeconds(0.2f);
        }

        myState = nextState;
    }

    /// <summary>
    /// Mirror of FadeToWhite. It waits for the invisible tag before setting nextState.
    /// </summary>
    protected IEnumerator FadeFromWhite(State nextState)
    {
        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_WHITE);
        while (!screenTint.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_SCREENTINT_INVISIBLE))
        {
            yield return new WaitForSeconds(0.2f);
        }

        myState = nextState;
    }

    /// <summary>
    /// Started once after the first save. It shows the game-over banner if Start chose it.
    /// Otherwise it loads an interstitial, checks each second until it is loaded, shows it, and
    /// checks each second until it is closed.
    /// </summary>
    protected IEnumerator AdThread()
    {
        adThreadStarted = true;
        if (showBannerAd)
        {
            AdEngine.LoadAdBanner(AdEngine.AdType.BANNER_GAME_OVER, true);
        }

        if (showInterstitialAd)
        {
            AdEngine.LoadAdInterstitial(AdEngine.AdType.INTERSTITIAL_GAME_OVER);

            while (!AdEngine.CheckAdInterstitialIsLoaded(AdEngine.AdType.INTERSTITIAL_GAME_OVER))
            {
                yield return new WaitForSeconds(1f);
            }

            AdEngine.ShowAdInterstitial(AdEngine.AdType.INTERSTITIAL_GAME_OVER);
            while (!AdEngine.CheckAdInterstitialIsClosed(AdEngine.AdType.INTERSTITIAL_GAME_OVER))
            {
                yield return new WaitForSeconds(1f);
            }

            // Restarting the interval from the close time means the next run gets a banner until
            // 600 s later.
            interstitialTimerStart = Time.time;
            AdEngine.DestroyAdInterstitial(AdEngine.AdType.INTERSTITIAL_GAME_OVER);
        }
    }

    /// <summary>
    /// Fades to black and, while the screen is covered, swaps the tutorial window for the about
    /// screen and shrinks gameplay to near-zero scale. It then fades back in and enters ABOUT. Each
    /// fade step polls the tint animator every 0.2 s.
    /// </summary>
    protected IEnumerator FadeInAboutScreen()
    {
        mainMenu.Hide();

        //fade to black
        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);

        while (!screenTint.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_SCREENTINT_COVER_SCREEN_BLACK))
            yield return new WaitForSeconds(0.2f);

        wt.Deactivate();

        //hide gameplay things
        gameplayGroup.transform.localScale = Vector3.one * 0.001f;

        aboutScreen = Instantiate(aboutScreenPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;

        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_BLACK);
        while (!screenTint.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_SCREENTINT_INVISIBLE))
            yield return new WaitForSeconds(0.2f);

        myState = GameManager.State.ABOUT;
    }

    /// <summary>
    /// Reverses the about fade. Under black cover it restores gameplay scale, reactivates the
    /// tutorial window and destroys the about screen, then fades in and returns to HELP with the
    /// menu shown.
    /// </summary>
    protected IEnumerator FadeOutAboutScreen()
    {
        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
        while (!screenTint.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_SCREENTINT_COVER_SCREEN_BLACK))
            yield return new WaitForSeconds(0.2f);

        //show gameplay things
        gameplayGroup.transform.localScale = Vector3.one;

        wt.Activate();

        DestroyObject(aboutScreen);
        aboutScreen = null;

        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_BLACK);
        while (!screenTint.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_SCREENTINT_INVISIBLE))
            yield return new WaitForSeconds(0.2f);

        mainMenu.Show();

        myState = GameManager.State.HELP;
    }

    /// <summary>
    /// The banner is destroyed with the scene only when Start chose it over an interstitial.
    /// </summary>
    public void OnDestroy()
    {
        if (showBannerAd)
            AdEngine.DestroyAdBanner(AdEngine.AdType.BANNER_GAME_OVER);
    }

    /// <summary>
    /// Sets difficulty from Score and Level each NORMAL frame outside boss battles. The
    /// collectible, poacher and spike flags here are only ever set true, so they stay on for the
    /// run, while tree spacing is reassigned every frame. For example, level 5 at score 160 gets
    /// 1.5 times the minimum and 2 times the maximum distance. Level 3 at score 160 falls to the
    /// 130 band, with 1.5 times the minimum and 1 times the maximum.
    /// </summary>
    void LevelLogic()
    {
        // Collectibles start once Score passes 10, that is from 11.
        if (Score > 10)
        {
            CollectibleGenerator.StartCollectibles = true;
        }
        //Poacher Status
        if ((Level >= 1 && Score >= 50) || (Level >= 4 && Score >= 30))
        {
            // Reached from score 50 at any level, or from 30 at level 4 and above, and called
            // every frame while that holds.
            poacher.Appear();
        }
        if ((Level >= 3 && Score >= 30) || (Level <= 2 && Score >= 100))
        {
            // Trees carry the poacher from score 30 at level 3 and above, but only from 100 at
            // levels 1 and 2.
            treeGenerator.HasPoacher = true;
        }
        //Level 2 and up has variable tree distance and level 5 even greater distance during the last stage
        if (Level >= 2)
        {
            // The first matching score band, from the highest down, sets the spacing.
            if (Score >= 180 && Level >= 5) { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE * 2.0f; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE * 2.0f; }
            else if (Score >= 150 && Level >= 5) { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE * 1.50f; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE * 2.0f; }
            else if (Score >= 130) { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE * 1.50f; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE; }
            else if (Score >= 100) { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE; }
            else if (Score >= 70) { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE * 0.85f; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE; }
            else
                if (Score >= 50) { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE * 0.85f; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE * 0.85f; }
                else
                    if (Score >= 30) { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE * 0.75f; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE * 0.85f; }
                    else { treeGenerator.minDistance = GameConstants.MIN_TREE_DISTANCE * 0.75f; treeGenerator.maxDistance = GameConstants.MAX_TREE_DISTANCE * 0.75f; }
        }
        else
        {
            // Level 1 keeps a fixed spacing of 0.75 times NORMAL_TREE_DISTANCE, the same for
            // minimum and maximum.
            treeGenerator.minDistance = GameConstants.NORMAL_TREE_DISTANCE * 0.75f;
            treeGenerator.maxDistance = GameConstants.NORMAL_TREE_DISTANCE * 0.75f;
        }
        //Level 5 and up has variable spikes level
        if (Level >= 5)
        {
            //randomly spawn spikes on tree branch when above level 5
            if (Score >= 10) treeGenerator.SpawnSpikes = true;
            // Spikes start at score 10 and double spikes at 50.
            if (Score >= 50) treeGenerator.HasDoubleSpikes = true;
            // Frequency is 2 plus Score divided by 20 in integer division, so score 70 gives 5. It
            // is recomputed only while below 7, so it stops at the first value of 7 or more; score
            // 100 gives 7.
            if (treeGenerator.SpikeFrequency < 7) treeGenerator.SpikeFrequency = (2 + (int)(Score / 20));
        }

        // The poacher leaves whenever scrolling runs faster than NORMAL_H_SPEED.
        if (ScrollSpeed > GameConstants.NORMAL_H_SPEED)
        {
            poacher.Disappear();
        }
    }

    void OnGUI()
    {
    }
    /// <summary>
    /// Projects the exp this run would give, adds the exp held at the start, and ends the run
    /// through ESCAPE_SPECIAL when that reaches EXP_REQ below max level. The projection is the
    /// score, times SCORE_MULTIPLIER_1 from SCORE_STAR2 or SCORE_MULTIPLIER_2 from SCORE_STAR3. For
    /// example, with expPool 150, EXP_REQ 200 and no multiplier, score 50 triggers it.
    /// </summary>
    void CheckScore()
    {        
        if (myState == GameManager.State.NORMAL)
        {            
            float projectedExp = GameManager.Score;
            if (GameManager.Score >= GameConstants.SCORE_STAR3) projectedExp = GameManager.Score * GameConstants.SCORE_MULTIPLIER_2;
            else if (GameManager.Score >= GameConstants.SCORE_STAR2) projectedExp = GameManager.Score * GameConstants.SCORE_MULTIPLIER_1;
            projectedExp += expPool;            
            if ((Level < GameConstants.MAX_LEVEL) && projectedExp >= GameConstants.EXP_REQ)
            {
                myState = GameManager.State.ESCAPE_SPECIAL;
            }
        }
    }
    /// <summary>
    /// Per-frame body of ESCAPE_SPECIAL. It stops scrolling, angers the poacher and advances the
    /// player's escape sequence. Until the sequence is done, input still goes through WaitForInput
    /// and the player moves right at NORMAL_H_SPEED.
    /// </summary>
    void EscapeSpecial()
    {
        if (myState == GameManager.State.ESCAPE_SPECIAL)
        {
            // Half the view width in world units is the orthographic size times the aspect ratio.
            // A size of 5 on a 1920 by 1080 screen gives about 8.89.
            playerCharacter.CameraBoundsX = this.camera.orthographicSize * (float)Screen.width / (float)Screen.height;
            if (poacher != null) { poacher.myState = Poacher.State.MAD; }
            GameManager.ScrollSpeed = 0.0f;
            //show the end sequence

            playerCharacter.EscapeSpecial();
            if (playerCharacter.IsEscapeSequenceDone())
            {
                SetupGameOverState(GameManager.State.GAME_OVER);
            }
            else
            {
                WaitForInput();
                playerCharacter.transform.Translate((Vector3.right * Time.deltaTime * GameConstants.NORMAL_H_SPEED));
            }
        }
    }
    /// <summary>
    /// Static, so it can be called without an instance. It hands the shared save data to
    /// SocialPlatform, which is used both after a game and before quitting.
    /// </summary>
    public static void SaveGame()
    {
        SocialPlatform.GameSaveState(myGameSaveData);
    }

    /// <summary>
    /// Static, so scoring objects can raise the score without a reference to this component; the
    /// overload below adds several points in one step.
    /// </summary>
    public static void IncrementScore()
    {
        GameManager.Score++;
    }

    public static void IncrementScore(int addValue)
    {
        GameManager.Score = GameManager.Score + addValue;
    }
}
