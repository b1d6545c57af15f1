/*
 * Holds game-wide values as public static fields that other classes read by name: animation state
 * and trigger names, tag and object-name strings, PlayerPrefs keys, scoring and movement tuning
 * numbers, cloud save-slot numbers and sharing links. No field is const or readonly, so any code
 * can reassign one at runtime and every later reader sees the new value. GameInit shows several of
 * these in use during startup: the screen-tint animation names, the first-run, quest-version and
 * option keys, and the two save-slot numbers.
 */
using UnityEngine;

/// <summary>
/// Every member except Start and Update is static, so the values exist with their initial settings
/// whether or not an object carrying this component is in the scene.
/// </summary>
public class GameConstants : MonoBehaviour {
    /// <summary>
    /// Has no initializer, so it holds the float default of 0 until some code assigns it, unlike
    /// HP_STAR1 (1.0) and HP_STAR2 (0.5) further down.
    /// </summary>
    public static float HP_STAR3;
	void Start () {
	
	}
	
	void Update () {
	
	}

	//Animation constants for SpriteAnimation class:
	public static string ANIM_STRING_GO_PARTIAL	            = "GO PARTIAL";
	/// <summary>
	/// Many groups reuse the same text, such as IDLE, APPEAR or INVISIBLE, so their constants are
	/// equal strings and code comparing a name cannot tell which group it came from; each value
	/// only has to match, case and spaces included, a name set up in the animator it is used with.
	/// </summary>
	public static string ANIM_STRING_PARTIAL	            = "PARTIAL";
	public static string ANIM_STRING_FULL		            = "FULL";
	public static string ANIM_STRING_APPEAR		            = "APPEAR";
	public static string ANIM_STRING_INVISIBLE	            = "INVISIBLE";
	
	public static string ANIM_STRING_PLAYER_IDLE		    = "IDLE";
	public static string ANIM_STRING_PLAYER_BLOW		    = "BLOW";
	public static string ANIM_STRING_PLAYER_INVISIBLE	    = "INVISIBLE";
	public static string ANIM_STRING_PLAYER_ALERTED		    = "ALERTED";
	public static string ANIM_STRING_PLAYER_READY_JUMP	    = "READY JUMP";
	public static string ANIM_STRING_PLAYER_JUMP		    = "JUMP";
	public static string ANIM_STRING_PLAYER_HIGH_JUMP	    = "HIGH JUMP";
	public static string ANIM_STRING_PLAYER_FALL		    = "FALL";
	public static string ANIM_STRING_PLAYER_GLIDE		    = "GLIDE";
    public static string ANIM_STRING_PLAYER_READY_KICK	    = "READY KICK";
    public static string ANIM_STRING_PLAYER_KICK		    = "KICK";
    public static string ANIM_STRING_PLAYER_DIE_START	    = "DIE START";
    public static string ANIM_STRING_PLAYER_DIE			    = "DIE";
	public static string ANIM_STRING_PLAYER_EFFECT_SHIELD	= "SHIELD";
	/// <summary>
	/// Holds the same text as ANIM_STRING_PLAYER_INVISIBLE, so on the same animator both constants
	/// select the same state or trigger.
	/// </summary>
	public static string ANIM_STRING_PLAYER_EFFECT_INVISIBLE = "INVISIBLE";

	public static string ANIM_STRING_RUSTLE		            = "RUSTLE";
	public static string ANIM_STRING_IDLE		            = "IDLE";
	public static string ANIM_STRING_DISAPPEAR	            = "DISAPPEAR";

	public static string ANIM_STRING_PLAYER_PROPEL_UP	    = "PROPEL UP";

	public static string ANIM_STRING_BUTTON_IDLE	        = "IDLE";
	public static string ANIM_STRING_BUTTON_LOCKED	        = "LOCKED";
	public static string ANIM_STRING_BUTTON_PRESSED	        = "PRESSED";
	public static string ANIM_STRING_BUTTON_BOUNCE	        = "BOUNCE";
	public static string ANIM_STRING_BUTTON_GLOW	        = "GLOW";
	public static string ANIM_STRING_BUTTON_GLOW_END        = "GLOW END";

