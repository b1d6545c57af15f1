/*
 * Runs an assistant window as a per-frame state machine. APPEAR starts the entry animation. IDLE
 * waits for the idle animation and a 1.5 s real-time delay while showing the overlay hint.
 * WAIT_FOR_INPUT turns the required tap, swipe or external button into a message that GetMessage
 * hands out once. The setters are only read later by Start and Update, so they take effect when
 * called before those run. Time distortion pauses the game or lowers Time.timeScale while the
 * window is up. DISAPPEAR restores time if asked, and INVISIBLE destroys the object on the
 * following frame.
 */
using UnityEngine;

public class WindowGameAssistant : UIInputListener {

	public enum Message {
		NONE,
		NEXT,
		AVATAR
	}
	private Message Value;	

	public TextMesh textDisplay;
	public State myState;

	public Button buttonNext;
	public Button buttonAvatar;
	public UIOverlay uiOverlay;
	
	private Button buttonRequired;

	private bool restoreTime = false;

	private TimeDistortion timeDistortion;

	private string text;
	private RequiredInput requiredInput;
	private Animator myAnim;
	private AnimatorStateInfo aInfo;
	private Position defaultPos;

	private bool avatarInteractive;
	private bool listenToPlayerInput;



	private const string ANIM_STRING_APPEAR_TOP = "APPEAR TOP";	
	private const string ANIM_STRING_IDLE_TOP = "IDLE TOP";	
	private const string ANIM_STRING_DISAPPEAR_TOP = "DISAPPEAR TOP";	

	private const string ANIM_STRING_INVISIBLE = "INVISIBLE";
	private const string ANIM_STRING_APPEAR = "APPEAR";	
	private const string ANIM_STRING_IDLE = "IDLE";	
	private const string ANIM_STRING_DISAPPEAR = "DISAPPEAR";	

	private const float slowmoTimeScale = 0.02f;
	private const float slowmoTimeout = 0.5f;

	/// <summary>
	/// Unscaled physics step captured in Start. Every rescale multiplies this copy, so repeated
	/// frames do not compound: a step of 0.02 becomes 0.0004 at the slow-motion scale and 0.02
	/// again on restore.
	/// </summary>
	private float fixedDeltaTime;
	
	private float timer = 0.0f;
	private float curTime = 0.0f;
	private float inputTimer = 0.0f;
	private float inputRealTime = 0.0f;

	private string animTag;

	public enum State {
		INVISIBLE,
		APPEAR,
		IDLE,
		WAIT_FOR_INPUT,
		DISAPPEAR
	}
	
	public enum TimeDistortion {
		NONE,
		SLOW,
		STOP,
		RESTORE

	}
	public enum RequiredInput {
		TAP,
		SWIPE_UP,
		SWIPE_RIGHT,
		SWIPE_DOWN,
		EXTERNAL_BUTTON
				
		
	}
	
	public enum Position {
		BOTTOM,
		TOP,
		
	}
	/// <summary>
	/// Reads and consumes the pending message. A match returns true once and resets Value to NONE,
	/// so later calls return false until Update records new input.
	/// </summary>
	public bool GetMessage(Message compare) {	
		if (compare == Value) {		
			Value = Message.NONE;
			return true;
		}		
		else {		
			return false;
		}
	}
	/// <summary>
	/// avatarInteractive is only read in Start, so this must be called before Start runs to skip
	/// the buttonAvatar.Lock call.
	/// </summary>
	public void SetInteractivePicture() {
		avatarInteractive = true;
	}

	public void SetText (StringTable.STRING_ID textId) {
		
		text = StringTable.StringById(textId, 27);
		textDisplay.text = text;
	}
	public void SetListenToPlayer(bool listen) {
		listenToPlayerInput = listen;
	}
	public void SetTimeDistortion(TimeDistortion distortion, bool restore) {
		timeDistortion = distortion;
		restoreTime = restore;
	}
	
	public void SetPosition (Position pos) {
		defaultPos = pos;
	}
	
	public void SetRequiredButton (Button button) {
		buttonRequired = button;
	}
		
	public void SetRequiredInput (RequiredInput input) {
		requiredInput = input;
	}

	void Start () {
		
		myState = State.APPEAR;
		myAnim = GetComponent<Animator>();
		fixedDeltaTime = Time.fixedDeltaTime;
		
		if (uiOverlay == null) {
			uiOverlay = GameObject.Find("UI Overlay").GetComponent<UIOverlay>();	
		}
		
		if (!avatarInteractive) {
			buttonAvatar.Lock(false, false);	
		}
	}
	
	/// <summary>
	/// STOP only pauses the game. SLOW keeps the game running at timeScale 0.02 until 0.5 of scaled
	/// time has passed since inputTimer; once slowed, that is about 25 real seconds. Crossing the
	/// timeout only switches to RESTORE, and the next call sets timeScale back to 1 and rescales
	/// the physics step from the cached value.
	/// </summary>
	private void ManageTimeDistortion() {
		
		if (timeDistortion == TimeDistortion.STOP) {
			GameManager.Paused = true;		
		}
		if (timeDistortion == TimeDistortion.SLOW) {
			GameManager.Paused = false;

			curTime = Time.time;
			timer = curTime - inputTimer;
			
			if (timer > slowmoTimeout) {
				timeDistortion = TimeDistortion.RESTORE;		
			}
			else {
				Time.timeScale = slowmoTimeScale;
				Time.fixedDeltaTime = fixedDeltaTime * Time.timeScale;			
			}			
		}
		else if (timeDistortion == TimeDistortion.RESTORE) {
			GameManager.Paused = false;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = fixedDeltaTime * Time.timeScale;						
		}
	}
	
