/*
 * Runs a whirlpool's lifecycle: it waits for the appear animation to reach idle, stays for
 * lifetime seconds of game time, triggers its disappear animation and destroys itself once the
 * animator reports the invisible tag. Nothing advances while the game is paused.
 */
using UnityEngine;

public class Whirlpool : MonoBehaviour {
	
	private const string ANIM_APPEAR = "APPEAR";
	private const string ANIM_DISAPPEAR = "DISAPPEAR";
	private const string ANIM_IDLE = "IDLE";
	private const string ANIM_INVISIBLE = "INVISIBLE";

	public enum State {
		APPEAR,
		IDLE,
		DISAPPEAR,
		INVISIBLE
	}

	private Animator myAnim;

	public float lifetime = 5;
	private float lifeTimer;

	private AudioSource myAudio;

	private State myState;

	// Use this for initialization
	private void Start () {
		myState = State.APPEAR;
		myAnim = GetComponent<Animator>();
		myAudio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	private void Update () {
		if (GameManager.Paused)
			return;

		AnimatorStateInfo animStateInfo = myAnim.GetCurrentAnimatorStateInfo(0);
		switch (myState) {

		case State.APPEAR:
			// The life timer starts only when the idle animation begins, so the appear animation
			// is not counted in lifetime.
			if (animStateInfo.IsTag(ANIM_IDLE)) {
				lifeTimer = GameManager.GameTimer;
				myState = State.IDLE;
			}
			break;

		case State.IDLE:
			if (GameManager.GameTimer - lifeTimer >= lifetime) {
				myAnim.SetTrigger(ANIM_DISAPPEAR);
				myState = State.DISAPPEAR;
			}
			break;

		case State.DISAPPEAR:
			if (animStateInfo.IsTag(ANIM_INVISIBLE)) {
				myState = State.INVISIBLE;
			}
			break;

		case State.INVISIBLE:
			// Destruction happens one frame after the invisible tag is seen.
			Destroy (gameObject);
			break;
		}
	}

	private void PlaySound(SoundManager.SfxIndex i) {
		SoundManager.PlaySfx(i, myAudio);
	}
}
