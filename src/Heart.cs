/*
 * Drives a heart icon's animator from its state field and switches the animator off once idle.
 * After the disappear animation reaches an invisible-tagged state, it deactivates its GameObject.
 * SetState re-enables the animator before changing state.
 */
using UnityEngine;

public class Heart : MonoBehaviour {

	public enum State{INVISIBLE, APPEAR, IDLE, DISAPPEAR};
	private Animator myAnim;
	public State myState;

	// Use this for initialization
	void Start () {
		myState = State.IDLE;
		myAnim = this.GetComponent<Animator>();
	}
	
	public void SetState(State s)
	{
		// The idle case disables the animator, so a state assigned to myState directly, without
		// SetState, may not animate.
		this.myAnim.enabled = true;
		myState = s;
	}
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo animState = myAnim.GetCurrentAnimatorStateInfo(0);
		switch (myState)
		{
		case State.INVISIBLE:
			if(animState.IsTag(GameConstants.ANIM_STRING_INVISIBLE) && myAnim.enabled)
			{
				myAnim.enabled = false;
				this.gameObject.SetActive(false);
			}
			break;
		case State.DISAPPEAR:
			if(!animState.IsTag(GameConstants.ANIM_STRING_DISAPPEAR))
			{
				myAnim.SetTrigger(GameConstants.ANIM_STRING_DISAPPEAR);
				this.myState = State.INVISIBLE;
			}
			break;
		case State.APPEAR:
			if(!animState.IsTag(GameConstants.ANIM_STRING_IDLE))
			{
				myAnim.SetTrigger(GameConstants.ANIM_STRING_IDLE);
				myState = State.IDLE;
			}
			break;
		case State.IDLE:
			if(animState.IsTag(GameConstants.ANIM_STRING_IDLE) && myAnim.enabled)
			{
				myAnim.enabled = false;
			}
			break;
		}
	}
}
