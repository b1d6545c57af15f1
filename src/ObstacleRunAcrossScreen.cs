/*
 * Moves a single obstacle across the screen in a straight line along a random lane within its
 * parent's collider. Start places it beyond the entry edge, aims it beyond the opposite edge and
 * shows a warning marker just inside the entry edge. Update runs a state machine: NOTIFY waits 3
 * seconds of game time, RUN moves it to the target, and a hit from a bullet or from the player
 * with offensive power leads to DIE_START, DIE and DESTROY. Static counters record eagle obstacles
 * that were avoided, and whether a dash was active while one ran.
 */
using UnityEngine;

public class ObstacleRunAcrossScreen : MonoBehaviour {

	public GameObject notifierPrefab;
	public AudioClip defaultAudio;
	public AudioClip deathAudio;
	public GameObject hitPrefab;

	public enum DeathAnimation {
		FALL,
		STAY
	}

	public enum Direction {
		NORTH,
		EAST,
		SOUTH,
		WEST
	}

	public enum State {
		NOTIFY,
		WAIT,
		RUN,
		DIE_START,
		DIE,
		DESTROY,
	}

	public DeathAnimation myDeathAnim;
	public Direction myDirection;
	public float speed;

	State myState;
	Vector3 targetPos;
	/// <summary>
	/// World units beyond the camera edge where the obstacle starts and ends, so it appears and
	/// leaves off-screen.
	/// </summary>
	float positionMargin = 20.0f;
	float timer;
	GameObject notifierInstance;
	Rigidbody2D myRigidBody;
	Animator myAnim;
	AnimatorStateInfo aInfo;
	bool collidedWithPlayer;

	public static int countAvoidedEagle;
	public static bool questpowDashWhileEagle;
	Vector2 saveVelocity;

