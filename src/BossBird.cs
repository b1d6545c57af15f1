/*
 * A boss enemy is driven by a per-frame state machine in Update. It stays hidden until enough
 * trees have passed, flies to its start point and plays an intro, then idles while RunAI picks
 * attacks by HP phase. Each attack runs ATTACK_BEGIN (prep animation), ATTACK_WAIT (until
 * canExecuteAttack is set), ATTACK (spawns projectiles, lunges or starts the rain), ATTACK_END,
 * BACK_TO_POSITION and then IDLE again. A pending hit overrides any state with DAMAGE, where
 * CheckHP can switch to DIE; the defeat is stored in PlayerPrefs once the body drops below the
 * screen. Many steps also set quest flags on GameManager.
 */
using UnityEngine;
using System;

public class BossBird : Boss {

	/// <summary>
	/// NONE means no attack was chosen; RunAI offers different subsets of these moves in each
	/// phase.
	/// </summary>
	public enum AttackMoves : int {
		NONE, MELEE, PROJECTILE_T1, PROJECTILE_T2, PROJECTILE_T3, PROJECTILE_T4, PROJECTILE_T5, WHIRLPOOL1, WHIRLPOOL2, RAIN_OF_BLADES, COUNT
	}

	/// <summary>
	/// Update runs the switch case matching the current value once per frame.
	/// </summary>
	public enum State : int {
		INVISIBLE, GO_TO_INITIAL_POS, INTRO, IDLE, GRAVITATE_TO_PLAYER, DAMAGE, ATTACK_BEGIN, ATTACK_WAIT, ATTACK, ATTACK_MELEE, ATTACK_END, ATTACK_RAIN_START, ATTACK_RAIN, BACK_TO_POSITION, DIE, DIE_END
	}

	/// <summary>
	/// These strings are Animator trigger names, and IDLE, DAMAGE and INTRO_END are also checked as
	/// state tags on layer 0, so they must match the controller.
	/// </summary>
	private const string ANIM_IDLE = "IDLE";
	private const string ANIM_DAMAGE = "DAMAGE";
	private const string ANIM_MELEE_PREP = "MELEE PREP";
	private const string ANIM_MELEE = "MELEE";
	private const string ANIM_LAUNCH_PROJECTILE = "LAUNCH_PROJECTILE";
	private const string ANIM_TAIL_PROJECTILE = "TAIL PROJECTILE";
	private const string ANIM_WHIRLPOOL_PREP = "WHIRLPOOL PREP";
	private const string ANIM_RAIN_PREP = "RAIN PREP";
	private const string ANIM_INTRO = "INTRO";
	private const string ANIM_INTRO_END = "INTRO_END";
	private const string ANIM_DIE = "DIE";

	public Transform meleeTarget;
	/// <summary>
	/// RunAI picks one of these at random in phase 2; indices 0, 1 and 2 stay 30, 20 and 10 seconds
	/// before the next move.
	/// </summary>
	public Transform[] positionsPhase2;
	public Transform[] positionsPhase3;
	public Transform positionRainofBlades;
	/// <summary>
	/// Two points: rain blades spawn at an x between the first point's x plus 1 and plus the
	/// distance between the points.
	/// </summary>
	public Transform[] rainSpawnBounds;
	/// <summary>
	/// projectileSource1 is the spawn point for whirlpools; projectileSource2 is the spawn point
	/// for the T4 and T5 blades.
	/// </summary>
	public Transform projectileSource1;
	public Transform projectileSource2;
	public GameObject projectile1Prefab;
	public GameObject projectile2Prefab;
	public GameObject whirlpoolPrefab1;
	public GameObject whirlpoolPrefab2;

	/// <summary>
	/// Snapshots of the player's life and the boss's HP taken in ATTACK_BEGIN; the life is taken
	/// again while flying to the rain position.
	/// </summary>
	public int questCounterHeart = 0;
	public int questHPAtAttackStart = 0;

	/// <summary>
	/// Holds the last instantiated object, only long enough to fetch its projectile component.
	/// </summary>
	private GameObject spawned;
	