	public static string ANIM_STRING_UIOVERLAY_IDLE	        = "IDLE";
	public static string ANIM_STRING_UIOVERLAY_FADEOUT	    = "FADEOUT";
	public static string ANIM_STRING_UIOVERLAY_INVISIBLE	= "INVISIBLE";
	public static string ANIM_STRING_UIOVERLAY_WITH_HINT	= "WITH HINT";
	public static string ANIM_STRING_UIOVERLAY_SWIPE_RIGHT	= "SWIPE RIGHT";

	public static string ANIM_STRING_HIGHSCORETEXT_IDLE	    = "IDLE";
	public static string ANIM_STRING_HIGHSCORETEXT_HIGHLIGHT= "HIGHLIGHT";

	public static string ANIM_STRING_REWARDSTAR_EMPTY	    = "EMPTY";
	public static string ANIM_STRING_REWARDSTAR_ENTRY	    = "ENTRY";
	public static string ANIM_STRING_REWARDSTAR_FULL	    = "FULL";

	/// <summary>
	/// GameInit passes this name to IsTag on layer 0 of the screen-tint animator and also to
	/// SetTrigger, so that animator needs it both as a state tag and as a trigger parameter.
	/// </summary>
	public static string ANIM_STRING_SCREENTINT_INVISIBLE  	= "INVISIBLE";
	public static string ANIM_STRING_SCREENTINT_FLASH_ONCE 	= "FLASH ONCE";
	public static string ANIM_STRING_SCREENTINT_FADE_OUT_BLACK = "FADE OUT BLACK";
	/// <summary>
	/// GameInit fires this trigger when startup leaves WAIT, then stays in TRANSIT until the tint's
	/// current state is tagged COVER SCREEN BLACK; the fade animation has to reach a state with
	/// that tag, or startup never loads the next scene.
	/// </summary>
	public static string ANIM_STRING_SCREENTINT_FADE_IN_BLACK 	= "FADE IN BLACK";
	public static string ANIM_STRING_SCREENTINT_FADE_IN_WHITE  	= "FADE IN WHITE";
	public static string ANIM_STRING_SCREENTINT_FADE_OUT_WHITE = "FADE OUT WHITE";
	public static string ANIM_STRING_SCREENTINT_COVER_SCREEN_WHITE 	= "COVER SCREEN WHITE";
	/// <summary>
	/// Only checked as a state tag in GameInit's TRANSIT step, which clears the loading text and
	/// loads scene index 1 once it sees this tag.
	/// </summary>
	public static string ANIM_STRING_SCREENTINT_COVER_SCREEN_BLACK 	= "COVER SCREEN BLACK";

	public static string ANIM_STRING_POACHER_RUN		    = "RUN";
	public static string ANIM_STRING_POACHER_READY_CATCH	= "READY CATCH";
	public static string ANIM_STRING_POACHER_CATCH		    = "CATCH";
	public static string ANIM_STRING_POACHER_FAIL		    = "FAIL";
	public static string ANIM_STRING_POACHER_SUCCESS	    = "SUCCESS";
	public static string ANIM_STRING_POACHER_MAD		    = "MAD";
	public static string ANIM_STRING_POACHER_CATCH_END	    = "CATCH END";

	public static string ANIM_STRING_POACHER2_IDLE		    = "IDLE";
	public static string ANIM_STRING_POACHER2_CAPTURE	    = "CAPTURE";
	public static string ANIM_STRING_POACHER2_FAIL		    = "FAIL";
	public static string ANIM_STRING_POACHER2_SUCCESS	    = "SUCCESS";
	public static string ANIM_STRING_POACHER2_APPEAR	    = "APPEAR";
	public static string ANIM_STRING_POACHER2_INVISIBLE	    = "INVISIBLE";
	public static string ANIM_STRING_POACHER2_CAPTURE_END   = "CAPTURE END";

	public static string ANIM_STRING_COLLECTIBLE_IDLE 	    = "IDLE";
	public static string ANIM_STRING_COLLECTIBLE_DISSIPATE	= "DISSIPATE";
	public static string ANIM_STRING_COLLECTIBLE_INVISIBLE	= "INVISIBLE";

	public static string ANIM_STRING_POWER_UP_INVISIBLE	    = "INVISIBLE";
	public static string ANIM_STRING_POWER_UP_IDLE	        = "IDLE";
	public static string ANIM_STRING_POWER_UP_APPEAR		= "APPEAR";
	public static string ANIM_STRING_POWER_UP_DISAPPEAR		= "DISAPPEAR";

