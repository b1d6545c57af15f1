/*
 * Drives an on-screen combo counter as a small state machine. Each call to Tick adds one to the
 * count and restarts a three-second window, and Update turns the pending state into a single
 * animator trigger before settling in IDLE. If no Tick arrives for three seconds, the count
 * returns to zero and the counter plays its disappear animation, then waits as INVISIBLE until the
 * next Tick.
 */
using UnityEngine;

public class UIComboCounter : MonoBehaviour {

	public enum State {
		APPEAR,
		IDLE,
		TICK,
		DISAPPEAR,
		INVISIBLE
	}

	private const string ANIM_APPEAR = "APPEAR";
	private const string ANIM_IDLE = "IDLE";
	private const string ANIM_TICK = "TICK";
	private const string ANIM_DISAPPEAR = "DISAPPEAR";
	private const string ANIM_INVISIBLE = "INVISIBLE";

	/// <summary>
	/// Seconds allowed between ticks before the combo ends.
	/// </summary>
	private const float comboTime = 3f;

	public int count;

	private float timer;

	private State myState;

	private Animator myAnim;

	// Use this for initialization
	private void Start () {
		myAnim = GetComponent<Animator>();
		myState = State.INVISIBLE;
	}
	
	// Update is called once per frame
	private void Update () {
		AnimatorStateInfo animStateInfo = myAnim.GetCurrentAnimatorStateInfo(0);
		switch (myState) {
		case State.APPEAR:
			myAnim.SetTrigger(ANIM_APPEAR);
			myState = State.IDLE;
			break;

		case State.TICK:
			myAnim.SetTrigger(ANIM_TICK);
			myState = State.IDLE;
			break;

		case State.IDLE:
			// Measured from the last Tick, so every new hit extends the combo by a full three
			// seconds.
			if (Time.time - timer >= comboTime) {
				count = 0;
				myState = State.DISAPPEAR;
			}
			break;

		case State.DISAPPEAR:
			myAnim.SetTrigger(ANIM_DISAPPEAR);
			myState = State.INVISIBLE;
			break;
		}
	}

	/// <summary>
	/// The first hit after a reset (count becomes 1) shows the counter; every later hit only
	/// replays the tick animation.
	/// </summary>
	public void Tick() {
		count++;
		if (count == 1) {
			myState = State.APPEAR;
		} else {
			myState = State.TICK;
		}
		timer = Time.time;
	}
}
