/*
 * Drives the end-of-game panel. Activate starts a sequence in which Update sets the title text,
 * counts the shown score up to GameManager.Score with a beep per point, plays up to three star
 * animations by score threshold and highlights a matched or beaten high score. Initialize must run
 * first, because Update reads the animators it caches. The panel then holds in WAIT_GAME_MANAGER
 * until Show sets IDLE, where the buttons appear and presses are stored in Value for the caller.
 */
using UnityEngine;

public class WindowGameOver : MonoBehaviour {

	public enum Message {
		NONE,
		RETRY,
		LEADERBOARD,
		FACEBOOK_SHARE
	}
	public Message Value { get; set;}
	public bool IsSuccessful { get; set;}
	public Button retryButton;
	public Button nextButton;
	public Button leaderboardsButton;
    public Button facebookShareButton;
	public TextMesh GameOverText;
	public TextMesh scoreText;
	public TextMesh highscoreText;
	public TextMesh highscoreLabel;
	public Animator Star1;
	public Animator Star2;
	public Animator Star3;
	public int starsCount = 1;
		

	public enum State {
		INVISIBLE,
		APPEAR,
		COUNT_SCORE,
		COUNT_STARS,
		WAIT_GAME_MANAGER,
		IDLE
	}
	public State myState;

	private float scoreTextDelayStart;
	private float scoreTextDelayInterval;	
	

	private long score = 0;
		
	private Animator animHighScoreText;
	private AnimatorStateInfo aInfoHighscoreText;
	private Animator animHighScoreLabel;
	private AnimatorStateInfo aInfoHighscoreLabel;
	
	private bool playOnce;
	
	private bool playStarSfx1;
	private bool playStarSfx2;
	private bool playStarSfx3;

	
	/// <summary>
	/// Resets the counters and the once-only sound flags for a new run.
	/// </summary>
	public void Initialize () {
		
		myState = State.INVISIBLE;
		Value = Message.NONE;		
		
		scoreTextDelayStart = Time.time;
		score = 0;
		scoreTextDelayInterval = 0.5f;
		
		animHighScoreText = highscoreText.gameObject.GetComponent<Animator>();
		animHighScoreLabel = highscoreLabel.gameObject.GetComponent<Animator>();
		playOnce = true;
		
		playStarSfx1 = true;
		playStarSfx2 = true;
		playStarSfx3 = true;

		IsSuccessful = false;

	}
	
	public void Activate () {
		myState = State.APPEAR;
		transform.localScale = new Vector3(1f, 1f, 1f);

		SoundManager.PlaySfx(SoundManager.SfxIndex.DRUMROLL);
		
		nextButton.SetActive(false);
		retryButton.SetActive(false);
		leaderboardsButton.SetActive(false);
		facebookShareButton.SetActive(false);

		gameObject.SetActive(true);
	}

