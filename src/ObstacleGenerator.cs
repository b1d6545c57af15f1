/*
 * Spawns batches of obstacles from random prefabs once the score and level thresholds are met,
 * then waits 30 seconds of game time before it may spawn again. Each batch raises an internal
 * level counter that sets batch size and spawn chance, and it runs only while the game is in its
 * normal state and not paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleGenerator : MonoBehaviour {

	public List<GameObject> obsPrefabs;
	public int startsAtScore;
	public int startsAtLevel;

	int probability;
	float timer;
	float interval;
	int maxPerBatch;
	int level;
	State myState;

	public static int ObstacleCount;

	public enum State {
		WAIT_TIME,
		GENERATE
	}

	void Start() {
		level = 1;
		maxPerBatch = 1;
		probability = 50;
		myState = State.GENERATE;
		ObstacleCount = 0;
	}

	void Update() {
		if (GameManager.myState != GameManager.State.NORMAL)
			return;

		if (GameManager.Paused)
			return;

		switch (myState) {
		case State.GENERATE:
			if (GameManager.Score >= startsAtScore && GameManager.Level >= startsAtLevel) {
				// Random.Range on ints excludes 100, so each frame draws 1 to 99; with probability
				// 50, 50 of 99 values pass.
				if (Random.Range(1,100) <= probability) {
					// The counter starts at 1, so the first batch holds one obstacle; level 5
					// gives batches of 4 at 25, and later levels keep those values.
					if (level == 2) {
						maxPerBatch = 2;
					} else if (level == 3) {
						maxPerBatch = 3;
						probability = 15;
					} else if (level == 4) {
						maxPerBatch = 3;
						probability = 20;
					} else if (level == 5) {
						maxPerBatch = 4;
						probability = 25;
					}
					
					for (int i = 0; i < maxPerBatch; i++) {
						int obsIndex = Random.Range(0, obsPrefabs.Count);
						GameObject obstacle = Instantiate(obsPrefabs[obsIndex],Vector3.down * 22,Quaternion.identity) as GameObject;
						obstacle.transform.parent = this.transform;	
					}
					// Set to the size of the newest batch, not a running total.
					ObstacleCount = maxPerBatch;
					myState = State.WAIT_TIME;
					timer = GameManager.GameTimer;
					level++;
				}
			}
			break;
		case State.WAIT_TIME:
			if (GameManager.GameTimer - timer > 30.0f) {
				timer = 0.0f;
				myState = State.GENERATE;
			}
			break;
		}
	}
}
