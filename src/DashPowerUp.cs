using UnityEngine;

public class DashPowerUp : MonoBehaviour {
	
	public enum DashState {
		INVISIBLE,
		IDLE
	};
	
	private Animator dashAnim;
	private AnimatorStateInfo dashAnimState;
	
	public DashState myDashState {
		get;
		set;
	}
	
	/// <summary>
	/// The dash starts hidden; other code sets myDashState to show it.
	/// </summary>
	private void Start() {
		myDashState = DashState.INVISIBLE;
		dashAnim = gameObject.GetComponent<Animator>();
	}
	
	private void Update() {
		dashAnimState = dashAnim.GetCurrentAnimatorStateInfo(0);
		switch(myDashState) {
		case DashState.IDLE:
			// The trigger fires, and the burst sound plays, only while the animator is neither in
			// IDLE nor on its way there, so it repeats once per entry rather than every frame.
			if(!dashAnimState.IsTag(GameConstants.ANIM_STRING_POWDASH_IDLE) && !dashAnim.IsInTransition(0)) {
				dashAnim.SetTrigger(GameConstants.ANIM_STRING_POWDASH_IDLE);
				SoundManager.PlaySfx(SoundManager.SfxIndex.BURST, gameObject.audio);
			}
			break;
			
		case DashState.INVISIBLE:
			if(!dashAnimState.IsTag(GameConstants.ANIM_STRING_POWDASH_INVISIBLE) && !dashAnim.IsInTransition(0)) {
				dashAnim.SetTrigger(GameConstants.ANIM_STRING_POWDASH_INVISIBLE);
			}
			break;
		}
	}
}