	public void Deactivate () {
		Hide ();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A zero scale hides the panel while its object stays active and Update keeps running.
	/// </summary>
	public void Hide () {
		myState = State.INVISIBLE;
		transform.localScale = new Vector3(0f, 0f, 0f);
	}

	public void Show () {
		myState = State.IDLE;
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	void Update () {
		aInfoHighscoreText = animHighScoreText.GetCurrentAnimatorStateInfo(0);
		aInfoHighscoreLabel = animHighScoreLabel.GetCurrentAnimatorStateInfo(0);
		
		switch (myState) {

		// Resets the three buttons' Status on every frame the panel is hidden.
		case State.INVISIBLE:
			retryButton.Status = false;
			leaderboardsButton.Status = false;
            facebookShareButton.Status = false;
			break;
		
		case State.APPEAR:
			
			scoreTextDelayStart = Time.time;
			myState = State.COUNT_SCORE;

			highscoreText.text = GameManager.HighScore.ToString();

			GameOverText.text = StringTable.StringById(StringTable.STRING_ID.TXT_GAME_OVER);
			// An empty lookup falls back to the literal English title. A successful run then
			// replaces it with the congratulations text, which has its own fallback.
			if (GameOverText.text.Length == 0) {
				GameOverText.text = "Game Over";
			}	

			if (IsSuccessful) {
				GameOverText.text = StringTable.StringById(StringTable.STRING_ID.TXT_CONGRATULATIONS);
				if (GameOverText.text.Length == 0) {
					GameOverText.text = "Congratulations";
				}		
			}
			

			break;
	
		case State.COUNT_SCORE:
			
			// The first tick waits 0.5 s and later ticks 0.01 s. Since Update runs once per frame,
			// that is at most one point per frame, so 600 points take about 10 s at 60 fps. The
			// text shows the value before incrementing: for a score of 3, the ticks show 0, 1, 2,
			// 3, and the tick showing 3 moves on to COUNT_STARS.
			if ((Time.time - scoreTextDelayStart) > scoreTextDelayInterval) {
				scoreTextDelayStart = Time.time;	
				scoreTextDelayInterval = 0.01f;
				scoreText.text = score.ToString();
				if (score < GameManager.Score) {
					score++;
					SoundManager.PlaySfx(SoundManager.SfxIndex.BEEP1);
					
					if (score > GameManager.HighScore) {
						highscoreText.text = score.ToString();	
					}
				}
				else {
					myState = State.COUNT_STARS;
				}
			}
			break;

		case State.COUNT_STARS:

			// Star 1 is given regardless of score. The sound flags stop repeats on frames where
			// the animator still reports the empty tag after SetTrigger. The rating in PlayerPrefs
			// is rewritten each frame with the star count reached so far.
			if (Star1.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_REWARDSTAR_EMPTY))  {

				PlayerPrefs.SetInt(GameConstants.QUEST_RATING, 1);
                Star1.SetTrigger(GameConstants.ANIM_STRING_REWARDSTAR_ENTRY);
                if (playStarSfx1) {
                    playStarSfx1 = false;
                    SoundManager.PlaySfx(SoundManager.SfxIndex.STAR1);
                }
			}

			// Each next star waits for the previous star's full animation. A score below its
			// threshold ends counting there; for example, a score between SCORE_STAR2 and
			// SCORE_STAR3 stops after two stars.
			if (Star1.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_REWARDSTAR_FULL)) {
				if (GameManager.Score >= GameConstants.SCORE_STAR2) {
					starsCount = 2;
					PlayerPrefs.SetInt(GameConstants.QUEST_RATING, 2);

					if (Star2.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_REWARDSTAR_EMPTY))  {
                        Star2.SetTrigger(GameConstants.ANIM_STRING_REWARDSTAR_ENTRY);
                        if (playStarSfx2) { 
                            playStarSfx2 = false;
                            SoundManager.PlaySfx(SoundManager.SfxIndex.STAR2);
                        }
					}
				}
				else {
					myState = State.WAIT_GAME_MANAGER;	
				}
			}
			
			if (Star2.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_REWARDSTAR_FULL)) {
				if (GameManager.Score >= GameConstants.SCORE_STAR3) {
					starsCount = 3;
					PlayerPrefs.SetInt(GameConstants.QUEST_RATING, 3);

					if (Star3.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_REWARDSTAR_EMPTY))  {
                        Star3.SetTrigger(GameConstants.ANIM_STRING_REWARDSTAR_ENTRY);
                        if (playStarSfx3) {
                          playStarSfx3 = false;
                          SoundManager.PlaySfx(SoundManager.SfxIndex.STAR3);
                          SoundManager.PlaySfx(SoundManager.SfxIndex.CHEER);
                        }
					}
				}
				else {
					myState = State.WAIT_GAME_MANAGER;	
				}
			}

			if (Star3.GetCurrentAnimatorStateInfo(0).IsTag(GameConstants.ANIM_STRING_REWARDSTAR_FULL)) {
				myState = State.WAIT_GAME_MANAGER;
			}
			break;		
			
		case State.WAIT_GAME_MANAGER:
			// Here score equals GameManager.Score, so a tie with the stored high score also
			// counts. The cheer plays once via playOnce. Highlight triggers fire only while the
			// animators are not already in the highlight state.
			if (score >= GameManager.HighScore) {
				if (playOnce) {
					SoundManager.PlaySfx(SoundManager.SfxIndex.CHEER);
					playOnce = false;
				}
				if (!aInfoHighscoreText.IsTag(GameConstants.ANIM_STRING_HIGHSCORETEXT_HIGHLIGHT)) {
					animHighScoreText.SetTrigger(GameConstants.ANIM_STRING_HIGHSCORETEXT_HIGHLIGHT);	
				}
				if (!aInfoHighscoreLabel.IsTag(GameConstants.ANIM_STRING_HIGHSCORETEXT_HIGHLIGHT)) {
					animHighScoreLabel.SetTrigger(GameConstants.ANIM_STRING_HIGHSCORETEXT_HIGHLIGHT);	
				}
			}
			break;					
		
		case State.IDLE:
			// Retry and next both produce RETRY; IsSuccessful decides which one is shown. The
			// leaderboard and share buttons appear only while SocialPlatform.CheckInternet returns
			// true.
			if (IsSuccessful) {
				retryButton.SetActive(false);
				nextButton.SetActive(true);
			}
			else {
				retryButton.SetActive(true);	
			}
			if (SocialPlatform.CheckInternet()) {
				leaderboardsButton.SetActive(true);
				facebookShareButton.SetActive(true);
			}
			if (retryButton.GetStatus(true) || nextButton.GetStatus(true)) {
				Value = Message.RETRY;
			}
			else if (leaderboardsButton.GetStatus(true)) {
				Value = Message.LEADERBOARD;
			}
			else if (facebookShareButton.GetStatus(true)) {
				Value = Message.FACEBOOK_SHARE;
			}
			break;	
		}
	}
}