	/// <summary>
	/// Chosen by RunAI and cleared to NONE at the start of each RunAI call and in DAMAGE;
	/// ATTACK_BEGIN, ATTACK and ATTACK_END branch on it.
	/// </summary>
	private AttackMoves myAttackMoves;
	/// <summary>
	/// Counts volleys in the current rain; reset on reaching the rain position, and the rain ends
	/// after 5.
	/// </summary>
	private int rainCounter = 0;
	private float attackTolerance = 0;

	public State myState;
	private Transform myTransform;

	// Use this for initialization
	void Start () {

		base.Start();

		myState = State.INVISIBLE;
		// Passed to every projectile and used to sign the target x of aimed blades.
		direction = -1;
		myTransform = transform;

		// Loads the stored defeat count so the next defeat increments it rather than restarting at
		// 1.
		DieCount = PlayerPrefs.GetInt(GameConstants.QUEST_BEAT_RAZORWINGS, 0);
	}
	
	void Update () {

		// Disabling the Animator freezes animations while paused, and the return skips the whole
		// state machine.
		if(GameManager.Paused) {
			myAnim.enabled = false;
			return;
		} else {
			myAnim.enabled = true;
		}

		AnimatorStateInfo info = myAnim.GetCurrentAnimatorStateInfo(0);
		AnimatorStateInfo infoThru = myAnim.GetCurrentAnimatorStateInfo(1);

		// Takes precedence over every state, including DIE; the DAMAGE case clears the flag again.
		if(isDamaged) {
			myState = State.DAMAGE;
		}

		switch (myState) {

		case State.DIE:

			// CheckHP made the body dynamic with an upward push; once it is below screenP1.y the
			// new count is stored and the boss is deactivated.
			if(myTransform.position.y < screenP1.y) { //offscreen
				PlayerPrefs.SetInt(GameConstants.QUEST_BEAT_RAZORWINGS, ++DieCount);
				gameObject.SetActive(false);
				GameManager.myState = GameManager.State.ESCAPE_SPECIAL;
			}

			break;

		case State.INVISIBLE:

			// Appears after more than 10 trees and shows the HP bar.
			if(GameManager.TreesPassed > 10) {

				myState = State.GO_TO_INITIAL_POS;
				hpBarUI.myState = HPBar.State.APPEAR;
			}

			break;

		case State.GO_TO_INITIAL_POS:

			GravitateToTarget( 6f, currentDefaultPos.position);
			
			// GravitateToTarget reports arrival only at exact equality, so this uses a small
			// threshold and snaps the position.
			if(Vector2.Distance(currentDefaultPos.position, myTransform.position) <= 0.001f) {
				myTransform.position = currentDefaultPos.position;
				myAnim.SetTrigger(ANIM_INTRO);
				myState = State.INTRO;
			}

			break;

		case State.INTRO:

			if(info.IsTag(ANIM_INTRO_END)) {

				// Starts the phase 2 and 3 relocation timer when the intro ends.
				positionChangeTimer = GameManager.GameTimer;
				GoIdle();
			}

			break;

		case State.ATTACK_BEGIN:

			// Colliders are off during the prep, and ignorePlayerSpeed stops a dashing player from
			// being chased.
			DisableColliders();
			ignorePlayerSpeed = true;

			questCounterHeart = playerCharacter.life;
			questHPAtAttackStart = HP;

			if(myAttackMoves == AttackMoves.PROJECTILE_T1 || myAttackMoves == AttackMoves.PROJECTILE_T2 || myAttackMoves == AttackMoves.PROJECTILE_T3) {

				myAnim.SetTrigger(ANIM_LAUNCH_PROJECTILE);

				
			} else if(myAttackMoves == AttackMoves.PROJECTILE_T4 || myAttackMoves == AttackMoves.PROJECTILE_T5) {

				GameManager.questCounterShieldUsedOnWhiteFeatherblades++;
				
				// Forces the IDLE trigger first when not already in an IDLE-tagged state, then
				// queues the tail animation.
				if(!info.IsTag(ANIM_IDLE)) {
					myAnim.SetTrigger(ANIM_IDLE);
				}
				myAnim.SetTrigger(ANIM_TAIL_PROJECTILE);

			} else if(myAttackMoves == AttackMoves.WHIRLPOOL1 || myAttackMoves == AttackMoves.WHIRLPOOL2) {

				myAnim.SetTrigger(ANIM_WHIRLPOOL_PREP);
				
			} else if(myAttackMoves == AttackMoves.RAIN_OF_BLADES) {

				myAnim.SetTrigger(ANIM_RAIN_PREP);

			} else if(myAttackMoves == AttackMoves.MELEE) {

				myAnim.SetTrigger(ANIM_MELEE_PREP);
				GameManager.questLastHeartCountMelee = playerCharacter.life;
			}

			// Every move leaves for ATTACK_WAIT in the same frame it was prepared.
			myState = State.ATTACK_WAIT;

			break;

		case State.ATTACK_WAIT:

			// Set by NotifyCanExecuteAttack; DAMAGE clears it, so a hit during the prep cancels
			// the attack.
			if(canExecuteAttack) {
				myState = State.ATTACK;
			}

			break;

		case State.ATTACK_MELEE:

			if(playerCharacter.myState == PlayerCharacter.State.DIVE_TRAVEL) {

				GameManager.questIsDiveDuringClaw = true;
			}

			if(playerCharacter.myState == PlayerCharacter.State.KICK_TRAVEL) {

				GameManager.questIsDashDuringClaw = true;
			}

			// targetPos was fixed once in ATTACK, so the lunge goes to where the player was, at
			// scroll speed plus 4.
			if(GravitateToTarget(GameManager.ScrollSpeed + 4, targetPos)) {
				canExecuteAttack = false;
				attackTimer = GameManager.GameTimer;

				myAnim.SetTrigger(ANIM_IDLE);
				myState = State.ATTACK_END;
			}

			break;

		case State.ATTACK_RAIN_START:

			// Overwritten each frame until the rain position is reached.
			questCounterHeart = playerCharacter.life;

			if(GravitateToTarget(15, targetPos)) {
				canExecuteAttack = false;
				attackTimer = GameManager.GameTimer;

				myAnim.SetTrigger(ANIM_IDLE);
				myState = State.ATTACK_RAIN;
				rainCounter = 0;
			}

			break;

		case State.ATTACK_RAIN:

			// Fires a volley every 2 seconds, the first one 2 seconds after arrival;
			// Random.Range(4,11) on ints gives 4 to 10 blades.
			if(GameManager.GameTimer - attackTimer >= 2f) {

				int numberOfProjectiles = UnityEngine.Random.Range(4,11);

				for(int i = 0; i < numberOfProjectiles; i++) {

					float y = screenP1.y - 10;

					// This is the 3D distance, so any height difference between the bounds widens
					// the range; bounds at x 0 and 12 on one line give x from 1 to 12.
					float distance = Vector3.Distance(rainSpawnBounds[0].position, rainSpawnBounds[1].position);

					float x = rainSpawnBounds[0].position.x + UnityEngine.Random.Range(1f, distance);

					Vector3 source = new Vector3(x, base.transform.position.y);

					spawned = Instantiate(projectile2Prefab, source, Quaternion.identity) as GameObject;
					ProjectileStraight p = spawned.GetComponent<ProjectileStraight>();
					// The target shares the spawn x and lies 10 below screenP1.y, so each blade
					// travels straight down.
					p.SetTarget(new Vector3(x, y));
					p.SetSpeed(UnityEngine.Random.Range(8f, 13f));
					p.SetDirection(direction);
				}
					
				rainCounter++;

				// After the fifth volley ATTACK_END waits for the IDLE tag already triggered on
				// arrival.
				if(rainCounter >= 5) {
					myState = State.ATTACK_END;
				}

				attackTimer = GameManager.GameTimer;

			}

			break;

		case State.ATTACK:

			if(myAttackMoves == AttackMoves.MELEE) {

				// Colliders are enabled so the lunge can touch the player, and the target is the
				// player's position in this frame.
				EnableColliders();
				targetPos = playerCharacter.transform.position;
				myAnim.SetTrigger(ANIM_MELEE);
				myState = State.ATTACK_MELEE;
			
			} else if(myAttackMoves == AttackMoves.RAIN_OF_BLADES) {

				targetPos = positionRainofBlades.position;
				myState = State.ATTACK_RAIN_START;

			} else { // projectiles

				switch(myAttackMoves) {

				case AttackMoves.PROJECTILE_T1:

					// Aims past the screen edge at the player's height: with boss x 8, screenP1.x
					// -10 and direction -1, x is -18.
					float x = direction * Mathf.Abs(myTransform.position.x - screenP1.x);

					spawned = Instantiate(projectile1Prefab, myTransform.position, Quaternion.identity) as GameObject;

					ProjectileStraight p = spawned.GetComponent<ProjectileStraight>();
					// Two blades on the same path at speeds 8 and 6 arrive one after the other.
					p.SetSpeed(8);
					p.SetDirection(direction);
					p.SetTarget(new Vector3 (x, playerCharacter.transform.position.y));

					spawned = Instantiate(projectile1Prefab, myTransform.position, Quaternion.identity) as GameObject;

					p = spawned.GetComponent<ProjectileStraight>();
					p.SetSpeed(6);
					p.SetDirection(direction);
					p.SetTarget(new Vector3 (x, playerCharacter.transform.position.y));

					break;

				case AttackMoves.PROJECTILE_T2:

					// Unlike T1, these three get only speed and direction, with no target.
					spawned = Instantiate(projectile1Prefab, myTransform.position, Quaternion.identity) as GameObject;

					ProjectileStraight p2 = spawned.GetComponent<ProjectileStraight>();
					p2.SetSpeed(5);
					p2.SetDirection(direction);

					spawned = Instantiate(projectile1Prefab, myTransform.position, Quaternion.identity) as GameObject;

					p2 = spawned.GetComponent<ProjectileStraight>();
					p2.SetSpeed(5);
					p2.SetDirection(direction);

					spawned = Instantiate(projectile1Prefab, myTransform.position, Quaternion.identity) as GameObject;

					p2 = spawned.GetComponent<ProjectileStraight>();
					p2.SetSpeed(5);
					p2.SetDirection(direction);

					break;

				case AttackMoves.PROJECTILE_T3:

					float x2 = direction * Mathf.Abs(myTransform.position.x - screenP1.x);
					// Int Random.Range(-5,5) offsets each spawn by -5 to 4, and the target keeps
					// that y, giving level shots.
					Vector3 source1 = new Vector3(myTransform.position.x, myTransform.position.y + UnityEngine.Random.Range(-5, 5)); 
					spawned = Instantiate(projectile1Prefab, source1, Quaternion.identity) as GameObject;

					ProjectileStraight ps2 = spawned.GetComponent<ProjectileStraight>();
					ps2.SetTarget(new Vector3 (x2, spawned.transform.position.y)); 
					ps2.SetSpeed(10);
					ps2.SetDirection(direction);

					source1 = new Vector3(myTransform.position.x, myTransform.position.y + UnityEngine.Random.Range(-5, 5)); 
					spawned = Instantiate(projectile1Prefab, source1, Quaternion.identity) as GameObject;

					ps2 = spawned.GetComponent<ProjectileStraight>();
					ps2.SetTarget(new Vector3 (x2, spawned.transform.position.y));
					ps2.SetSpeed(10);
					ps2.SetDirection(direction);

					break;

				case AttackMoves.PROJECTILE_T4:

					// Four blades from projectileSource2 with no target: two at speed 5 and two at
					// speed 12.
					spawned = Instantiate(projectile2Prefab, projectileSource2.position, Quaternion.identity) as GameObject;

					ProjectileStraight p3 = spawned.GetComponent<ProjectileStraight>();
					p3.SetSpeed(5);
					p3.SetDirection(direction);

					spawned = Instantiate(projectile2Prefab, projectileSource2.position, Quaternion.identity) as GameObject;

					p3 = spawned.GetComponent<ProjectileStraight>();
					p3.SetSpeed(5);
					p3.SetDirection(direction);

					spawned = Instantiate(projectile2Prefab, projectileSource2.position, Quaternion.identity) as GameObject;

					p3 = spawned.GetComponent<ProjectileStraight>();
					p3.SetSpeed(12);
					p3.SetDirection(direction);

					spawned = Instantiate(projectile2Prefab, projectileSource2.position, Quaternion.identity) as GameObject;

					p3 = spawned.GetComponent<ProjectileStraight>();
					p3.SetSpeed(12);
					p3.SetDirection(direction);

					break;

				case AttackMoves.PROJECTILE_T5:

					// Three blades aimed at the player's height, one at speed 8 and two at random
					// speeds of 4 to 10 and 8 to 12.
					float x4 = direction * Mathf.Abs(myTransform.position.x - screenP1.x);

					spawned = Instantiate(projectile2Prefab, projectileSource2.position, Quaternion.identity) as GameObject;

					ProjectileStraight p4 = spawned.GetComponent<ProjectileStraight>();
					p4.SetSpeed(8);
					p4.SetDirection(direction);
					p4.SetTarget(new Vector3 (x4, playerCharacter.transform.position.y));

					spawned = Instantiate(projectile2Prefab, projectileSource2.position, Quaternion.identity) as GameObject;

					p4 = spawned.GetComponent<ProjectileStraight>();
					p4.SetSpeed(UnityEngine.Random.Range(4f, 10f));
					p4.SetDirection(direction);
					p4.SetTarget(new Vector3 (x4, playerCharacter.transform.position.y));

					spawned = Instantiate(projectile2Prefab, projectileSource2.position, Quaternion.identity) as GameObject;

					p4 = spawned.GetComponent<ProjectileStraight>();
					p4.SetSpeed(UnityEngine.Random.Range(8f, 12f));
					p4.SetDirection(direction);
					p4.SetTarget(new Vector3 (x4, playerCharacter.transform.position.y));

					break;

				case AttackMoves.WHIRLPOOL1:

					// Sets the shield flag only if the player is in BLOW at the moment the
					// whirlpool spawns.
					if(playerCharacter.myState == PlayerCharacter.State.BLOW) {

						GameManager.questIsShieldUsedOnWhirlpool = true;
					}

					Vector3 pos1 = new Vector3(projectileSource1.position.x, projectileSource1.position.y);
					spawned = Instantiate(whirlpoolPrefab1, pos1,  Quaternion.identity) as GameObject;
					ProjectileBounceAround p5 = spawned.GetComponent<ProjectileBounceAround>();
					p5.speed = 14;
					p5.hDirection = this.direction;
					p5.bounceOnShield = false;

					// Int range 0 to 1 picks either vertical direction with equal chance.
					int rnd = UnityEngine.Random.Range(0,2);

					p5.vDirection = (rnd == 0) ? 1 : -1;
						
					break;

				case AttackMoves.WHIRLPOOL2:

					if(playerCharacter.myState == PlayerCharacter.State.BLOW) {

						GameManager.questIsShieldUsedOnWhirlpool = true;
					}

					Vector3 pos2 = new Vector3(projectileSource1.position.x, projectileSource1.position.y);
					spawned = Instantiate(whirlpoolPrefab2, pos2,  Quaternion.identity) as GameObject;
					ProjectileBounceAround whirlpool = spawned.GetComponent<ProjectileBounceAround>();
					// Two whirlpools leave together in opposite vertical directions at speeds 6
					// and 4.
					whirlpool.speed = 6;
					whirlpool.hDirection = this.direction;
					whirlpool.bounceOnShield = false;
					whirlpool.vDirection = -1;

					pos2 = new Vector3(projectileSource1.position.x, projectileSource1.position.y);
					spawned = Instantiate(whirlpoolPrefab2, pos2,  Quaternion.identity) as GameObject;
					whirlpool = spawned.GetComponent<ProjectileBounceAround>();
					whirlpool.speed = 4;
					whirlpool.bounceOnShield = false;
					whirlpool.hDirection = this.direction;
					whirlpool.vDirection = 1;


					break;
				}

				// Runs once for projectile moves; attackTimer starts the cooldown that RunAI
				// measures.
				canExecuteAttack = false;
				attackTimer = GameManager.GameTimer;
				myState = State.ATTACK_END;
			}
		
			break;

		case State.ATTACK_END:

			// These flags are set again every frame until the IDLE tag appears.
			if(myAttackMoves == AttackMoves.MELEE) {

				GameManager.questIsBossPerformedClaw = true;

			} else if(myAttackMoves == AttackMoves.RAIN_OF_BLADES) {

				GameManager.questIsBossPerformedRainOfBlades = true;

			} else if(myAttackMoves == AttackMoves.WHIRLPOOL1 || myAttackMoves == AttackMoves.WHIRLPOOL2) {

				GameManager.questIsBossPerformedWhirlpool = true;

			} else if(myAttackMoves == AttackMoves.PROJECTILE_T1 || myAttackMoves == AttackMoves.PROJECTILE_T2 || myAttackMoves == AttackMoves.PROJECTILE_T3) {

				GameManager.questIsBossPerformedBlackFeatherblades = true;

			} else if(myAttackMoves == AttackMoves.PROJECTILE_T5 || myAttackMoves == AttackMoves.PROJECTILE_T4) {

				GameManager.questIsBossPerformedWhiteFeatherblades = true;
			} 
		
			// Projectile moves trigger no IDLE here, so this waits for the Animator to reach an
			// IDLE-tagged state itself.
			if(info.IsTag(ANIM_IDLE)) {
				GoBackToPosition();
			}

			break;

		case State.GRAVITATE_TO_PLAYER:

			if(!GravitateToPlayerIfNeeded(true)) {
				GoBackToPosition();
			}

			break;

		case State.IDLE:

			// Each idle frame clears the damage timers so the next hit starts fresh.
			takeDamageTimer = 0;
			damageTimer = 0;
			diminishingReturn = 0;

			// Chasing a dashing player comes first; otherwise AI runs only at the exact default
			// spot, which BACK_TO_POSITION ensures by snapping.
			if( !GravitateToPlayerIfNeeded(true) ) {

				if( myTransform.position != currentDefaultPos.position ) {

					GoBackToPosition();

				} else {
					
					RunAI();
				}
			}

			break;

		case State.DAMAGE:

			// A hit cancels the chosen move and any pending attack release.
			harmless = true;
			myAttackMoves = AttackMoves.NONE;
			canExecuteAttack = false;
			isDamaged = false;
			
			// The first frame triggers the damage animation; later frames run once the DAMAGE tag
			// is active.
			if(!info.IsTag(ANIM_DAMAGE)) {
				
				myAnim.SetTrigger(ANIM_DAMAGE);
				
			} else {
				
				GravitateToPlayerIfNeeded(false);

				// Leaves after 3 seconds since takeDamageTimer, or as soon as the player stops
				// dashing or the power dash is ending.
				if(GameManager.GameTimer - takeDamageTimer > 3f ||
				   playerCharacter.ActivePower != PlayerCharacter.PowerUp.DASH || 
				   playerCharacter.myState == PlayerCharacter.State.POWERDASH_END) {

					DisableColliders();
					ignorePlayerSpeed = true;

					GoBackToPosition();
				}
			}

			// Runs every damage frame, so HP reaching 0 switches to DIE even mid-animation.
			CheckHP();

			break;

		case State.BACK_TO_POSITION:

			// Returns at 1.25 times scroll speed; the snap and GoIdle re-enable colliders.
			GravitateToTarget(GameManager.ScrollSpeed * 1.25f, currentDefaultPos.position);

			if(Vector2.Distance(currentDefaultPos.position, myTransform.position) <= 0.001f) {
				myTransform.position = currentDefaultPos.position;
				GoIdle();
			}
			
			break;
		}
	}

