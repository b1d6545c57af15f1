/*
 * Shows the rewards for a finished daily challenge and closes after the OK button. Update
 * refreshes the texts from DailyChallenge every frame and moves the window through appear, idle,
 * disappear and invisible by firing one animator trigger per transition. Hide sets CLOSE, and the
 * window destroys itself once it reaches INVISIBLE.
 */
using UnityEngine;

public class WindowChallengeComplete : MonoBehaviour {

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

	public TextMesh challengePoints;
	public TextMesh rewardTextCoins;
	public TextMesh rewardTextGems;

	public Button buttonOK;

	private Message Value;
	public State myState;

	private Animator myAnim;
	private bool isClosed;

	/// <summary>
	/// Consumes a matching message by resetting it to NONE.
	/// </summary>
	public bool GetMessage(Message compare) {
		if (compare == Value) {
			Value = Message.NONE;
			return true;
		}
		else
			return false;
	}
	
	// Use this for initialization
	void Start () {
		myAnim = GetComponent<Animator>();
		myState = State.APPEAR;
	}
	
	// Update is called once per frame
	void Update () {
		challengePoints.text = DailyChallenge.TargetScore.ToString ();
		rewardTextCoins.text = DailyChallenge.RewardCoins.ToString();
		rewardTextGems.text = DailyChallenge.RewardGems.ToString();

		// OK is checked only in IDLE, which APPEAR reaches one frame after it fires its trigger.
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

			// Destruction depends on Value still being CLOSE here, so a caller that consumes CLOSE
			// through GetMessage before this branch runs leaves the window in place.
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
}