	// Update is called once per frame
	void Update () {

		aInfo = myAnim.GetCurrentAnimatorStateInfo(0);
		switch (myState) {
		case State.INVISIBLE:
			Destroy (gameObject);
			break;
			
		case State.APPEAR:
			
			if (defaultPos == Position.BOTTOM) {
				animTag = ANIM_STRING_APPEAR;
			}
			else {
				animTag = ANIM_STRING_APPEAR_TOP;
			}

			// Fires the entry trigger only when the animator is not already in the appear state,
			// then moves straight to IDLE without waiting for it to end. It cuts game input and,
			// for any distortion, pauses the game.
			if (!aInfo.IsTag(animTag)) {
				GameManager.listenToInput = false;

				if (timeDistortion != TimeDistortion.NONE) {
					GameManager.Paused = true;
				}
				myAnim.SetTrigger(animTag);
				Value = Message.NONE;
				myState = State.IDLE;
				Status = InputStatus.RELEASED;
				inputTimer = Time.time;
				inputRealTime = Time.realtimeSinceStartup;
			}
			break;	

		
		case State.DISAPPEAR:
			if (defaultPos == Position.BOTTOM) {
				animTag = ANIM_STRING_DISAPPEAR;
			}
			else {
				animTag = ANIM_STRING_DISAPPEAR_TOP;
			}
			// Normal time is restored only when a distortion was set and restoreTime is true;
			// otherwise the slowed or paused state outlives the window. The overlay is hidden and
			// INVISIBLE set, so the object is destroyed next frame.
			if (!aInfo.IsTag(animTag)) {				
				if (timeDistortion != TimeDistortion.NONE && restoreTime) {
					Time.timeScale = 1f;
					Time.fixedDeltaTime = fixedDeltaTime * Time.timeScale;
					GameManager.Paused = false;
				}
				myAnim.SetTrigger(animTag);													
				myState = State.INVISIBLE;
				uiOverlay.SetState(UIOverlay.State.INVISIBLE);
			}
			break;	
					

		case State.IDLE:
			
			if (defaultPos == Position.BOTTOM) {
				animTag = ANIM_STRING_IDLE;	
			}
			else {
				animTag = ANIM_STRING_IDLE_TOP;
			}
			// The delay check and the hints wait until the idle animation is actually playing.
			if (aInfo.IsTag(animTag)) {				
				ManageTimeDistortion();
				// Real time, so a slowed window waits as long: with inputRealTime 10, the wait ends
				// once realtimeSinceStartup passes 11.5, whatever the time scale.
				if ((Time.realtimeSinceStartup - inputRealTime) > 1.5f) {
					myState = State.WAIT_FOR_INPUT;
					if (requiredInput == RequiredInput.EXTERNAL_BUTTON) {
						buttonRequired.Unlock();	
					}
				}
				switch (requiredInput) {							
				case RequiredInput.EXTERNAL_BUTTON:
					
					buttonRequired.myState = Button.State.BOUNCE;
					break;
				case RequiredInput.TAP:
					uiOverlay.SetState(UIOverlay.State.WITH_HINT);
					break;
				case RequiredInput.SWIPE_DOWN:
					uiOverlay.SetState(UIOverlay.State.SWIPE_DOWN);
					break;
				case RequiredInput.SWIPE_RIGHT:
					uiOverlay.SetState(UIOverlay.State.SWIPE_RIGHT);
					break;
				case RequiredInput.SWIPE_UP:
					uiOverlay.SetState(UIOverlay.State.SWIPE_UP);
					break;
				}
			}
			break;				

		case State.WAIT_FOR_INPUT:
			
			if (defaultPos == Position.BOTTOM) {
				animTag = ANIM_STRING_IDLE;	
			}
			else {
				animTag = ANIM_STRING_IDLE_TOP;
			}
			if (aInfo.IsTag(animTag)) {				
				
				if (listenToPlayerInput) {
					GameManager.listenToInput = true;	
				}
				
				buttonNext.SetActive(true);
				ManageTimeDistortion();				
				
				// New input is read only while no message is pending. The avatar button is checked
				// first, so it wins over the required input in the same frame.
				if (Value == Message.NONE) {
					if (buttonAvatar.GetStatus(true)) {
						Value = Message.AVATAR;					
					}				
					else if (requiredInput == RequiredInput.EXTERNAL_BUTTON) {
						if (buttonRequired.GetStatus(false)) {
							Value = Message.NEXT;
						}
					}
					else {
						// For taps and swipes, the inherited scanner fills Status and the two
						// distances. A swipe counts only if its axis dominates and the sign
						// matches. For example, VDistance -30 with HDistance 10 gives v 30 > h 10
						// and a negative VDistance, which satisfies SWIPE_DOWN but not SWIPE_UP or
						// SWIPE_RIGHT.
						ScanInput();
						
						float v = Mathf.Abs(VDistance);
						float h = Mathf.Abs(HDistance);
						
						switch (requiredInput) {
						case RequiredInput.TAP:					
							if (Status == InputStatus.TAP) {
								Value = Message.NEXT;	
							}
							break;
							
						case RequiredInput.SWIPE_DOWN:
							if (Status == InputStatus.MOVED && v > h && VDistance < 0) {
								Value = Message.NEXT;	
							}
							break;
							
						case RequiredInput.SWIPE_RIGHT:
							if (Status == InputStatus.MOVED && h > v && HDistance > 0) {
								Value = Message.NEXT;	
							}
							break;
							
						case RequiredInput.SWIPE_UP:
							if (Status == InputStatus.MOVED && v > h && VDistance > 0) {
								Value = Message.NEXT;	
							}
							break;					
						}
					}

				}
			}
			break;				
				
		}
	}
	
	

}