	/// <summary>
	/// Hides the base method, so the claw flag is set only when called through a BossBird
	/// reference, as the trigger handlers here do.
	/// </summary>
	new public bool TakeDamage(int damage, Vector3 position) {

		if(myState == State.ATTACK_MELEE) {
			GameManager.questIsDamageBossDuringClaw = true;
		}

		return base.TakeDamage(damage, position);
	}

	private void CheckHP() {
		
		UpdateHP();
		
		// Zero or below switches to DIE with colliders off and a small upward push on a now
		// dynamic body.
		if(HP <= 0) {
			myState = State.DIE;
			
			myAnim.SetTrigger(ANIM_DIE);
			DisableColliders();
			myRigidBody.isKinematic = false;
			myRigidBody.AddForce(Vector2.up * 5);
		}
	}

	/// <summary>
	/// Releases ATTACK_WAIT, which moves to ATTACK on the next frame.
	/// </summary>
	private void NotifyCanExecuteAttack() {
		canExecuteAttack = true;
	}

	private AttackMoves DecideToAttack(int floor, AttackMoves[] moves) {

		AttackMoves res = AttackMoves.NONE;

		// Int Random.Range(0,100) gives 0 to 99, so the chance is floor+1 in 100: 31%, 51% and 91%
		// for the calls below.
		bool doit = UnityEngine.Random.Range(0,100) <= floor;

		if(doit) {
			res = PickFromAvailableMoves(moves);
		}

		return res;
	}