	public static string ANIM_STRING_SHIELD_IDLE	        = "SHIELD";
	public static string ANIM_STRING_SHIELD_DAMAGE	        = "DAMAGE";
	public static string ANIM_STRING_SHIELD_DISAPPEAR	    = "DISAPPEAR";
	public static string ANIM_STRING_SHIELD_FADE	        = "FADE";
	public static string ANIM_STRING_SHIELD_INVISIBLE	    = "INVISIBLE";

	public static string ANIM_STRING_POWDASH_INVISIBLE	    = "INVISIBLE";
	public static string ANIM_STRING_POWDASH_IDLE	        = "IDLE";

	public static string ANIM_STRING_UI_LEVELUP_IDLE	    = "IDLE";
	public static string ANIM_STRING_UI_LEVELUP_APPEAR	    = "APPEAR";
	public static string ANIM_STRING_UI_LEVELUP_DISAPPEAR	= "DISAPPEAR";
	public static string ANIM_STRING_UI_LEVELUP_INVISIBLE	= "INVISIBLE";

	public static string ANIM_STRING_WINDOW_NOTIFICATION_INVISIBLE	= "INVISIBLE";
	public static string ANIM_STRING_WINDOW_NOTIFICATION_APPEAR	    = "APPEAR";
	public static string ANIM_STRING_WINDOW_NOTIFICATION_IDLE		= "IDLE";
	public static string ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR	= "DISAPPEAR";

	public static string ANIM_STRING_VISUAL_CUE_INVISIBLE	        = "INVISIBLE";
	public static string ANIM_STRING_VISUAL_CUE_APPEAR	            = "APPEAR";
	public static string ANIM_STRING_VISUAL_CUE_IDLE	            = "IDLE";

	public static string ANIM_STRING_QUEST_NOTIFICATION_INVISIBLE	= "INVISIBLE";
	public static string ANIM_STRING_QUEST_NOTIFICATION_APPEAR	    = "APPEAR";
	public static string ANIM_STRING_QUEST_NOTIFICATION_IDLE		= "IDLE";
	public static string ANIM_STRING_QUEST_NOTIFICATION_DISAPPEAR	= "DISAPPEAR";
	public static string ANIM_STRING_QUEST_NOTIFICATION_BOUNCE	    = "BOUNCE";

	public static string ANIM_STRING_QUEST_DESC_DISAPPEAR           = "QUESTDESCDISAPPEAR";
	public static string ANIM_STRING_QUEST_DESC_APPEAR              = "QUESTDESCAPPEAR";

	//Tag constants:
	public static string TAG_KILLS_PLAYER = "KillsPlayer";
	public static string TAG_CAPTURES_PLAYER = "CapturesPlayer";
	public static string TAG_HOLDS_PLAYER = "HoldsPlayer";

	public static string TAG_JUMP_PLATFORM = "JumpPlatform";
	public static string TAG_JUMP_PLATFORM_SPECIAL = "JumpPlatformSpecial";

	public static string TAG_GAME_BOUNDS = "GameBounds";

	public static string TAG_TREE_BUSH = "TreeBush";
	public static string TAG_TREE_LEAVES = "TreeLeaves";
	
	public static string TAG_PLAYER = "Player";
	
	public static string TAG_COLLECTIBLE = "CollectibleCurrency";

	public static string TAG_OBSTACLE_AREA = "ObstacleArea";

	public static string TAG_BOSS = "Boss";
	public static string TAG_BOSS_MELEE = "BossMelee";
	public static string TAG_PLAYER_BULLET = "PlayerBullet";

	//Name constants:
	public static string NAME_TREE_SPECIAL = "Tree-Special";
	public static string NAME_BLACK_FEATHERBLADE = "BossBirdProjectile1";
	public static string NAME_WHITE_FEATHERBLADE = "BossBirdProjectile2";
	public static string NAME_WHIRLPOOL = "ProjectileWhirlpool";
	public static string GAMEDATA_SAVE = "GAMESAVE";
	/// <summary>
	/// Used as a PlayerPrefs key: InitializeGameSaveData deletes it on a release first run, so no
	/// quest data stored under this key survives into the new save.
	/// </summary>
	public static string QUESTDATA_SAVE = "QUESTSAVE";
	/// <summary>
	/// InitializeGameSaveData only checks whether this PlayerPrefs key exists: if it does and
	/// RELEASE_FIRST_RUN does not, all PlayerPrefs and save slot 0 are cleared, and the old-player
	/// bonus and beta-reward flags are set.
	/// </summary>
	public static string FIRST_RUN = "FIRSTRUN";
	/// <summary>
	/// InitializeGameSaveData tests only that this key exists, not its value; it writes 1 on the
	/// first run and 0 on later runs, and both count as present, so the first-run branch runs again
	/// only after the key is removed.
	/// </summary>
	public static string RELEASE_FIRST_RUN = "RELEASEFIRSTRUN";
	public static string DATETIME_LASTLAUNCHED = "DATETIMELASTLAUNCHED";
	public static string BETA_PLAYER = "BETA_PLAYER";

