/*
 * Shows the daily challenge window: a countdown to local midnight, the target score and rewards,
 * or placeholders once the challenge is no longer available. Start caches both instruction
 * strings, and Update refreshes the texts every frame. Update also runs the same appear, idle,
 * disappear and invisible sequence as the completion window: OK in IDLE calls Hide, which sets
 * CLOSE, and once INVISIBLE is reached with CLOSE still pending, the object is destroyed. IsClosed
 * and GetMessage let the caller see when the window has been dismissed.
 */
using System;
using UnityEngine;

public class WindowDailyChallenge : MonoBehaviour {

	public enum Message {
		NONE,
		CLOSE
	}

	public enum State {
		INVISIBLE,
		APPEAR,
		IDLE,
		DISAPPEAR
	}

	private const string ANIM_STRING_INVISIBLE = "INVISIBLE";
	private const string ANIM_STRING_APPEAR = "APPEAR";
	private const string ANIM_STRING_IDLE = "IDLE";
	private const string ANIM_STRING_DISAPPEAR = "DISAPPEAR";

	public TextMesh challengeTimer;
	public TextMesh challengePoints;
	public TextMesh rewardTextCoins;
	public TextMesh rewardTextGems;

	public TextMesh instructionText;

	public Button buttonOK;

	public float ElapsedTime { get; set; }

	private string instructionActive;
	private string instructionComplete;

	private Message Value;
	public State myState;

	private Animator myAnim;
	private bool isClosed;

	// Use this for initialization
	void Start () {
		myAnim = GetComponent<Animator>();
		myState = State.APPEAR;
		// Both strings are fetched once here, so a change to the table later is not reflected
		// until the window is recreated.
		instructionActive = StringTable.StringById(StringTable.STRING_ID.TXT_MSG_TARGET_SCORE, 15);
		instructionComplete = StringTable.StringById(StringTable.STRING_ID.TXT_MSG_NEXT_CHALLENGE, 15);
	}
	
	// Update is called once per frame
	void Update () {
		// Time left until the next local midnight. For example, at 21:15:30 the window shows
		// 02:44:30. The hours field is enough because the gap is always under one day.
		int intHrs = (DateTime.Today.AddDays(1) - DateTime.Now).Hours;
		int intMin = (DateTime.Today.AddDays(1) - DateTime.Now).Minutes;
		int intSec = (DateTime.Today.AddDays(1) - DateTime.Now).Seconds;
		challengeTimer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", intHrs, intMin, intSec);

		// Shows the real target and rewards while the challenge is available, and question marks
		// otherwise.
		if (DailyChallenge.IsAvailable) {
			instructionText.text = instructionActive;
			challengePoints.text = DailyChallenge.TargetScore.ToString ();
			rewardTextCoins.text = DailyChallenge.RewardCoins.ToString();
			rewardTextGems.text = DailyChallenge.RewardGems.ToString();
		}
		else {
			instructionText.text = instructionComplete;
			challengePoints.text = "?";
			rewardTextCoins.text = "???";
			rewardTextGems.text = "???";
		}

		if (myState == State.IDLE) {
			if (buttonOK.GetStatus()) {
				Hide ();
			}
		}
		else if (myState == State.APPEAR) {
			myAnim.SetTrigger(ANIM_STRING_APPEAR);
			myState = State.IDLE;
		}
		else if (myState == State.DISAPPEAR) {
			myAnim.SetTrigger(ANIM_STRING_DISAPPEAR);
			myState = State.INVISIBLE;
		}
		else if (myState == State.INVISIBLE) {
			myAnim.SetTrigger(ANIM_STRING_INVISIBLE);

			// A CLOSE consumed through GetMessage before this point keeps the window from being
			// destroyed.
			if (Value == Message.CLOSE) {
				Destroy (gameObject);
			}
		}
	}

	public void Show() {
		isClosed = false;
		myState = State.APPEAR;
	}

	public void Hide() {
		isClosed = true;
		myState = State.DISAPPEAR;
		Value = Message.CLOSE;
	}

	public bool IsClosed() {
		return isClosed;
	}

	/// <summary>
	/// Returns true once for a matching message and clears it.
	/// </summary>
	public bool GetMessage(Message compare) {
		if (compare == Value) {
			Value = Message.NONE;
			return true;
		}
		else
			return false;
	}
}