	private AttackMoves PickFromAvailableMoves(AttackMoves[] moves) {

		// Int range excludes the upper bound, giving each move an equal chance; an empty array
		// would throw.
		int picked1 = UnityEngine.Random.Range(0,moves.Length);

		return moves[picked1];
	}



	private void RunAI() {

		//when player dies, AI stops.
		if(playerCharacter.life == 0) {
			return;
		}

		// Phase bands are (0.75,1] for 1 and (0.3,0.75] for 2, and phase 3 covers everything else:
		// HP 30 of 100 gives 0.3 and phase 3.
		float hpRatio = (float) HP / (float) maxHP;

		// PHASE COUNTER
		if(hpRatio <= 1f && hpRatio > .75f) { //100% to 75%
			currentPhase = 1;
		} else if(hpRatio <= .75f && hpRatio > .3f) { //75% to 30%
			currentPhase = 2;
		} else {
			currentPhase = 3;
		}

		//reset 
		myAttackMoves = AttackMoves.NONE;

		// SWITCH BETWEEN PHASES, DIFFERENT AI IS USED
		switch(currentPhase) {

		case 1:
	
			// Since IDLE calls this every frame, after the 4 second cooldown the 31% roll repeats
			// each frame until it succeeds.
			if(GameManager.GameTimer - attackTimer >= 4) {

				AttackMoves[] moves = new AttackMoves[2]; 
				moves[0] = AttackMoves.MELEE;
				moves[1] = AttackMoves.PROJECTILE_T1;
				
				myAttackMoves = DecideToAttack(30, moves);

				if(myAttackMoves != AttackMoves.NONE) {
					myState = State.ATTACK_BEGIN;
				}
			}

			break;

		case 2:

			// Relocation takes priority over attacking; GoBackToPosition then flies to the new
			// default spot.
			if(GameManager.GameTimer - positionChangeTimer >= stayOnPositionDuration) {
				
				int pos = UnityEngine.Random.Range(0, positionsPhase2.Length);
				
				if(pos == 0) {
					stayOnPositionDuration = 30f;
				} else if(pos == 1) {
					stayOnPositionDuration = 20f;
				} else if(pos == 2) {
					stayOnPositionDuration = 10f;
				}
				
				currentDefaultPos = positionsPhase2[pos];

				GoBackToPosition();

				positionChangeTimer = GameManager.GameTimer;
				
			} else if(GameManager.GameTimer - attackTimer >= 3) {

				AttackMoves[] moves = new AttackMoves[4];
				moves[0] = AttackMoves.PROJECTILE_T1;
				moves[1] = AttackMoves.PROJECTILE_T2; 
				moves[2] = AttackMoves.PROJECTILE_T3; 
				moves[3] = AttackMoves.PROJECTILE_T4;
			
				myAttackMoves = DecideToAttack(50, moves);

				if(myAttackMoves != AttackMoves.NONE) {
					myState = State.ATTACK_BEGIN;
				}
			}

			break;

		case 3:

			if(GameManager.GameTimer - positionChangeTimer >= stayOnPositionDuration) {
				
				int pos = UnityEngine.Random.Range(0, positionsPhase3.Length);
		
				// Only two durations are set here; any other index keeps the previous
				// stayOnPositionDuration.
				if(pos == 0) {
					stayOnPositionDuration = 30f;
				} else if(pos == 1) {
					stayOnPositionDuration = 20f;
				} 
				
				currentDefaultPos = positionsPhase3[pos];
				
				GoBackToPosition();
				
				positionChangeTimer = GameManager.GameTimer;
				
			} else if(GameManager.GameTimer - attackTimer >= 2) {

				AttackMoves[] moves = new AttackMoves[5];
				moves[0] = AttackMoves.PROJECTILE_T4;
				moves[1] = AttackMoves.PROJECTILE_T5; 
				moves[2] = AttackMoves.WHIRLPOOL1; 
				moves[3] = AttackMoves.WHIRLPOOL2; 
				moves[4] = AttackMoves.RAIN_OF_BLADES;

				myAttackMoves = DecideToAttack(90, moves);

				if(myAttackMoves != AttackMoves.NONE) {
					myState = State.ATTACK_BEGIN;
				}
			}

			break;

		}

	}

