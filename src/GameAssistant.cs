/*
 * Runs an in-game tutorial that opens hint windows at set points and waits for the player to
 * dismiss each one before moving on. Each frame, Update checks the player's death state, then a
 * title-screen offer to switch the assistant on, then a fall warning from level 3 up, and finally
 * the script for the current GameManager.Level. A death being handled skips everything after it,
 * and a pending fall warning skips the level script. Each of these works off myState: in IDLE it
 * opens a WindowGameAssistant through ShowAssistant, and in WAIT_FOR_WINDOW it polls for the close
 * and then advances. The fields wga, myState, messageLevel, showMessage and sR are shared, so one
 * check opening or hiding a window changes what the others see on the next frame.
 */
using UnityEngine;

/// <summary>
/// Needs windowPrefab, gameManager, playerCharacter and buttonQNotification assigned, and the five
/// named buttons present in the scene, since all of them are dereferenced without null checks.
/// </summary>
public class GameAssistant : MonoBehaviour
{
	/// <summary>
	/// Instantiated once for each hint. It must carry a WindowGameAssistant component, because
	/// ShowAssistant reads that component straight after Instantiate.
	/// </summary>
	public GameObject windowPrefab;
	public GameManager gameManager;
	public PlayerCharacter playerCharacter;
	public ButtonQuestNotification buttonQNotification;
	/// <summary>
	/// Reference height for falls. Start sets it to this object's own transform, so the fall line
	/// is wherever this GameObject sits in the scene.
	/// </summary>
	Transform fallThreshold;
	/// <summary>
	/// The one open hint window, or null. HideAssistant clears it, and Unity's object truth test
	/// also treats a destroyed window as absent.
	/// </summary>
	WindowGameAssistant wga;

	/// <summary>
	/// IDLE means no hint is being awaited and the next one may be opened. WAIT_FOR_WINDOW means a
	/// window is up and its close is polled every frame.
	/// </summary>
	public enum State
	{
		IDLE,
		WAIT_FOR_WINDOW,
	}

	/// <summary>
	/// A single state shared by the death, reminder, fall and level scripts. Whichever of them
	/// takes over or finishes sets it back to IDLE.
	/// </summary>
	State myState;
	/// <summary>
	/// Cleared when the player dismisses the title reminder with NEXT. After that the reminder is
	/// not offered again until Start runs once more.
	/// </summary>
	bool AssistantAsk;

	/// <summary>
	/// Static, so the choice is shared by every instance and outlives this component. Once it is
	/// true, Update stops calling AssistReminder and runs the level scripts instead.
	/// </summary>
	public static bool AssistantWanted {
		get;
		set;
	}

	Button buttonShield;
	Button buttonPowerDash;
	Button buttonSpitoon;
	Button buttonPause;
	Button buttonUpgrade;
	/// <summary>
	/// Step counter of the current level's script, where 0 means no step has fired yet. It is set
	/// to 0 only in Start, and every AssistLevel method reads this same counter.
	/// </summary>
	int messageLevel;
	/// <summary>
	/// Set when messageLevel has moved to a step whose window should open on the next IDLE frame.
	/// It is cleared when a window closes, and steps that chain on a close set it again.
	/// </summary>
	bool showMessage;
	/// <summary>
	/// Renderer of the platform tinted red in levels 1 and 2. It is kept so that a later close can
	/// tint that same platform back to white.
	/// </summary>
	SpriteRenderer sR;
	/// <summary>
	/// Counts game overs whose revive hint has been closed; only the first two game overs get the
	/// hint.
	/// </summary>
	int playerDeathCount;
	/// <summary>
	/// Counts fall warnings that have been closed; no warning opens once two have been counted.
	/// </summary>
	int fallCount;
	/// <summary>
	/// Edge guard for falls. It is true while the player is above the threshold, so one drop below
	/// the line raises one warning rather than one per frame.
	/// </summary>
	bool checkPlayerElevation;
	bool showFallWarning;
	bool fallKeepsLock;
	Transform playerTransform;
	/// <summary>
	/// Set to 1 on any NORMAL frame where the player is in JUMP_START, and reset to 0 when a
	/// jump-triggered step fires.
	/// </summary>
	int jumpCount;
	float jumpTimer;
	/// <summary>
	/// Seconds that must pass after the last JUMP_START frame before a jump-triggered step may
	/// fire. Level 3 also uses it as the delay after its glide step.
	/// </summary>
	float jumpWait = .25f;
	/// <summary>
	/// Set to 1 only when level 3's message 2 closes, with airLiftTimer stamped at that moment.
	/// Message 3 opens airLiftWait seconds later.
	/// </summary>
	int airLift;
	float airLiftTimer;
	float airLiftWait = 1f;
	/// <summary>
	/// Follows the same pattern as airLift, for level 3's message 3, timed from glideTimer.
	/// </summary>
	int glide;
	float glideTimer;