	void Start() {
		// The parent's collider bounds set the range of the random lane, so the parent needs a 2D
		// collider.
		Collider2D areaCollider = transform.parent.gameObject.collider2D;
		Camera cameraMain = Camera.main;
		
		myState = State.NOTIFY;
		Vector3 bottomLeft = cameraMain.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, cameraMain.nearClipPlane));
		Vector3 bottomRight = cameraMain.ViewportToWorldPoint(new Vector3(1.0f, 0.0f, cameraMain.nearClipPlane));
		Vector3 topRight = cameraMain.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, cameraMain.nearClipPlane));
		float screenWidthX = (bottomRight - bottomLeft).magnitude;
		float screenHeightY = (topRight - bottomRight).magnitude;
		float randomPosition;
		Vector3 notifierPos = Vector3.zero;
		
		switch(myDirection) {
		case Direction.EAST:
			randomPosition = Random.Range(areaCollider.bounds.min.y,areaCollider.bounds.max.y);
			// For EAST the obstacle enters from the left: it starts 20 units left of the view,
			// ends 20 units right of it, and the marker sits 0.65 units inside the left edge at
			// the same height.
			notifierPos = new Vector3(bottomLeft.x + 0.65f, randomPosition, 0.0f);
			transform.position = new Vector3(bottomLeft.x - positionMargin, randomPosition, 0.0f);
			targetPos = new Vector3(topRight.x + positionMargin, transform.position.y, transform.position.z);
			break;
		case Direction.WEST:
			randomPosition = Random.Range(areaCollider.bounds.min.y,areaCollider.bounds.max.y);
			notifierPos = new Vector3(topRight.x - 0.65f, randomPosition, 0.0f);
			transform.position = new Vector3(topRight.x + positionMargin, randomPosition, 0.0f);
			targetPos = new Vector3(bottomLeft.x - positionMargin, transform.position.y, transform.position.z);
			break;
		case Direction.NORTH:
			randomPosition = Random.Range(areaCollider.bounds.min.x,areaCollider.bounds.max.x);
			notifierPos = new Vector3(randomPosition, bottomLeft.y + 0.65f, 0.0f);
			transform.position = new Vector3(randomPosition, bottomLeft.y - positionMargin, 0.0f);
			targetPos = new Vector3(transform.position.x, topRight.y + positionMargin, transform.position.z);
			break;
		case Direction.SOUTH:
			randomPosition = Random.Range(areaCollider.bounds.min.x,areaCollider.bounds.max.x);
			notifierPos = new Vector3(randomPosition, topRight.y - 0.65f, 0.0f);
			transform.position = new Vector3(randomPosition, topRight.y + positionMargin, 0.0f);
			targetPos = new Vector3(transform.position.x, bottomLeft.y - positionMargin, transform.position.z);
			break;
		}

		myRigidBody = gameObject.rigidbody2D;
		myAnim = GetComponent<Animator>();
		timer = GameManager.GameTimer;
		notifierInstance = Instantiate(notifierPrefab, notifierPos, Quaternion.identity) as GameObject;
		collidedWithPlayer = false;

		// Each new eagle resets the static quest counters, so they reflect only the latest eagle
		// run.
		if (name.Contains(GameConstants.EAGLE_OBSTACLE)) {
			countAvoidedEagle = 0;
			questpowDashWhileEagle = false;
		}
	}

	

	void Update() {
		// Velocity is captured before the first paused frame puts the body to sleep and restored
		// once on resume so motion continues where it stopped.
		if (GameManager.Paused) {
			if (!myRigidBody.IsSleeping())
				saveVelocity = myRigidBody.velocity;
			myAnim.enabled = false;
			myRigidBody.Sleep ();
			return;
		} else if (myRigidBody.IsSleeping()) {
			myRigidBody.WakeUp ();
			myRigidBody.velocity = saveVelocity;
			saveVelocity = Vector2.zero;
		}		

		myAnim.enabled = true;
		aInfo = myAnim.GetCurrentAnimatorStateInfo(0);

		switch (myState) {
		case State.RUN:
		{
			// Scroll speed is added so the obstacle keeps pace with the scrolling world; e.g.
			// speed 4 plus scroll 2 moves 6 units per second.
			float myRunSpeed = speed + GameManager.ScrollSpeed;
			transform.position = Vector3.MoveTowards(transform.position, targetPos, myRunSpeed * Time.deltaTime);
			if (PlayerCharacter.activePowDash)
			{
				questpowDashWhileEagle = true;
			}
			// A 0.1 threshold ends the run before MoveTowards reaches the target exactly; the
			// position snaps to it before DESTROY.
			if (Vector3.Distance(transform.position, targetPos) < 0.1f) {
				transform.position = targetPos;
				myState = State.DESTROY;
				if (!collidedWithPlayer && name.Contains(GameConstants.EAGLE_OBSTACLE) ) {
					countAvoidedEagle++;
				}
			}
		}
			break;
		case State.DESTROY:
		{
			Destroy (gameObject);
			// Clears the dash flag that RUN set, since the eagle that caused it is gone.
			questpowDashWhileEagle = false;
		}
			break;
		case State.DIE_START:
		{
			// The trigger fires every frame until the Animator reports a state tagged with the die
			// string; only then does the death setup run once.
			if (!aInfo.IsTag(GameConstants.ANIM_STRING_PLAYER_DIE)) {
				myAnim.SetTrigger (GameConstants.ANIM_STRING_PLAYER_DIE);
			} else {
				if (name.Contains(GameConstants.EAGLE_OBSTACLE) ) {
					PlayerCharacter.questpowDashKillEagle++;
				}

				switch(myDeathAnim) {
				case DeathAnimation.FALL:
					collider2D.enabled = false;
					myRigidBody.isKinematic = false;
					// An impulse of minus the body's mass changes velocity by one unit per second
					// downward; gravity then drops the now non-kinematic body.
					myRigidBody.AddForce(Vector2.up * -myRigidBody.mass, ForceMode2D.Impulse);
					gameObject.audio.clip = deathAudio;
					gameObject.audio.Play ();
					myState = State.DIE;
					break;
				default:
					myState = State.DIE;
					break;
				}
			}
		}
			break;
		case State.DIE:
		{
			// A fixed box of 30 world units, not the camera view, decides when a falling body has
			// left and can be destroyed.
			if (transform.position.x < -30.0f || transform.position.x > 30.0f || transform.position.y < -30.0f || transform.position.y > 30.0f) {
				myState = State.DESTROY;
			}
		}
			break;
		case State.NOTIFY:
		{
			// A warning still in NOTIFY is dropped when the game leaves its normal state, so no
			// obstacle starts running.
			if (GameManager.myState != GameManager.State.NORMAL) {
				myState = State.DESTROY;
				Destroy (notifierInstance);
				return;
			}

			if (GameManager.GameTimer - timer > 3.0f) {
				myState = State.RUN;
				Destroy (notifierInstance);
			}
		}
			break;
		default:
		{
			// nothing
		}
			break;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		string tag = other.tag;

		// Entering the obstacle area plays the default sound only when one is set.
		if (tag == GameConstants.TAG_OBSTACLE_AREA && defaultAudio != null) {
			gameObject.audio.clip = defaultAudio;
			gameObject.audio.Play ();
		} else if (tag == GameConstants.TAG_PLAYER) {
			collidedWithPlayer = true;
			// The hit is recorded in every case, which stops the eagle from counting as avoided;
			// only a player with offensive power above zero destroys the obstacle.
			if (other.GetComponent<PlayerCharacter>().OffensivePower > 0) {
				gameObject.audio.clip = SoundManager.Sfx (SoundManager.SfxIndex.SHIELD_DAMAGE);
				gameObject.audio.Play ();
				myState = State.DIE_START;
			}
		} else if (tag == GameConstants.TAG_PLAYER_BULLET) {
			// A bullet always destroys the obstacle and is itself removed after a hit effect
			// spawns at its position.
			Instantiate (hitPrefab, other.transform.position, Quaternion.identity);
			Destroy (other.gameObject);
			myState = State.DIE_START;
		}
	}
}