	/// <summary>
	/// Chases a dashing player horizontally at the boss's own height and returns true only on
	/// frames it chased.
	/// </summary>
	private bool GravitateToPlayerIfNeeded(bool goBackWhenReached) {

		bool dashOn = false;

		if (playerCharacter.ActivePower == PlayerCharacter.PowerUp.DASH && !ignorePlayerSpeed) {

			targetPos = new Vector3(playerCharacter.transform.position.x, myTransform.position.y, myTransform.position.z);
			GravitateToTarget(GameManager.ScrollSpeed);
			dashOn = true;

		} else if(playerCharacter.ActivePower == PlayerCharacter.PowerUp.NONE) {

			GoBackToPosition();
			ignorePlayerSpeed = false;
		} 

		// targetPos may be left over from a previous chase or attack; within 0.5 either the boss
		// returns or further chasing stops.
		float distanceOfExactPosition = Vector2.Distance(targetPos, myTransform.position);
		
		if (distanceOfExactPosition <= 0.5f) {

			if(goBackWhenReached) {
				GoBackToPosition();
			} else {
				ignorePlayerSpeed = true;
			}
		}

		return dashOn;
	}

	/// <summary>
	/// Colliders stay off while returning; GoIdle turns them back on.
	/// </summary>
	private void GoBackToPosition() {
		DisableColliders();
		myState = State.BACK_TO_POSITION;
	}


