using UnityEngine;

public class HPBar : MonoBehaviour {
	private Animator myAnim;
	public HPBar.State myState{get;set;}

	public enum State{INVISIBLE, APPEAR, IDLE, DAMAGE};

	void Start () {
		myAnim = this.gameObject.GetComponent<Animator>();

		myState = HPBar.State.INVISIBLE;

	}

	void Update () {
		AnimatorStateInfo animState = myAnim.GetCurrentAnimatorStateInfo(0);
		switch(myState)
		{
		case HPBar.State.INVISIBLE:break;
		case HPBar.State.APPEAR:
			if(!animState.IsTag(GameConstants.ANIM_STRING_APPEAR))
			{
				myAnim.SetTrigger(GameConstants.ANIM_STRING_APPEAR);
			}
			// Jumps to IDLE at once; the IDLE case disables the animator only after the state
			// machine is back in an idle-tagged state and no transition is under way.
			myState = HPBar.State.IDLE;
			break;
		case HPBar.State.IDLE:
			if(animState.IsTag(GameConstants.ANIM_STRING_IDLE) && !myAnim.IsInTransition(0))
				myAnim.enabled = false;
			break;
		case HPBar.State.DAMAGE:
			// Re-enables the animator that IDLE may have switched off, so the damage trigger can
			// play.
			myAnim.enabled = true;
			if(!animState.IsTag(GameConstants.ANIM_STRING_SHIELD_DAMAGE))
			{
				myAnim.SetTrigger(GameConstants.ANIM_STRING_SHIELD_DAMAGE);
			}
			myState = HPBar.State.IDLE;
			break;
		}
	}

}
