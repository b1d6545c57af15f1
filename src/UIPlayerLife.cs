/*
 * Mirrors the player's life with a row of hearts and can convert the remaining hearts into score.
 * In IDLE it watches player.life and hides the heart at the new life index whenever life drops.
 * LifeToScore starts a loop that makes one heart disappear, waits until that heart's GameObject is
 * inactive, then adds 10 points and plays a sound before moving to the next one. RestoreLife
 * refills both the player and the hearts.
 */
using UnityEngine;

public class UIPlayerLife : MonoBehaviour {

	public enum State {
		IDLE,
		CONSUME,
		WAIT_CONSUMPTION,
		FINISHED
	}

	public Heart[] hearts;
	public PlayerCharacter player;
	public State myState;

	int lifeRemembered;
	int consumeIndex;

	// Use this for initialization
	void Start () {
		lifeRemembered = GameConstants.PLAYER_MAX_LIFE;
		myState = State.IDLE;
	}
	
	// Update is called once per frame
	void Update () {
		switch (myState) {
		case State.IDLE:
			// Life values equal to the maximum are ignored, so refills do not hide a heart. For
			// example, a drop from 3 to 2 hides hearts[2].
			if (lifeRemembered != player.life && player.life != GameConstants.PLAYER_MAX_LIFE) {
				lifeRemembered = player.life;
				hearts[lifeRemembered].SetState(Heart.State.DISAPPEAR);
				if (lifeRemembered <= 0)
					myState = State.FINISHED;
			}
			// Keeps the next heart to consume one below the remembered life, so score conversion
			// starts from the highest remaining heart.
			consumeIndex = lifeRemembered - 1;
			break;

		case State.CONSUME:
			if (consumeIndex >= 0) {
				hearts[consumeIndex].SetState(Heart.State.DISAPPEAR);
				myState = State.WAIT_CONSUMPTION;
			}
			else {
				myState = State.FINISHED;
			}
			break;

		case State.WAIT_CONSUMPTION:
			// Advances only after the heart has turned its own GameObject off, so each heart is
			// scored once and in order.
			if (!hearts[consumeIndex].gameObject.activeSelf) {
				GameManager.IncrementScore(10);
				SoundManager.PlaySfx(SoundManager.SfxIndex.COLLECTIBLE1);
				consumeIndex--;
				myState = State.CONSUME;
			}
			break;
		}
	}

	public void LifeToScore() {
		myState = State.CONSUME;
	}

	public void RestoreLife() {
		player.life = GameConstants.PLAYER_MAX_LIFE;
		for (int i=0; i< GameConstants.PLAYER_MAX_LIFE; ++i) {
			hearts[i].gameObject.SetActive(true);
			hearts[i].SetState(Heart.State.APPEAR);
		}
		lifeRemembered = player.life;
		consumeIndex = player.life - 1;
		myState = State.IDLE;
	}
}