	// Use this for initialization
	void Start ()
	{
		myState = State.IDLE;
		AssistantAsk = true;
		messageLevel = 0;
		playerTransform = playerCharacter.transform;
		fallThreshold = transform;
		checkPlayerElevation = true;

		// Get buttons
		GameObject findButton = GameObject.Find ("Button-Shield");
		// Each button is looked up by its exact scene object name. GameObject.Find returns only
		// active objects, so these must be active when Start runs.
		buttonShield = findButton.GetComponent<Button> ();
		findButton = GameObject.Find ("Button-Dash");
		buttonPowerDash = findButton.GetComponent<Button> ();
		findButton = GameObject.Find ("Button-Spitoon");
		buttonSpitoon = findButton.GetComponent<Button> ();
		findButton = GameObject.Find ("Button-Pause");
		buttonPause = findButton.GetComponent<Button> ();
		findButton = GameObject.Find ("Button-Upgrade");
		buttonUpgrade = findButton.GetComponent<Button> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Death or game over takes priority. While AssistPlayerDied reports it is handling one, no
		// reminder, fall warning or lesson runs that frame.
		if (!AssistPlayerDied ()) {

			// The title reminder runs until the player accepts or declines it once. Its return
			// value becomes AssistantWanted, which is true only on the frame the player accepts.
			if (!AssistantWanted && AssistantAsk) {
				AssistantWanted = AssistReminder ();
			}
			

			// Assistant
			if (AssistantWanted) {

				// A pending fall warning holds the level script. The level's messageLevel and
				// showMessage stay as they were, so the script continues after the warning closes.
				if (!AssistFall ()) {
					// Any level not listed here, including 9 and anything above 10, gets no lesson
					// script.
					switch (GameManager.Level) {
					case 1:
						AssistLevel1 ();
						break;
					case 2:
						AssistLevel2 ();
						break;
					case 3:
						AssistLevel3 ();
						break;
					case 4:
						AssistLevel4 ();
						break;
					case 5:
						AssistLevel5 ();
						break;
					case 6:
						AssistLevel6 ();
						break;
					case 7:
						AssistLevel7 ();
						break;
					case 8:
						AssistLevel8 ();
						break;
					case 10:
						AssistLevel10 ();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets the current window's state to DISAPPEAR and drops the reference at once, so wga is null
	/// straight afterwards. With no window, the call does nothing.
	/// </summary>
	void HideAssistant ()
	{
		if (wga) {
			wga.myState = WindowGameAssistant.State.DISAPPEAR;
			wga = null;
		}
	}

	/// <summary>
	/// Spawns a window for one hint and configures its text, required gesture, time effect,
	/// position and an optional button the player must press. restoreTimeAtClose is passed to both
	/// SetTimeDistortion and SetListenToPlayer. A window already held in wga is replaced in the
	/// field but is not told to disappear. The main menu is hidden on request, and
	/// buttonQNotification.Listen is always turned off; the caller's close branch turns these back
	/// on.
	/// </summary>
	void ShowAssistant (StringTable.STRING_ID textId, WindowGameAssistant.RequiredInput requiredInput, WindowGameAssistant.TimeDistortion timeDistortion, bool restoreTimeAtClose = true, bool hideMainMenu = true, WindowGameAssistant.Position pos = 0, Button buttonRequired = null)
	{
		// Spawned at the world origin with no rotation; SetPosition then applies the requested
		// placement.
		GameObject window = Instantiate (windowPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		wga = window.GetComponent<WindowGameAssistant> ();
		wga.SetText (textId);
		wga.SetRequiredInput (requiredInput);
		wga.SetTimeDistortion (timeDistortion, restoreTimeAtClose);
		wga.SetPosition (pos);
		wga.SetListenToPlayer (restoreTimeAtClose);
		// Only a live Button becomes the required button; null leaves the window without one.
		if (buttonRequired) {
			wga.SetRequiredButton (buttonRequired);
		}
		

		if (hideMainMenu) {
			gameManager.mainMenu.gameObject.SetActive (false);
		}
		buttonQNotification.Listen = false;
	}

	/// <summary>
	/// Returns true when there is no window at all, or when the window has posted its NEXT message.
	/// It returns false only while a window exists and has not posted NEXT. Because a missing
	/// window counts as closed, a WAIT_FOR_WINDOW state whose window was hidden elsewhere moves on
	/// at its next check.
	/// </summary>
	bool CheckAssistantClosed ()
	{
		bool closed = true;
		if (wga) {
			if (wga.GetMessage (WindowGameAssistant.Message.NEXT)) {
				closed = true;
			} else {
				closed = false;
			}
		}
		return closed;
	}

	/// <summary>
	/// From level 3 on, in NORMAL state only, shows a swipe-up hint when the player drops below
	/// fallThreshold, at most twice in all. It returns true on every frame from the drop until the
	/// hint closes. A drop hides any open lesson window and forces myState to IDLE; the lesson's
	/// showMessage stays set, so the interrupted message reopens afterwards. Example: first drop,
	/// close, fallCount becomes 1; the player climbs back, which re-arms the check; second drop,
	/// close, fallCount becomes 2; a third drop shows nothing.
	/// </summary>
	bool AssistFall ()
	{
		bool warningPending = false;
		if (GameManager.Level < 3) {
			return warningPending;
		}
		if (GameManager.myState == GameManager.State.NORMAL) {
			// Only the y coordinate is compared; a lower y than the threshold object counts as a
			// fall.
			if (playerTransform.position.y < fallThreshold.position.y) {
				if (fallCount < 2) {
					if (checkPlayerElevation) {
						HideAssistant ();
						myState = State.IDLE;
						showFallWarning = true;
						checkPlayerElevation = false;
					}
				}
			} else {
				// Coming back above the line re-arms detection for the next drop.
				checkPlayerElevation = true;
			}
			// showFallWarning stays true from the drop until the window closes, so the switch
			// below runs on each frame in between.
			if (showFallWarning) {
				warningPending = true;
				switch (myState) {
				case State.IDLE:
					if (GameManager.myState == GameManager.State.NORMAL) {
						HideAssistant ();
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_AIRLIFT, WindowGameAssistant.RequiredInput.SWIPE_UP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						// The power buttons stay locked while the swipe-up warning is up, so the
						// only way out is the requested gesture; a lesson's lock outlasts it.
						fallKeepsLock = buttonShield.Locked || buttonPowerDash.Locked || buttonSpitoon.Locked;
						buttonShield.Lock (false, false);
						buttonPowerDash.Lock (false, false);
						buttonSpitoon.Lock (false, false);
						myState = State.WAIT_FOR_WINDOW;
					}
					break;
				case State.WAIT_FOR_WINDOW:
					if (CheckAssistantClosed ()) {
						gameManager.mainMenu.gameObject.SetActive (true);
						if (!fallKeepsLock) {
							buttonShield.Unlock ();
							buttonPowerDash.Unlock ();
							buttonSpitoon.Unlock ();
						}
						buttonQNotification.Listen = true;
						HideAssistant ();
						myState = State.IDLE;
						// The count rises only here, when the warning closes. A warning hidden
						// before it closes keeps showFallWarning set, reopens later, and does not
						// count toward the limit of two.
						fallCount++;
						showFallWarning = false;
					}
					break;
				}
			}
		}
		return warningPending;
	}

	/// <summary>
	/// Offers the assistant on the title screen when no start page is open, and turns
	/// GameManager.listenToInput off while doing so. It returns true only on the frame the window
	/// posts AVATAR. A NEXT post counts as declining and clears AssistantAsk. Either choice
	/// restores the main menu, the quest notification and listenToInput. Outside that screen it
	/// does nothing and returns false, and any open reminder window is left as it is.
	/// </summary>
	bool AssistReminder ()
	{
		bool assistantAccepted = false;
		if (GameManager.myState == GameManager.State.TITLE && UIControlsOverlay.StartPage == UIControlsOverlay.PageID.NONE) {
			GameManager.listenToInput = false;
			switch (myState) {
			case State.IDLE:
				// Only a window that has reached its own IDLE state is hidden; the new window
				// opens either way.
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}
				ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_REMIND, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.NONE,true,true, WindowGameAssistant.Position.BOTTOM);
				// Overrides the SetListenToPlayer(true) that ShowAssistant has just applied, then
				// turns on the window's interactive picture.
				wga.SetListenToPlayer (false);
				wga.SetInteractivePicture ();
				myState = State.WAIT_FOR_WINDOW;
				break;
			case State.WAIT_FOR_WINDOW:
				// AVATAR is checked before NEXT, so if both are posted in the same frame the offer
				// counts as accepted.
				if (wga.GetMessage (WindowGameAssistant.Message.AVATAR)) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					assistantAccepted = true;
					GameManager.listenToInput = true;
				} else if (wga.GetMessage (WindowGameAssistant.Message.NEXT)) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					assistantAccepted = false;
					GameManager.listenToInput = true;
					AssistantAsk = false;
				}
				break;
			}
		}
		return assistantAccepted;
	}

	/// <summary>
	/// In DIE, hides any window and resets myState on every frame, returning true. In GAMEOVER, for
	/// the first two game overs only, it opens a revive hint once GameManager is NORMAL. When that
	/// hint closes, it calls GameManager.AddGemPurse(1, false) and switches GameManager to
	/// CONTINUE_CUTSCENE. From the third game over on, and in every other player state, it returns
	/// false and Update carries on as usual.
	/// </summary>
	bool AssistPlayerDied ()
	{
		bool deathHandled = false;
		if (playerCharacter.myState == PlayerCharacter.State.DIE) {
			// showMessage and showFallWarning are left untouched, so a lesson or warning that was
			// open at death reopens from IDLE later.
			HideAssistant ();
			myState = State.IDLE;
			deathHandled = true;
		} else if (playerCharacter.myState == PlayerCharacter.State.GAMEOVER && playerDeathCount < 2) {
			deathHandled = true;
			switch (myState) {
			case State.IDLE:
				if (GameManager.myState == GameManager.State.NORMAL) {
					HideAssistant ();
					ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_REVIVE, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
					myState = State.WAIT_FOR_WINDOW;
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					GameManager.AddGemPurse (1, false);
					HideAssistant ();
					GameManager.myState = GameManager.State.CONTINUE_CUTSCENE;
					myState = State.IDLE;
					// The count rises only when the revive hint closes.
					playerDeathCount++;
				}
				break;
			}
		}
		return deathHandled;
	}

	/// <summary>
	/// Level 1 script, run only in NORMAL state. Trees 1, 2, 3, 4 and 5 open messages 1, 3, 4, 5
	/// and 6. Message 2 is not tied to a tree: it opens straight after message 1 closes, at which
	/// point the current platform is tinted red. Message 2's close clears GameManager.Paused and
	/// tints the platform white. Message 4 reddens the platform when it fires and whitens it when
	/// it closes.
	/// </summary>
	void AssistLevel1 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}
				// These ifs are not exclusive, so several steps can pass in one frame. With
				// messageLevel 3 and TreesPassed already 5, the value goes 3, 4, 5, 6 and only
				// message 6 opens.
				if (GameManager.TreesPassed >= 1) {
					if (messageLevel == 0) {
						messageLevel = 1;
						showMessage = true;
					}
				}
				if (GameManager.TreesPassed >= 2) {
					if (messageLevel == 2) {
						messageLevel = 3;
						showMessage = true;
					}
				}
				if (GameManager.TreesPassed >= 3) {
					if (messageLevel == 3) {
						// The platform under the player when tree 3 is reached is tinted and kept
						// in sR for message 4's close.
						sR = playerCharacter.CurrentPlatform.GetComponent<SpriteRenderer> ();
						if (sR) {
							sR.color = Color.red;
						}
						messageLevel = 4;
						showMessage = true;
					}
				}
				if (GameManager.TreesPassed >= 4) {
					if (messageLevel == 4) {
						messageLevel = 5;
						showMessage = true;
					}
				}
				if (GameManager.TreesPassed >= 5) {
					if (messageLevel == 5) {
						messageLevel = 6;
						showMessage = true;
					}
				}
				if (showMessage) {
					switch (messageLevel) {
					case 1:
						// Message 1 passes restoreTimeAtClose false, which ShowAssistant also uses
						// to turn off listening to the player. Message 2 follows it directly on
						// close.
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D1_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D1_2, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D1_3, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP, true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D1_4, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW, true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 5:
						gameManager.mainMenu.gameObject.SetActive (false);
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D1_5, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW, true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 6:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D1_6, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW, true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				// Each close restores the main menu and quest notification that ShowAssistant
				// turned off, and clears showMessage; steps that chain on this close set it again
				// below.
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					if (messageLevel == 1) {
						sR = playerCharacter.CurrentPlatform.GetComponent<SpriteRenderer> ();
						if (sR) {
							sR.color = Color.red;
						}
						messageLevel = 2;
						showMessage = true;
					} else if (messageLevel == 2) {
						// In this script, GameManager.Paused is cleared only at message 2's close.
						GameManager.Paused = false;
						if (sR) {
							sR.color = Color.white;
						}
					} else if (messageLevel == 4) {
						if (sR) {
							sR.color = Color.white;
						}
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Level 2 script. A jump-triggered step may fire only once jumpWait has passed since the last
	/// JUMP_START frame: a jump at GameTimer 10.0 makes it eligible once the timer exceeds 10.25.
	/// The first jump opens message 1, whose close chains messages 2 to 5. Tree 1 then reddens the
	/// platform and opens 6, whose close opens 7, and 7's close whitens the platform. A later jump
	/// opens 8, tree 2 opens 9, and a jump after that opens 10.
	/// </summary>
	void AssistLevel2 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			// jumpTimer is restamped on every frame spent in JUMP_START, so the wait counts from
			// the last of those frames.
			if (playerCharacter.myState == PlayerCharacter.State.JUMP_START) {
				jumpCount = 1;
				jumpTimer = GameManager.GameTimer;
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}

				if (GameManager.GameTimer - jumpTimer > jumpWait) {
					if (messageLevel == 0 && jumpCount == 1) {
						messageLevel = 1;
						showMessage = true;
						jumpCount = 0;
					}
				}

				if (GameManager.TreesPassed >= 1) {
					if (messageLevel == 5) {
						sR = playerCharacter.CurrentPlatform.GetComponent<SpriteRenderer> ();
						if (sR) {
							sR.color = Color.red;
						}
						messageLevel = 6;
						showMessage = true;
					}
				}

				if (GameManager.GameTimer - jumpTimer > jumpWait) {
					if (messageLevel == 7 && jumpCount == 1) {
						messageLevel = 8;
						showMessage = true;
						jumpCount = 0;
					}
				}

				if (GameManager.TreesPassed >= 2) {
					if (messageLevel == 8) {
						messageLevel = 9;
						showMessage = true;
					}
				}

				if (GameManager.GameTimer - jumpTimer > jumpWait) {
					if (messageLevel == 9 && jumpCount == 1) {
						messageLevel = 10;
						showMessage = true;
						jumpCount = 0;
					}
				}

				if (showMessage) {
					switch (messageLevel) {
					case 1:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false, true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_2, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_3, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_4, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 5:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_5, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 6:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_6, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 7:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_7, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 8:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_8, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 9:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_9, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 10:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D2_10, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					// Closing messages 1 to 4 chains straight to the next one; closing 5 stops the
					// chain until tree 1.
					if (messageLevel >= 1 && messageLevel < 5) {
						messageLevel++;
						showMessage = true;
					} else if (messageLevel == 6) {
						messageLevel = 7;
						showMessage = true;
					} else if (messageLevel == 7) {
						if (sR) {
							sR.color = Color.white;
						}
						// Step 8 waits for a jump after this close, not the one that reached tree 1.
						jumpCount = 0;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Level 3 script. The first jump, after jumpWait, opens message 1, whose close opens message 2
	/// asking for a swipe up. Message 2's close stamps airLiftTimer and sets airLift; message 3
	/// then opens once airLiftWait has passed, so a close at GameTimer 20.0 gives message 3 on the
	/// first IDLE frame past 21.0. Message 3's close does the same with glideTimer and glide, and
	/// message 4 opens jumpWait, 0.25 s, later. Message 4's close ends the script.
	/// </summary>
	void AssistLevel3 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			if (playerCharacter.myState == PlayerCharacter.State.JUMP_START) {
				jumpCount = 1;
				jumpTimer = GameManager.GameTimer;
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}
				if (GameManager.GameTimer - jumpTimer > jumpWait) {
					if (messageLevel == 0 && jumpCount == 1) {
						messageLevel = 1;
						showMessage = true;
						jumpCount = 0;
					}
				}
				if (GameManager.GameTimer - airLiftTimer > airLiftWait) {
					if (messageLevel == 2 && airLift == 1) {
						messageLevel = 3;
						showMessage = true;
						airLift = 0;
					}
				}
				if (GameManager.GameTimer - glideTimer > jumpWait) {
					if (messageLevel == 3 && glide == 1) {
						messageLevel = 4;
						showMessage = true;
						glide = 0;
					}
				}
				if (showMessage) {
					switch (messageLevel) {
					case 1:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D3_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D3_2, WindowGameAssistant.RequiredInput.SWIPE_UP, WindowGameAssistant.TimeDistortion.STOP,true, true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D3_3, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D3_4, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					if (messageLevel == 1) {
						messageLevel++;
						showMessage = true;
					} else if (messageLevel == 2) {
						airLiftTimer = GameManager.GameTimer;
						airLift = 1;
					} else if (messageLevel == 3) {
						glideTimer = GameManager.GameTimer;
						glide = 1;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Level 4 script: trees 1, 2, 3 and 4 open messages 1, 3, 4 and 5, and message 1's close opens
	/// message 2. Messages 2 and 4 ask for a swipe right. The triggers form an else-if chain, so at
	/// most one step advances per frame. The chain runs before the state switch, so messageLevel
	/// can advance in WAIT_FOR_WINDOW as well as in IDLE.
	/// </summary>
	void AssistLevel4 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			// Step 3 needs messageLevel 2, which only message 1's close sets.
			if (GameManager.TreesPassed >= 1 && messageLevel == 0) {
				messageLevel = 1;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 2 && messageLevel == 2) {
				messageLevel = 3;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 3 && messageLevel == 3) {
				messageLevel = 4;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 4 && messageLevel == 4) {
				messageLevel = 5;
				showMessage = true;
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}

				if (showMessage) {
					switch (messageLevel) {
					case 1:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D4_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D4_2, WindowGameAssistant.RequiredInput.SWIPE_RIGHT, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D4_3, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D4_4, WindowGameAssistant.RequiredInput.SWIPE_RIGHT, WindowGameAssistant.TimeDistortion.SLOW,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 5:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D4_5, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.SLOW,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					// Only message 1 chains on its close; every later step waits for the next
					// tree.
					if (messageLevel == 1) {
						messageLevel = 2;
						showMessage = true;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Level 5 script. The first jump, after jumpWait, opens message 1, whose close opens message 2
	/// asking for a swipe down. Tree 1 opens message 3, whose close opens message 4. A jump
	/// recorded after step 1 fired then opens message 5, also a swipe down. As in level 4, the
	/// triggers form an else-if chain that runs before the state switch, in either state.
	/// </summary>
	void AssistLevel5 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			if (playerCharacter.myState == PlayerCharacter.State.JUMP_START) {
				jumpCount = 1;
				jumpTimer = GameManager.GameTimer;
			}
			if (GameManager.GameTimer - jumpTimer > jumpWait && messageLevel == 0 && jumpCount == 1) {
				messageLevel = 1;
				showMessage = true;
				jumpCount = 0;
			} else if (GameManager.TreesPassed >= 1 && messageLevel == 2) {
				messageLevel = 3;
				showMessage = true;
			} else if (GameManager.GameTimer - jumpTimer > jumpWait && messageLevel == 4 && jumpCount == 1) {
				messageLevel = 5;
				showMessage = true;
				jumpCount = 0;
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}

				if (showMessage) {
					switch (messageLevel) {
					case 1:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D5_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D5_2, WindowGameAssistant.RequiredInput.SWIPE_DOWN, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D5_3, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D5_4, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 5:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D5_5, WindowGameAssistant.RequiredInput.SWIPE_DOWN, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					if (messageLevel == 1) {
						messageLevel = 2;
						showMessage = true;
					} else if (messageLevel == 3) {
						messageLevel = 4;
						showMessage = true;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Level 6 script. Tree 1 locks the shield, dash and spitoon buttons and opens message 1, whose
	/// close opens message 2. Step 3's window waits for buttonShield itself to be pressed. Tree 3
	/// opens message 4, and its close unlocks all three buttons.
	/// </summary>
	void AssistLevel6 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			// Step 3 needs tree 2 and a CoinPurse of at least 20 on the same frame; with 2 trees
			// but 15 coins, it waits until the purse reaches 20.
			if (GameManager.TreesPassed >= 1 && messageLevel == 0) {
				messageLevel = 1;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 2 && GameManager.CoinPurse >= 20 && messageLevel == 2) {
				messageLevel = 3;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 3 && messageLevel == 3) {
				messageLevel = 4;
				showMessage = true;
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}

				if (showMessage) {
					switch (messageLevel) {
					case 1:
						// Locked before the window opens, so the three buttons stay locked from
						// message 1 until message 4's close. AssistFall's fallKeepsLock reads
						// these locks.
						buttonShield.Lock (false, false);
						buttonPowerDash.Lock (false, false);
						buttonSpitoon.Lock (false, false);
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D6_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D6_2, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D6_3, WindowGameAssistant.RequiredInput.EXTERNAL_BUTTON, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP, buttonShield);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D6_4, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					if (messageLevel == 1) {
						messageLevel = 2;
						showMessage = true;
					} else if (messageLevel == 4) {
						buttonShield.Unlock ();
						buttonPowerDash.Unlock ();
						buttonSpitoon.Unlock ();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Same shape as level 6, except that step 3 needs a CoinPurse of 30 and its window waits for
	/// buttonPowerDash.
	/// </summary>
	void AssistLevel7 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			if (GameManager.TreesPassed >= 1 && messageLevel == 0) {
				messageLevel = 1;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 2 && GameManager.CoinPurse >= 30 && messageLevel == 2) {
				messageLevel = 3;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 3 && messageLevel == 3) {
				messageLevel = 4;
				showMessage = true;
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}

				if (showMessage) {
					switch (messageLevel) {
					case 1:
						buttonShield.Lock (false, false);
						buttonPowerDash.Lock (false, false);
						buttonSpitoon.Lock (false, false);
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D7_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D7_2, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D7_3, WindowGameAssistant.RequiredInput.EXTERNAL_BUTTON, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP, buttonPowerDash);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D7_4, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					if (messageLevel == 1) {
						messageLevel = 2;
						showMessage = true;
					} else if (messageLevel == 4) {
						buttonShield.Unlock ();
						buttonPowerDash.Unlock ();
						buttonSpitoon.Unlock ();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Follows level 6 with one extra step. Step 3 needs a CoinPurse of 10 and is a plain tap. Tree
	/// 3 opens message 4, which waits for buttonSpitoon. Tree 4 opens message 5, and message 5's
	/// close unlocks the three buttons.
	/// </summary>
	void AssistLevel8 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL) {
			if (GameManager.TreesPassed >= 1 && messageLevel == 0) {
				messageLevel = 1;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 2 && GameManager.CoinPurse >= 10 && messageLevel == 2) {
				messageLevel = 3;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 3 && messageLevel == 3) {
				messageLevel = 4;
				showMessage = true;
			} else if (GameManager.TreesPassed >= 4 && messageLevel == 4) {
				messageLevel = 5;
				showMessage = true;
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}

				if (showMessage) {
					switch (messageLevel) {
					case 1:
						buttonShield.Lock (false, false);
						buttonPowerDash.Lock (false, false);
						buttonSpitoon.Lock (false, false);
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D8_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D8_2, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D8_3, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D8_4, WindowGameAssistant.RequiredInput.EXTERNAL_BUTTON, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP, buttonSpitoon);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 5:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D8_5, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,true,true, WindowGameAssistant.Position.TOP);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				if (CheckAssistantClosed ()) {
					gameManager.mainMenu.gameObject.SetActive (true);
					buttonQNotification.Listen = true;
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					if (messageLevel == 1) {
						messageLevel = 2;
						showMessage = true;
					} else if (messageLevel == 5) {
						buttonShield.Unlock ();
						buttonPowerDash.Unlock ();
						buttonSpitoon.Unlock ();
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Level 10 script, run in NORMAL, UPGRADE_MENU or HELP state. Tree 3 locks the three power
	/// buttons and all main-menu buttons and opens message 1. From there, every close chains to the
	/// next step: 2 waits for buttonPause with TapToExitMenu off, 3 waits for buttonUpgrade, 4
	/// locks the close and buy-coin buttons if they are found, then 5 and 6 follow. Closing 6
	/// unlocks the power buttons, turns TapToExitMenu back on, shows the main menu and calls
	/// QuickExitUpgradeMenu.
	/// </summary>
	void AssistLevel10 ()
	{
		if (GameManager.myState == GameManager.State.NORMAL || GameManager.myState == GameManager.State.UPGRADE_MENU || GameManager.myState == GameManager.State.HELP) {
			if (GameManager.TreesPassed >= 3) {
				if (messageLevel == 0) {
					messageLevel = 1;
					showMessage = true;
				}
			}
			switch (myState) {
			case State.IDLE:
				if (wga) {
					if (wga.myState == WindowGameAssistant.State.IDLE) {
						HideAssistant ();
					}
				}

				if (showMessage) {
					switch (messageLevel) {
					case 1:
						buttonShield.Lock (false, false);
						buttonPowerDash.Lock (false, false);
						buttonSpitoon.Lock (false, false);
						gameManager.mainMenu.LockAllButtons ();
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D10_1, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 2:
						gameManager.TapToExitMenu = false;
						// Steps 2 and 3 pass hideMainMenu false, leaving the main menu active
						// while the window waits for buttonPause or buttonUpgrade.
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D10_2, WindowGameAssistant.RequiredInput.EXTERNAL_BUTTON, WindowGameAssistant.TimeDistortion.STOP,true,false, WindowGameAssistant.Position.BOTTOM, buttonPause);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 3:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D10_3, WindowGameAssistant.RequiredInput.EXTERNAL_BUTTON, WindowGameAssistant.TimeDistortion.STOP,true,false, WindowGameAssistant.Position.BOTTOM, buttonUpgrade);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 4:
						// Looked up by name at this moment, because GameObject.Find sees only
						// active objects. A button that is not found is left as it is.
						GameObject buttonClose = GameObject.Find ("Button Close");
						if (buttonClose) {
							Button b = buttonClose.GetComponent<Button> ();
							b.Lock (false, false);
						}
						GameObject buttonBuy = GameObject.Find ("Button Buy Coin");
						if (buttonBuy) {
							Button b = buttonBuy.GetComponent<Button> ();
							b.Lock (false, false);
						}
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D10_4, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 5:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D10_5, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					case 6:
						ShowAssistant (StringTable.STRING_ID.TXT_ASSISTANT_D10_6, WindowGameAssistant.RequiredInput.TAP, WindowGameAssistant.TimeDistortion.STOP,false,true, WindowGameAssistant.Position.BOTTOM);
						myState = State.WAIT_FOR_WINDOW;
						break;
					}
				}
				break;
			case State.WAIT_FOR_WINDOW:
				// This close branch restores the main menu only after steps 1 and 6.
				if (CheckAssistantClosed ()) {
					HideAssistant ();
					myState = State.IDLE;
					showMessage = false;
					if (messageLevel == 1) {
						gameManager.mainMenu.gameObject.SetActive (true);
						messageLevel = 2;
						showMessage = true;
					} else if (messageLevel == 2) {
						messageLevel = 3;
						showMessage = true;
					} else if (messageLevel == 3) {
						messageLevel = 4;
						showMessage = true;
					} else if (messageLevel >= 4 && messageLevel < 6) {
						// Steps 4 and 5 each chain to the next one, ending at step 6.
						messageLevel++;
						showMessage = true;
					} else if (messageLevel == 6) {
						buttonShield.Unlock ();
						buttonPowerDash.Unlock ();
						buttonSpitoon.Unlock ();
						gameManager.TapToExitMenu = true;
						gameManager.mainMenu.gameObject.SetActive (true);
						gameManager.QuickExitUpgradeMenu ();
					}
				}
				break;
			}
		}
	}



}