	/// <summary>
	/// Makes the boss harmful and hittable again and allows dash chasing once more.
	/// </summary>
	private void GoIdle() {
		harmless = false;
		EnableColliders();
		myState = State.IDLE;
		ignorePlayerSpeed = false;
	}

	private bool GravitateToTarget(float speed, Vector3 target) {

		bool targetReached = false;

		// MoveTowards never overshoots: speed 6 at 60 frames per second moves 0.1 per frame and
		// lands exactly on the target.
		myTransform.position = Vector3.MoveTowards(myTransform.position, target, speed * Time.deltaTime);
		
		// Uses 3D distance, so the target's z must match the boss's z for arrival to be reported.
		if (Vector3.Distance(myTransform.position, target) == 0)
		{
			targetReached = true;
		}

		return targetReached;

	}

	/// <summary>
	/// Moves toward targetPos with no arrival check.
	/// </summary>
	private void GravitateToTarget(float speed) {
		
		myTransform.position = Vector3.MoveTowards(myTransform.position, targetPos, speed * Time.deltaTime);
	
	}	

	void OnTriggerEnter2D(Collider2D other) {

		if (other.tag == GameConstants.TAG_PLAYER) {
			
			// Touching the player during a dash damages the boss by the player's offensive power.
			if (playerCharacter.ActivePower == PlayerCharacter.PowerUp.DASH) {
				TakeDamage(playerCharacter.OffensivePower, other.transform.position);
			}

			// Any contact during the claw marks it as not avoided; contact with no power-up active
			// counts as the shield being used.
			if(myState == State.ATTACK_MELEE) {

				GameManager.questIsAvoidClaw = false;

				if(playerCharacter.ActivePower == PlayerCharacter.PowerUp.NONE) {
					GameManager.questIsShieldUsedOnClaw = true;
				}
			}
		}

		if(other.tag == GameConstants.TAG_PLAYER_BULLET) {

			GameManager.questIsDamageBossWithSpitoon = true;

			if(myState == State.ATTACK_MELEE) {
				GameManager.questIsDamageBossDuringClaw = true;
			}
		}

		// Marks a boss hit by an object tagged as player-killing whose name starts with the black
		// featherblade name.
		if(other.tag == GameConstants.TAG_KILLS_PLAYER && other.name.StartsWith(GameConstants.NAME_BLACK_FEATHERBLADE)) {
			GameManager.questIsDamageBossWithBlackFeatherblade = true;
		}
	}


	void OnTriggerStay2D(Collider2D other) {

		// Unlike enter, this repeats while the dashing player stays in contact.
		if (other.tag == GameConstants.TAG_PLAYER && playerCharacter.ActivePower == PlayerCharacter.PowerUp.DASH) {
			TakeDamage(playerCharacter.OffensivePower, playerCharacter.transform.position);
		}
	}

	private void PlaySound(SoundManager.SfxIndex i) {
		SoundManager.PlaySfx(i, myAudio);
	}

}
