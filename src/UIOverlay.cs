/*
 * Shows at most one gesture hint (tap or a swipe direction) based on MyState. SetState clears
 * every hint first, and Update then re-activates the hint that matches the current state each
 * frame.
 */
using UnityEngine;

public class UIOverlay : MonoBehaviour {

	public enum State {
		IDLE,
		WITH_HINT,
		SWIPE_RIGHT,
		SWIPE_UP,
		SWIPE_DOWN,
		FADEOUT,
		INVISIBLE,
		INACTIVE
	}

	public GameObject uiTap;
	public GameObject uiSwipeUp;
	public GameObject uiSwipeDown;
	public GameObject uiSwipeRight;

	public State MyState { get; set; }

	/// <summary>
	/// Clearing first matters because the swipe and hint cases only activate their own object and
	/// never turn off the others.
	/// </summary>
	public void SetState(State newState) {
		DeactivateAll();
		MyState = newState;
	}

	private void DeactivateAll() {
		uiTap.SetActive(false);
		uiSwipeUp.SetActive(false);
		uiSwipeDown.SetActive(false);
		uiSwipeRight.SetActive(false);
	}

	// Use this for initialization
	void Start () {
		MyState = State.INVISIBLE;
	}
	
	// Update is called once per frame
	void Update () {

		// INACTIVE has no case, so it leaves the hint objects as they were.
		switch (MyState) {
		case State.IDLE:
			DeactivateAll();
			break;
		case State.WITH_HINT:
			uiTap.SetActive(true);
			break;
		case State.FADEOUT:
			DeactivateAll();
			break;
		case State.SWIPE_RIGHT:
			uiSwipeRight.SetActive(true);
			break;
		case State.SWIPE_UP:
			uiSwipeUp.SetActive(true);
			break;
		case State.SWIPE_DOWN:
			uiSwipeDown.SetActive(true);
			break;
		case State.INVISIBLE:
			DeactivateAll();
			break;
		}
	}
}
