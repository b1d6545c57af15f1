/*
 * Keeps two shared countdowns in whole seconds for free coins and free gems. They are loaded from
 * save data on Start, reduced once per accumulated second in Update, and restarted by the static
 * Start methods.
 */
using UnityEngine;

public class VideoOfferwallTimer : MonoBehaviour {

	private static int freeCoinTimer;
	private static int freeGemTimer;

	private float deltaTimer;

	// Use this for initialization
	void Start () {
		freeCoinTimer = GameManager.myGameSaveData.GetOfferwallTimerCoins();
		freeGemTimer = GameManager.myGameSaveData.GetOfferwallTimerGems();
	}
	
	// Update is called once per frame
	void Update () {
		deltaTimer += Time.deltaTime;
		if (deltaTimer >= 1f) {
			// Resetting to zero drops any fraction over one second.
			deltaTimer = 0;
			// Each timer stops at -1: a value of 0 still decrements once, then stays there.
			if (freeCoinTimer >= 0)
				freeCoinTimer--;
			if (freeGemTimer >= 0)
				freeGemTimer--;
		}
	}

	public static void StartFreeCoinCountdown() {
		freeCoinTimer = GameConstants.OFFERWALL_TIMER_THRESHOLD;
	}

	public static void StartFreeGemCountdown() {
		freeGemTimer = GameConstants.OFFERWALL_TIMER_THRESHOLD;
	}

	public static int  GetFreeCoinTimer() {
		return freeCoinTimer;
	}

	public static int  GetFreeGemTimer() {
		return freeGemTimer;
	}
}
