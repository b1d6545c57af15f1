/*
 * Plays the level-up banner. A caller sets myState to APPEAR, and Update then resets the scale,
 * fires the appear trigger and starts a looping level-up sound. It then waits for the animator to
 * reach its idle tag. Setting DISAPPEAR makes it trigger the exit animation, stop the sound and
 * destroy itself once the animator reports the invisible tag.
 */
using UnityEngine;

public class UILevelUp : MonoBehaviour {

	public enum State {
		INVISIBLE,
		APPEAR,
		WAIT_FOR_IDLE,
		DISAPPEAR,
		IDLE
	}

	public State myState { get; set; }

	public TextMesh newLeveltext;

	private Animator myAnim;

	/// <summary>
	/// Must run before the first Update, because only this method assigns myAnim, which Update
	/// reads.
	/// </summary>
	public void Initialize() {
		myAnim = gameObject.GetComponent<Animator>();
		myState = State.INVISIBLE;
	}

	// Update is called once per frame
	private void Update () {
		AnimatorStateInfo animStateInfo = myAnim.GetCurrentAnimatorStateInfo(0);
		switch (myState) {

		case State.APPEAR:
			// Fires only when the animator is not already in the appear-tagged state, so the
			// trigger and sound start once.
			if (!animStateInfo.IsTag(GameConstants.ANIM_STRING_UI_LEVELUP_APPEAR)) {
				transform.localScale = Vector3.one;
				myAnim.SetTrigger(GameConstants.ANIM_STRING_UI_LEVELUP_APPEAR);
				gameObject.audio.loop = true;
				SoundManager.PlaySfx(SoundManager.SfxIndex.LEVEL_UP, gameObject.audio);

				myState = State.WAIT_FOR_IDLE;
			}
			break;

		case State.WAIT_FOR_IDLE:
			if (animStateInfo.IsTag(GameConstants.ANIM_STRING_UI_LEVELUP_IDLE)) {
				myState = State.IDLE;
			}
			break;

		case State.DISAPPEAR:
			// The trigger is fired until the animator enters the disappear or invisible tag, and
			// the object is destroyed only after it reaches invisible.
			if (!animStateInfo.IsTag(GameConstants.ANIM_STRING_UI_LEVELUP_DISAPPEAR) &&
			    !animStateInfo.IsTag(GameConstants.ANIM_STRING_UI_LEVELUP_INVISIBLE)) {
				myAnim.SetTrigger(GameConstants.ANIM_STRING_UI_LEVELUP_DISAPPEAR);
			}
			else if (animStateInfo.IsTag(GameConstants.ANIM_STRING_UI_LEVELUP_INVISIBLE)) {
				gameObject.audio.Stop();
				myState = State.INVISIBLE;
				Destroy(gameObject);
			}
			break;

		case State.INVISIBLE:
			// Scale zero keeps the banner hidden for as long as it stays INVISIBLE.
			transform.localScale = Vector3.zero;
			break;
		}
	}

	public void SetText(string text) {
		newLeveltext.text = text;
	}
}
