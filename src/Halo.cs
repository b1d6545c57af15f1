/*
 * Moves a halo effect through appear, idle, disappear and invisible animator states. It starts by
 * appearing and stays idle for duration seconds of GameManager.GameTimer. It then plays the
 * disappear animation with sounds, and reports through IsInvisible once finished.
 */
using UnityEngine;

public class Halo : MonoBehaviour
{
	//animation related
	private const string ANIM_APPEAR = "APPEAR";
	private const string ANIM_IDLE = "IDLE";
	private const string ANIM_DISAPPEAR = "DISAPPEAR";
	private const string ANIM_INVISIBLE = "INVISIBLE";

	public float duration;

	//resetting timer; reset when halo reappeared
	private float timer;
	//forece field audio component
	private AudioSource myAudio;
	public enum State{INVISIBLE,APPEAR, IDLE, DISAPPEAR};
	private State myState; 
	private Animator myAnim;

	void Start () 
	{
		myAnim = this.GetComponent<Animator>();
		myAudio = this.GetComponent <AudioSource>();
		myState = State.APPEAR;
	}

	void Update () 
	{
		if(GameManager.Paused)
			return;
		//get animation states of the effects
		AnimatorStateInfo animState = myAnim.GetCurrentAnimatorStateInfo(0);

		switch(myState)
		{
		case State.APPEAR:
			if(!animState.IsTag(ANIM_APPEAR))
			{
				myAnim.SetTrigger(ANIM_APPEAR);
				// Records the start time. Example: a timer of 10 and a duration of 5 start the
				// fade once GameTimer reaches 15.
				timer = GameManager.GameTimer;
				myState = State.IDLE;
			}
			break;
		case State.DISAPPEAR:
			if(animState.IsTag(ANIM_INVISIBLE))
			{
				SoundManager.PlaySfx(SoundManager.SfxIndex.HALO_DISAPPEAR, myAudio);
				myState = State.INVISIBLE;
			}
			break;
		case State.IDLE:
			// The timer check uses its recorded start time; if that start time is still 0, the
			// halo stays idle.
			if(animState.IsTag(ANIM_IDLE) && GameManager.GameTimer-timer >= duration && timer != 0)
			{
				myAnim.SetTrigger(ANIM_DISAPPEAR);
				myState = State.DISAPPEAR;
				SoundManager.PlaySfx(SoundManager.SfxIndex.SHIELD_FADE, myAudio);
			}
			break;
		case State.INVISIBLE:break;
		}
	}

	public bool IsInvisible()
	{
		if(myState == State.INVISIBLE)
			return true;
		return false;
	}

}
