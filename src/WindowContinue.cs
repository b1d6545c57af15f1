/*
 * Offers to continue a run for gems, with a countdown that skips automatically. Initialize sets
 * the localized title and resets the state, Show opens the window and restarts the timer, and
 * Update reports CONTINUE, SKIP or GET_GEM through Value for the caller to read with GetMessage.
 * Hide and Disable shrink and deactivate the object, which stops Update from running.
 */
using UnityEngine;

public class WindowContinue : MonoBehaviour {

	public enum Message {
		NONE,
		CONTINUE,
		SKIP,
		GET_GEM
	}

	public enum State {
		DISABLED,
		INVISIBLE,
		IDLE
	}

	/// <summary>
	/// Set to true when the player accepts a paid continue, and reset by Initialize.
	/// </summary>
	public static bool QuestReviveWithButterfly = false;

	public TextMesh gemCount;
	public Transform countdownTimer;

	public Button buttonContinue;
	public Button buttonSkip;

	// countdown until the window skips automatically
	private float maxTime = 10f;
	private float timer;

	public State myState;
	
	private Message Value;
	
	public void Initialize() {
		timer = maxTime;
		
		// The title object is found by name in the scene, and a literal fallback is used if the
		// table returns an empty string.
		TextMesh continueText = (TextMesh) (GameObject.Find("ContinueText").GetComponent(typeof(TextMesh)));
		if (continueText != null) {
			StringTable.Initialize();
			continueText.text = StringTable.StringById(StringTable.STRING_ID.TXT_CONTINUE, 0);

			if (continueText.text.Length == 0)
				continueText.text = "Continue?";
		}

		QuestReviveWithButterfly = false;
		Value = Message.NONE;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (myState == State.IDLE) {
			gemCount.text = GameManager.GemPurse.ToString();
			
			// Skip is checked first, so if both buttons report in the same frame, SKIP wins.
			if (buttonSkip.GetStatus()) {
				Value = Message.SKIP;
				return;
			}
			if (buttonContinue.GetStatus()) {
				// With an empty purse, the continue button asks for gems instead and changes no
				// counters.
				if (GameManager.GemPurse > 0) {
					Value = Message.CONTINUE;
					GameManager.questCounterReviveInAGame++;
					WindowContinue.QuestReviveWithButterfly = true;
				} else
					Value = Message.GET_GEM;
				return;
			}
			
			if (timer > 0)
				timer -= Time.deltaTime;
			
			// The bar shrinks with the remaining time. For example, 4 s left of 10 gives an x
			// scale of 0.4.
			countdownTimer.localScale = new Vector3(timer/maxTime, 1, 1);
			
			// On timeout, SKIP is set again every frame until the window is hidden or disabled.
			if (timer <= 0) {
				Value = Message.SKIP;
				return;
			}
		}
	}

	public bool GetMessage(Message compare) {
		if (compare == Value) {
			Value = Message.NONE;
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Ends in DISABLED rather than INVISIBLE, because Hide sets INVISIBLE first.
	/// </summary>
	public void Disable() {
		Hide();
		myState = State.DISABLED;
	}

	public void Hide() {
		myState = State.INVISIBLE;
		transform.localScale = new Vector3(0,0,0);
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Clears any leftover message and restarts the full countdown each time the window opens.
	/// </summary>
	public void Show() {
		transform.localScale = new Vector3(1,1,1);
		myState = State.IDLE;
		
		timer = maxTime;
		Value = Message.NONE;
		
		gameObject.SetActive(true);
	}
}
