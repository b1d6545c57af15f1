/*
 * Runs the comic scene as a three-state machine timed by the screen tint animator. It waits for
 * the fade from black to end, then shows the comic picked by MapSelection.comicIndex. When that
 * comic reports CLOSE, it fades to black, and once the screen is covered it restores the music
 * volume and loads mapselect.
 */
using UnityEngine;

public class ComicsScene : MonoBehaviour {
	
	private enum State {
		FADEIN,
		IDLE,
		FADEOUT
	};
	
	public ComicsManager[] comics;
	public Animator screenTint;
	
	private State myState;
	private int comicIndex;
	private string nextMap;
	
	private void Start() {
		comicIndex = MapSelection.comicIndex;
		screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_OUT_BLACK);
		nextMap = string.Empty;
		myState = State.FADEIN;
		
		MusicManager.VolumeDown(0.5f);
	}
	
	private void Update() {
		AnimatorStateInfo info = screenTint.GetCurrentAnimatorStateInfo(0);
		switch(myState) {
		case State.FADEIN:
			if(info.IsTag(GameConstants.ANIM_STRING_SCREENTINT_INVISIBLE)) {
				// comicIndex must be a valid index into comics.
				comics[comicIndex].gameObject.SetActive(true);
				myState = State.IDLE;
			}
			break;
			
		case State.IDLE:
			if(comics[comicIndex].GetMessage(ComicsManager.Message.CLOSE)) {
				screenTint.SetTrigger(GameConstants.ANIM_STRING_SCREENTINT_FADE_IN_BLACK);
				nextMap = "mapselect";
				myState = State.FADEOUT;
			}
			break;
			
		case State.FADEOUT:
			if(info.IsTag(GameConstants.ANIM_STRING_SCREENTINT_COVER_SCREEN_BLACK)) {
				MusicManager.VolumeNormalize();
				Application.LoadLevel(nextMap);
			}
			break;
		}
	}
}