	//Facebook feed info
	public static string FB_SHARE = "FBSHARE";
	public static string QUEST_RATING = "QUESTRATING";
	/// <summary>
	/// Holds a version string compared by CheckQuestRevision with GameSaveData.CompareVersions,
	/// which orders by number part by part.
	/// </summary>
	public static string QUEST_VER = "QUESTVER";

	//Audio/Visual PlayerPref consts:
	public static string OPTIONS_AUDIO = "OPTIONSAUDIO";
	/// <summary>
	/// Both option keys are stored as ints; on a first run InitializeGameSaveData writes 1 to each
	/// before calling OptionsManager.Initialize, while later runs call it with whatever values are
	/// already stored.
	/// </summary>
	public static string OPTIONS_VISUAL = "OPTIONSVISUAL";

	//PlayerPrefs Integers
	public static string INT_MAPINDEX = "MAPINDEX";
	
	//Quest progress constants:

	public static string QUEST_BEAT_RAZORWINGS = "BEATRAZORWINGS";

	//Score for stars at the end of a level:
	public static long SCORE_STAR1 = 1; //Very low, so that a player can earn 1 star within the first few tries.
	/// <summary>
	/// The three star score thresholds rise from 1 to 50 to 150.
	/// </summary>
	public static long SCORE_STAR2 = 50;
	public static long SCORE_STAR3 = 150;

	public static float HP_STAR1 = 1.0f;
	public static float HP_STAR2 = 0.5f;

	public static int PLAYER_MAX_LIFE = 5;

	public static float NORMAL_H_SPEED = 4.5f;
	public static float NORMAL_V_SPEED = 7.0f;
	public static float MAX_H_SPEED	= 10.0f;

	public static float	MIN_TREE_DISTANCE = 3.85f;
	public static float MAX_TREE_DISTANCE = 7.83f;

	public static float	NORMAL_TREE_DISTANCE = 3.8f;

	public static int OFFERWALL_TIMER_THRESHOLD = 300;

	public static float EXP_MULTIPLIER = 1.00f;
	public static long EXP_REQ = 400;
	public static int MAX_LEVEL = 15;
	public static float SCORE_MULTIPLIER_1 = 1.5f;
	public static float SCORE_MULTIPLIER_2 = 2f;

	public static float MIN_TIME_BEFORE_COLLECTIBLE = 3f;
	public static float MAX_TIME_BEFORE_COLLECTIBLE = 6f;
	
	public static float deltaScroll = 0.0032f;
	public static float COLLECTIBLE_DISTANCE_FROM_TOP = 2.3f;
	public static float COLLECTIBLE_DISTANCE_FROM_BOTTOM = 1.5f;

    /// <summary>
    /// GameInit passes these numbers to SocialPlatform.LoadState: slot 1 right after a successful
    /// online sign-in, and slot 2 in its DATALOADING step, which also uses slot 2's outcome for the
    /// quest version check.
    /// </summary>
    public static int GameDataIndex = 1;
    public static int QuestDataIndex = 2;

    public static string STR_FACEBOOKFEED_IOSLINK = string.Empty;
    public static string STR_FACEBOOKFEED_PLAYLINK = "https://play.google.com/store/apps/details?id=com.example.app";
    public static string STR_FACEBOOKFEED_PICTURE = "https://cdn.studio.example/share/fb_icon_star_";

    public static string STR_HOBBIGAMES_FACEBOOKPAGE = "https://www.studio.example/facebook";

    public static string EAGLE_OBSTACLE = "ObsEagle";

    public static string TEST_LEADERBOARDID = "YOUR_LEADERBOARD_ID";
}
