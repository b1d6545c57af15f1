/*
 * Runs the map-selection screen as a state machine on top of a screen-tint animator. Scene loads
 * and page changes wait for the tint to cover the screen black, then the tint fades back out.
 * Start loads save data and works out the furthest unlocked map. The first Update hides every page
 * and fills in the HUD and the current page through GetData and Refresh. In IDLE, the open windows
 * and the buttons are checked in a fixed priority, and each choice sets either nextMap or pageMove
 * before FADEOUT. While a modal window is open, the screen's buttons are disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSelection : MonoBehaviour {
    private enum State {
        FADEIN,
        IDLE,
        FADEOUT,
        CHANGEPAGE,
        LOADMAP,
        SHOWDAILYCHALLENGE
    }

    public Button buttonHome;
    public Button buttonNext;
    public Button buttonPrev;
    public Button buttonDailyChallenge;

    public Animator screenTint;
    public GameObject windowMapLockedPrefab;
    public GameObject windowBetaRewardsPrefab;
    public GameObject windowDailyChallengePrefab;

    public List<UIMapPage> mapPages;
    public TextMesh textCoin;
    public TextMesh textGem;
    public UILevel uiLevel;
    public int pageIndex;

    /// <summary>
    /// Static so the "comics" scene can read which comic was chosen: 2 × page for the level comic
    /// and 2 × page + 1 for the boss comic.
    /// </summary>
    public static int comicIndex;
    public static bool giveBetaRewards;
    /// <summary>
    /// Page step of +1 or -1, chosen in IDLE and applied in ChangePage.
    /// </summary>
    private int pageMove;
    private bool runOnce;

    // Generic Windows
    private WindowMapLocked wmp;
    private WindowBetaRewards wbr;
    private WindowDailyChallenge wdc;

    /// <summary>
    /// A non-empty value means the fade-out ends in a scene load; an empty value means it ends in a
    /// page change.
    /// </summary>
    private string nextMap;
    private State myState;

    void Start() {
        if (!GameInit.isDone) {
            GameInit.InitializeGameSaveData();
        }
        GameManager.Level = GameManager.myGameSaveData.GetGameLevel();
        // Each page holds two maps: the level is map 2i+1 and the boss is map 2i+2. Every unlocked
        // button overwrites mapIndex, so a later page wins. For example, if page 0's boss and page
        // 1's level are both unlocked, mapIndex ends at 3. If no button is unlocked, mapIndex
        // keeps its previous value.
        for (int i = 0; i < mapPages.Count; ++i) {
            if (mapPages[i].buttonLevel.reqLevel <= GameManager.Level) {
                GameManager.mapIndex = (i * 2) + 1;
            }
            if (mapPages[i].buttonBoss.reqLevel <= GameManager.Level) {
                GameManager.mapIndex = (i * 2) + 2;
            }
        }
        // Always starts on the first page, whatever value the inspector holds.
        pageIndex = 0;
        myState = State.FADEIN;
        // Fading out of black begins FADEIN, which switches to IDLE once the tint reports its
        // invisible tag.
        screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_BLACK);
        nextMap = string.Empty;
        comicIndex = 0;
    }

    /// <summary>
    /// Used when a modal window opens or closes. The daily-challenge button is switched by enabling
    /// or disabling its component; every other button, on every page, by its collider.
    /// </summary>
    private void ToggleMapSelectButtons(bool toggle) {
        buttonDailyChallenge.enabled = toggle;
        buttonHome.collider2D.enabled = toggle;
        buttonPrev.collider2D.enabled = toggle;
        buttonNext.collider2D.enabled = toggle;

        foreach (UIMapPage m in mapPages) {
            m.buttonBoss.collider2D.enabled = toggle;
            m.buttonComicBoss.collider2D.enabled = toggle;
            m.buttonComicLevel.collider2D.enabled = toggle;
            m.buttonLevel.collider2D.enabled = toggle;
        }
    }

    private void ShowBetaRewards() {
        GameObject windowBetaRewards = Instantiate(windowBetaRewardsPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        wbr = windowBetaRewards.GetComponent<WindowBetaRewards>();
        ToggleMapSelectButtons(false);
    }

    /// <summary>
    /// Copies the button's required level and map index into the prompt. An UNLOCK reply later sets
    /// the game level to that reqLevel.
    /// </summary>
    private void ShowMapLockedPrompt(ButtonMapSelect b) {
        GameObject windowMapLocked = Instantiate(windowMapLockedPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        wmp = windowMapLocked.GetComponent<WindowMapLocked>();
        wmp.reqLevel = b.reqLevel;
        wmp.mapIndex = b.mapIndex;
        ToggleMapSelectButtons(false);
    }

    /// <summary>
    /// Records the award flag in the save data and saves at once, so the bonus is written straight
    /// away.
    /// </summary>
    public void AwardBonusToBetaPlayer() {
        // 3000 coins and 30 gems to players for participating in the beta test
        GameManager.AddCoinPurse(3000, true);
        GameManager.AddGemPurse(30, true);
        GameManager.myGameSaveData.SetIsAwardBonus(1);
        GameManager.SaveGame();
    }

	void Update() {
        // Read once per frame; every state transition below tests tags on layer 0 of the tint
        // animator.
        AnimatorStateInfo animatorInfo = screenTint.GetCurrentAnimatorStateInfo(0);

        // Runs on the first frame only. It deactivates all pages, then GetData, through Refresh,
        // re-activates just the current page. The daily-challenge button bounces while a challenge
        // is available.
        if (!runOnce) {
            foreach (UIMapPage u in mapPages) {
                u.gameObject.SetActive(false);
            }
            GetData();
            runOnce = true;

            // Daily Challenge Statuses
            if (DailyChallenge.IsAvailable) {
                buttonDailyChallenge.defaultState = Button.State.BOUNCE;
                buttonDailyChallenge.myState = Button.State.BOUNCE;
            } else {
                buttonDailyChallenge.defaultState = Button.State.IDLE;
                buttonDailyChallenge.myState = Button.State.IDLE;
            }
        }

        // Pagination Buttons Status
        if (pageIndex == 0) {
            buttonPrev.SetActive(false);
        } else {
            buttonPrev.SetActive(true);
        }

        if (pageIndex == mapPages.Count - 1) {
            buttonNext.SetActive(false);
        } else {
            buttonNext.SetActive(true);
        }

        switch (myState) {
            case State.FADEIN:
                if (animatorInfo.IsTag(GameConstants.ANIM_STRING_SCREENTINT_INVISIBLE)) {
                    myState = State.IDLE;
                }
                break;
            case State.FADEOUT:
                // Waits until the tint fully covers the screen before loading a scene or swapping
                // the page, so neither change is visible.
                if (animatorInfo.IsTag(GameConstants.ANIM_STRING_SCREENTINT_COVER_SCREEN_BLACK)) {
                    if (nextMap != string.Empty) {
                        myState = State.LOADMAP;
                    } else {
                        myState = State.CHANGEPAGE;
                    }
                }
                break;
            case State.IDLE:
                // An open beta-rewards window takes priority over everything else. Closing it
                // awards the bonus, re-enables the buttons, clears the static flag so the window
                // is not shown again, and re-runs GetData so the new coin and gem totals appear.
                if (wbr) {
                    if (wbr.GetMessage(WindowBetaRewards.Message.CLOSE)) {
                        AwardBonusToBetaPlayer();
                        Destroy(wbr.gameObject);
                        ToggleMapSelectButtons(true);
                        giveBetaRewards = false;
                        GetData();
                    }
                } else {
                    if (giveBetaRewards) {
                        ShowBetaRewards();
                    } else {
                        // Daily Challenge Force Show
                        if (DailyChallenge.ForceShowWindow) {
                            myState = State.SHOWDAILYCHALLENGE;
                            DailyChallenge.ForceShowWindow = false;
                        } else if (buttonDailyChallenge.GetStatus()) {
                            myState = State.SHOWDAILYCHALLENGE;
                        } else if (wmp) {
                            if (wmp.GetMessage(WindowMapLocked.Message.CLOSE)) {
                                Destroy(wmp.gameObject);
                                ToggleMapSelectButtons(true);
                            } else if (wmp.GetMessage(WindowMapLocked.Message.UNLOCK)) {
                                SoundManager.PlaySfx(SoundManager.SfxIndex.COLLECTIBLE1);
                                ToggleMapSelectButtons(true);
                                GameManager.myGameSaveData.SetGameLevel(wmp.reqLevel);
                                GameManager.SaveGame();
                                Application.LoadLevel(Application.loadedLevel);
                            }
                            if (Input.GetKeyDown(KeyCode.Escape)) {
                                Destroy(wmp.gameObject);
                                ToggleMapSelectButtons(true);
                            }
                        } else {
                            // Map Selection Buttons
                            if (mapPages[pageIndex].buttonBoss.GetStatus()) {
                                if (mapPages[pageIndex].buttonBoss.IsLocked()) {
                                    ShowMapLockedPrompt(mapPages[pageIndex].buttonBoss);
                                } else {
                                    screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                    UIControlsOverlay.StartPage = UIControlsOverlay.PageID.JUMP;
                                    nextMap = mapPages[pageIndex].buttonBoss.mapToLoad;
                                    myState = State.FADEOUT;
                                }
                            } else if (mapPages[pageIndex].buttonComicLevel.GetStatus()) {
                                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                nextMap = "comics";
                                // Level comic for this page; for example, page 2 gives comicIndex
                                // 4 and its boss comic gives 5.
                                comicIndex = (pageIndex * 2);
                                myState = State.FADEOUT;
                            } else if (mapPages[pageIndex].buttonComicBoss.GetStatus()) {
                                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                nextMap = "comics";
                                comicIndex = (pageIndex * 2) + 1;
                                myState = State.FADEOUT;
                            } else if (mapPages[pageIndex].buttonLevel.GetStatus()) {
                                if (mapPages[pageIndex].buttonLevel.IsLocked()) {
                                    ShowMapLockedPrompt(mapPages[pageIndex].buttonLevel);
                                } else {
                                    screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                    UIControlsOverlay.StartPage = UIControlsOverlay.PageID.JUMP;
                                    nextMap = mapPages[pageIndex].buttonLevel.mapToLoad;
                                    // The assistant preference from the save is applied only when
                                    // entering a level map, not a boss map.
                                    GameAssistant.AssistantWanted = GameManager.myGameSaveData.IsForcedAssistant();
                                    myState = State.FADEOUT;
                                }
                            }
                            // Pagination Buttons
                            else if (buttonHome.GetStatus()) {
                                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                nextMap = "mainmenu";
                                myState = State.FADEOUT;
                            } else if (buttonNext.GetStatus()) {
                                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                pageMove = 1;
                                myState = State.FADEOUT;
                            } else if (buttonPrev.GetStatus()) {
                                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                pageMove = -1;
                                myState = State.FADEOUT;
                            }

                            // Go back
                            if (Input.GetKeyDown(KeyCode.Escape)) {
                                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
                                nextMap = "mainmenu";
                                myState = State.FADEOUT;
                            }
                        }
                    }
                }
                break;
            case State.CHANGEPAGE:
                // Runs in a single frame while the screen is black, then fades back out and
                // returns to FADEIN.
                ChangePage();
                myState = State.FADEIN;
                screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_BLACK);
                break;
            case State.LOADMAP:
                Application.LoadLevel(nextMap);
                break;
            case State.SHOWDAILYCHALLENGE:
                // The first frame in this state creates the window and disables the buttons; later
                // frames wait for CLOSE. After Hide, the reference is kept, so if the window
                // object still exists, a later visit reuses it instead of creating a new one.
                if (!wdc) {
                    GameObject windowDailyChallenge = Instantiate(windowDailyChallengePrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    wdc = windowDailyChallenge.GetComponent<WindowDailyChallenge>();
                    ToggleMapSelectButtons(false);
                } else {
                    if (wdc.GetMessage(WindowDailyChallenge.Message.CLOSE)) {
                        wdc.Hide();
                        ToggleMapSelectButtons(true);
                        myState = State.IDLE;
                    }
                }
                break;
        }
	}

    void OnGUI() {
    }

    /// <summary>
    /// Resets the two PlayerPrefs flags to 0 on every page turn. It then hides the old page, steps
    /// pageIndex by pageMove and redraws the new page.
    /// </summary>
    private void ChangePage() {
        PlayerPrefs.SetInt(GameConstants.QUEST_RATING, 0);
        PlayerPrefs.SetInt(GameConstants.FB_SHARE, 0);
        mapPages[pageIndex].gameObject.SetActive(false);
        pageIndex += pageMove;
        Refresh();
    }

    /// <summary>
    /// A button is unlocked when GameManager.mapIndex is at least the button's own mapIndex. For
    /// example, with mapIndex 3 on page 1 (level map 3, boss map 4), the level is unlocked and the
    /// boss is locked. A locked map's stats panel is hidden by scaling it to zero, and its comic
    /// button is deactivated.
    /// </summary>
    private void Refresh() {
        mapPages[pageIndex].gameObject.SetActive(true);
        if (GameManager.mapIndex >= mapPages[pageIndex].buttonBoss.mapIndex) {
            mapPages[pageIndex].buttonBoss.Unlock();
            mapPages[pageIndex].buttonComicBoss.SetActive(true);
            mapPages[pageIndex].bossStats.transform.localScale = Vector3.one;
        } else {
            mapPages[pageIndex].buttonBoss.Lock();
            mapPages[pageIndex].buttonComicBoss.SetActive(false);
            mapPages[pageIndex].bossStats.transform.localScale = Vector3.zero;
        }
        if (GameManager.mapIndex >= mapPages[pageIndex].buttonLevel.mapIndex) {
            mapPages[pageIndex].buttonLevel.Unlock();
            mapPages[pageIndex].buttonComicLevel.SetActive(true);
            mapPages[pageIndex].levelStats.transform.localScale = Vector3.one;
        } else {
            mapPages[pageIndex].buttonLevel.Lock();
            mapPages[pageIndex].buttonComicLevel.SetActive(false);
            mapPages[pageIndex].levelStats.transform.localScale = Vector3.zero;
        }

        // Level A
        int total = GameManager.myGameSaveData.GetTotalQuestCount(mapPages[pageIndex].buttonLevel.mapIndex - 1);
        int completed = GameManager.myGameSaveData.GetCompletedQuestCount(mapPages[pageIndex].buttonLevel.mapIndex - 1);
        long highscore = GameManager.myGameSaveData.GetHighscore(mapPages[pageIndex].buttonLevel.mapIndex - 1);

        // A total of zero means the map has no quest data yet; the screen shows "??" placeholders
        // and makes the comic button bounce.
        if (total == 0) {
            mapPages[pageIndex].levelHighscore.text = "??";
            mapPages[pageIndex].levelQuest.text = "??/??";
            mapPages[pageIndex].buttonComicLevel.defaultState = Button.State.BOUNCE;
            mapPages[pageIndex].buttonComicLevel.myState = Button.State.BOUNCE;
        } else {
            mapPages[pageIndex].levelHighscore.text = string.Empty + highscore;
            mapPages[pageIndex].levelQuest.text = string.Empty + completed + "/" + total;
            mapPages[pageIndex].buttonComicLevel.defaultState = Button.State.IDLE;
            mapPages[pageIndex].buttonComicLevel.myState = Button.State.IDLE;
        }

        // Boss B
        total = GameManager.myGameSaveData.GetTotalQuestCount(mapPages[pageIndex].buttonBoss.mapIndex - 1);
        completed = GameManager.myGameSaveData.GetCompletedQuestCount(mapPages[pageIndex].buttonBoss.mapIndex - 1);
        highscore = GameManager.myGameSaveData.GetHighscore(mapPages[pageIndex].buttonBoss.mapIndex - 1);

        if (total == 0) {
            mapPages[pageIndex].bossHighscore.text = "??";
            mapPages[pageIndex].bossQuest.text = "??/??";
            mapPages[pageIndex].buttonComicBoss.defaultState = Button.State.BOUNCE;
            mapPages[pageIndex].buttonComicBoss.myState = Button.State.BOUNCE;
        } else {
            mapPages[pageIndex].bossHighscore.text = string.Empty + highscore;
            mapPages[pageIndex].bossQuest.text = string.Empty + completed + "/" + total;
            mapPages[pageIndex].buttonComicBoss.defaultState = Button.State.IDLE;
            mapPages[pageIndex].buttonComicBoss.myState = Button.State.IDLE;
        }
    }

    /// <summary>
    /// Fills in the coin, gem, level and experience displays. It then calls Refresh, so the current
    /// page updates along with them.
    /// </summary>
    private void GetData() {
        textCoin.text = string.Empty + GameManager.myGameSaveData.GetCoinPurse();
        textGem.text = string.Empty + GameManager.myGameSaveData.GetGemPurse();
        uiLevel.levelText.text = string.Empty + GameManager.myGameSaveData.GetGameLevel();
        uiLevel.expText.text = string.Empty + GameManager.myGameSaveData.GetGameExp();
        // Bar width is experience divided by EXP_REQ; for example, 250 of 1000 gives an x scale of
        // 0.25. The float casts prevent integer division, which would give 0 for any value below
        // EXP_REQ.
        uiLevel.expBar.localScale = new Vector3((float)GameManager.myGameSaveData.GetGameExp() / (float)GameConstants.EXP_REQ, uiLevel.expBar.localScale.y, 1.0f);
        Refresh();
    }
}
