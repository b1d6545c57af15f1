/*
 * Runs the player character as a state machine that advances once per physics step. Input methods
 * (Jump, Kick, Glide, Dive, Blow, PowerUpActivate) only set myState. FixedUpdate then usually
 * waits for the matching tagged animator state before it applies impulses, gravity scale and
 * horizontalSpeed, and it publishes that speed as GameManager.ScrollSpeed instead of moving the
 * body sideways. Update expires active power-ups and kills the character below the camera floor,
 * while the trigger callbacks react to platforms, hazards, captors and scenery. Power-up stats
 * live in the static powerUp table, which InitializePowerUps fills; before that, StatsValue reads
 * zeroed stats.
 */
using UnityEngine;
using System;

public class PlayerCharacter : MonoBehaviour
{
	/// <summary>
	/// Most *_START states wait in FixedUpdate until their animation tag is playing, then apply
	/// physics once and move on to the matching *_TRAVEL state.
	/// </summary>
	public enum State { IDLE, ALERT, JUMP_START, PROPEL_UP_START, JUMP_TRAVEL, KICK_START, KICK_TRAVEL, GLIDE_START, DIVE_START, DIVE_TRAVEL, GLIDE, FALL, TAKE_DAMAGE, GAMEOVER, PROPEL_UP_TRAVEL, DIE, INVISIBLE, POWERDASH_START, POWERDASH_TRAVEL, POWERDASH_END, BLOW, BLOW_DONE, HOLD, ESCAPE_SPECIAL_START, ESCAPE_SPECIAL_TRAVEL }
		
	private Rigidbody2D myRigidBody;
	/// <summary>
	/// Created by InvincibilityOn and destroyed by InvincibilityOff; Update polls it to end
	/// invincibility.
	/// </summary>
	private Halo myHalo;
	public Animator powerUpEffect;
	public ShieldPowerUp Shield;
	public DashPowerUp powDash;
	
	public GameObject haloPrefab;
	public Transform haloMarker;
	
	public GameObject bulletPrefab;
	public Transform bulletMarker;
			
	private GameObject groundMarker;
	/// <summary>
	/// GameTimer value when GLIDE began; GLIDE measures glideTime from it.
	/// </summary>
	private float glideStart;
	private float glideTimer;
	/// <summary>
	/// GameTimer value when the kick left KICK_START; KICK_TRAVEL uses it to restore gravity after
	/// kickDuration.
	/// </summary>
	private float kickStart;
	private Animator myAnim;
	/// <summary>
	/// Refreshed at the top of every FixedUpdate, before the pause check, so state branches see the
	/// current animator state.
	/// </summary>
	private AnimatorStateInfo myAnimState;
	private bool highJump;
	/// <summary>
	/// Holds the body's velocity across a pause; zero when not paused.
	/// </summary>
	private Vector2 saveVelocity;
	/// <summary>
	/// Set by the holds-player trigger and read once by the HOLD state to snap the character onto
	/// the captor.
	/// </summary>
	private Transform capturer;
	private bool invincible;
	private Transform myTransform;	
	public bool questIsUsedHeart;
	/// <summary>
	/// Makes JumpCount rise at most once per platform contact; OnTriggerExit2D clears it when the
	/// platform is left.
	/// </summary>
	private bool jumpedOnPlatform;
	private CollectibleCurrency collectibleCurrency;
	private bool EscapeSequenceDone;
	/// <summary>
	/// Endurance at shield activation. Update compares it with the endurance at expiry to tell
	/// whether the shield absorbed anything.
	/// </summary>
	private float initShieldPowEndurance;
	private float finalShieldPowEndurance;
	public static  bool shieldPowerNotUsed;
	public static  bool shielddamageEagle;
	public static  bool activePowDash;
	public static  int questpowDashKillEagle;
	public static  float shieldUpTime;
	public static  float glideTime;
	public static  int shieldDmgConsec;
	
	public static float scrollSpeedModifier;
	
	/// <summary>
	/// World position of the viewport's bottom-left corner, taken once in Start; Update uses only
	/// its y as the death line.
	/// </summary>
	private Vector3 floor;
	/// <summary>
	/// GameTimer value the active power is timed from. PowerUpActivate sets it, and BLOW_DONE
	/// resets it for the shield.
	/// </summary>
	private float powerTimer;
	/// <summary>
	/// Filled by StatsValue through PowerUpActivate; powerEndurance drops by one per absorbed
	/// shield contact, in OnTriggerExit2D.
	/// </summary>
	public float powerDuration;
	public float powerEndurance;
	public float powerStrength;
	private float NORMAL_H_SPEED = GameConstants.NORMAL_H_SPEED;
	private float NORMAL_V_SPEED = GameConstants.NORMAL_V_SPEED;
	private float MAX_H_SPEED = GameConstants.MAX_H_SPEED;	
	/// <summary>
	/// Defaults that InitializePowerUps overwrites from the skill table.
	/// </summary>
	public static float glideDuration = 0.5f;
	public static float kickDuration = 0.5f;
	public bool RecentlyRevived{ get; set; }
	public GameObject CurrentPlatform { get; set; }
	public int life{ get; set; }
	public int OffensivePower { get; set; }
	public int BulletPower { get; set; }
	public static bool platformWithSpike { get; set; }
	public bool ListeningToInput { get; set;  }
	/// <summary>
	/// SHIELD, DASH and SPITOON double as indices 0, 1 and 2 into powerUp; NONE means no power is
	/// active.
	/// </summary>
	public enum PowerUp { SHIELD, DASH, SPITOON, NONE };
	
	/// <summary>
	/// Five slots indexed by PowerUp values and by SkillTable.SKILL_ID casts; shared by every
	/// instance and filled by InitializePowerUps.
	/// </summary>
	public static  PowerUps[] powerUp = new PowerUps[5];
	
	//Skill Levels
	public enum PowerDashLevel{
		LEVEL1,
		LEVEL2,
		LEVEL3,
		LEVEL4,
		LEVEL5	
	}
	
	public enum ShieldLevel{
		LEVEL1,
		LEVEL2,
		LEVEL3,
		LEVEL4,
		LEVEL5	
	}
	
	/// <summary>
	/// One skill's current level and the stats the skill table gives for that level.
	/// </summary>
	public struct PowerUps{
		public int level;
		public int maxLevel;
		public float duration;
		public int endurance;
		public int strength;
		public int cooldown;
		public int coinCost;
	}
	
	public PowerUp ActivePower { get; set; }
	public float horizontalSpeed { get; set; }	
	public State myState { get; set;}
	/// <summary>
	/// Granted on entering a jump platform and revoked on leaving it; a normal jump or kick
	/// consumes it, so each contact allows one of them.
	/// </summary>
	public bool clearForJump { get; set; }
	public bool startShieldCooldown { get; set; }
	public bool startDashCooldown { get; set; }
	public bool startSpitoonCooldown { get; set; }
	
	/// <summary>
	/// Statistics counters that the movement and trigger paths increment; Start sets them back to
	/// zero.
	/// </summary>
	public static int JumpCount{get;set;}
	public static int DashCount{get;set;}
	public static int DashConsecCount{get;set;}
	public static int LiftCount{get;set;}
	public static int DiveCount{get;set;}
	public static int GlideCount{get;set;}
	public static int FlyPastTreeCount{get;set;}
	public static int FlyPastTreeSpikeCount{get;set;}
	public static int ReachTreeSpikeCount{get;set;}
	public static int ReachTreeCountNoCollectible{get;set;}
	public static bool PowDashActive{get;set;}
	public static bool PowDashOnSpike{get;set;}
	public static bool PowShieldOnHold{get;set;}
	public static int PowShieldDamageCount{get;set;}
	public float CameraBoundsX{get;set;}

	
	/// <summary>
	/// Copies one power's activation stats from powerUp and leaves unused outputs at 0, so NONE
	/// yields (0,0,0). Dash and spitoon get a fixed endurance of 1, which only shield contacts ever
	/// lower, so only elapsed time ends them. Example: a shield slot with duration 8 and endurance
	/// 3 gives Duration 8, Endurance 3, Strength 0.
	/// </summary>
	private void StatsValue(PowerUp type, out float Duration, out float Endurance, out float Strength)
	{
		Duration = 0f;
		Endurance = 0f;
		Strength = 0f;
		
		switch(type)
		{
		case PowerUp.SHIELD:
			Duration = powerUp[(int)PowerUp.SHIELD].duration;
			Endurance = powerUp[(int)PowerUp.SHIELD].endurance;
			break;
		case PowerUp.DASH:
			Endurance = 1;
			Duration = powerUp[(int)PowerUp.DASH].duration;
			Strength = powerUp[(int)PowerUp.DASH].strength;
			break;
		case PowerUp.SPITOON:
			Endurance = 1;
			Duration = 1;
			Strength = powerUp[(int)PowerUp.SPITOON].strength;
			break;
		}
	}
	
	/// <summary>
	/// Sets the flag and parents a new halo under haloMarker so it follows the character. Update
	/// calls InvincibilityOff once the halo reports IsInvisible.
	/// </summary>
	public void InvincibilityOn()
	{
		invincible = true;
		var haloTemp = Instantiate(haloPrefab, haloMarker.position, Quaternion.identity) as GameObject;
        haloTemp.transform.parent = haloMarker.transform;
        myHalo = haloTemp.GetComponent<Halo>();
	}
	
	/// <summary>
	/// Needs a halo created by InvincibilityOn, since it destroys myHalo's object.
	/// </summary>
	public void InvincibilityOff()
	{
		invincible = false;		
        Destroy(myHalo.gameObject);
	}
	
	public bool IsInvincible()
	{
		return invincible;
	}
	
	public void Alert()
	{
		// cannot move
		if(myState == PlayerCharacter.State.GAMEOVER) return;
		
		myState = State.ALERT;
	}
	
	/// <summary>
	/// A high jump (propel up) ignores clearForJump, so it works mid-air. A normal jump needs
	/// clearForJump, which only a jump platform grants, and consumes it.
	/// </summary>
	public void Jump(bool high)
	{		
		// cannot move
		if(myState == PlayerCharacter.State.GAMEOVER) return;
		
		if(high)
		{
			myState = State.PROPEL_UP_START;
			highJump = high;
			SoundManager.PlaySfx(SoundManager.SfxIndex.HELICOPTER);
            SoundManager.PlaySfx(SoundManager.SfxIndex.PROPEL_UP);
			LiftCount++;
			DashConsecCount = 0;
			
		}
		else
		{
			if(clearForJump)
			{
				myState = State.JUMP_START;
				clearForJump = false;
				SoundManager.PlaySfx(SoundManager.SfxIndex.JUMP);
				// count consec obstacles after dashes
				DashConsecCount = 0;			
				FlyPastTreeCount = 0;
				// count consec obstacle with spike after dashes
				if(platformWithSpike) FlyPastTreeSpikeCount = 0;
				// Avoid increment of consec obstacle after dashing in a single jump
				if(!jumpedOnPlatform)
				{
					JumpCount++;
					jumpedOnPlatform = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Consumes clearForJump as a normal jump does. DashConsecCount counts kicks in a row, because
	/// every other move sets it back to 0.
	/// </summary>
	public void Kick()
	{
		// cannot move
		if(myState == PlayerCharacter.State.GAMEOVER) return;
		
		if(clearForJump)
		{
			myState = State.KICK_START;
			//Called DashConsec so that all jumps consecutively will be counted
			DashCount++;
			DashConsecCount++;
			clearForJump = false;
			// count consec obstacles after dashes
			FlyPastTreeCount = 0;
			// count consec obstacle with spike after dashes
			if(platformWithSpike) FlyPastTreeSpikeCount = 0;
		}
	}
	
	/// <summary>
	/// Glide() during GLIDE returns early, so the running glide timer is not restarted.
	/// </summary>
	public void Glide()
	{
		// cannot move
		if(myState == PlayerCharacter.State.GAMEOVER) return;
		
		// already glidding
		if(myState == PlayerCharacter.State.GLIDE) return;
		
		SoundManager.PlaySfx(SoundManager.SfxIndex.HELICOPTER);
		myState = State.GLIDE_START;
		GlideCount++;
		// count consec obstacles after dashes
		DashConsecCount = 0; //count gliding as a single jump
	}
	
	/// <summary>
	/// Only starts a dive; the downward impulse comes in DIVE_START once the kick animation tag
	/// plays.
	/// </summary>
	public void Dive()
	{
		// cannot move
		if(myState == PlayerCharacter.State.GAMEOVER) return;
		
		// in the middle of diving
		if(myState == PlayerCharacter.State.DIVE_TRAVEL) return;
		
		myState = State.DIVE_START;
		DiveCount++;
		// count consec obstacles after dashes
		DashConsecCount = 0; //count diving as a single jump
	}
	
	/// <summary>
	/// Enters the shield's blow animation; PowerUpActivate sets BLOW directly instead of calling
	/// this.
	/// </summary>
	public void Blow()
	{
		// cannot move
		if(myState == PlayerCharacter.State.GAMEOVER) return;
		
		myState = State.BLOW;
		// count consec obstacles after dashes
		DashConsecCount = 0;
	}
	
	/// <summary>
	/// Only raises the flag. The next jump platform contact then starts ESCAPE_SPECIAL_START, and
	/// from then on this class stops writing GameManager.ScrollSpeed.
	/// </summary>
	public void EscapeSpecial()
	{
		// cannot move
		if(myState == PlayerCharacter.State.GAMEOVER) return;
		
		EscapeSequenceInitiated = true;
	}
	
	public bool IsEscapeSequenceDone()
	{
		return EscapeSequenceDone;
	}	
	
	public bool EscapeSequenceInitiated
	{
		get; private set;
	}
	
	/// <summary>
	/// Static fields keep their values for the life of the application, so every counter and quest
	/// flag is reset here for a new run.
	/// </summary>
	void Start ()
	{
		ActivePower = PowerUp.NONE;		
		horizontalSpeed = NORMAL_H_SPEED;
		myState = State.IDLE;
		myRigidBody = gameObject.rigidbody2D;
		groundMarker = GameObject.FindGameObjectWithTag("GroundMarker");
		myAnim = gameObject.GetComponent<Animator>();
		ListeningToInput = true;
		JumpCount = 0;
		DashCount = 0;
		DashConsecCount = 0;
		LiftCount = 0;
		DiveCount = 0;
		GlideCount = 0;
		FlyPastTreeCount = 0;
		FlyPastTreeSpikeCount = 0;
		ReachTreeSpikeCount = 0;
		ReachTreeCountNoCollectible = 0;
		PowDashOnSpike = false;
		PowShieldOnHold = false;
		PowShieldDamageCount = 0;
		EscapeSequenceInitiated = false;
		EscapeSequenceDone= false;
		CameraBoundsX = 0;
		platformWithSpike = false;
		jumpedOnPlatform = false;
		initShieldPowEndurance = 0;
		finalShieldPowEndurance = 0;
		shieldPowerNotUsed = false;
		shielddamageEagle = false;
		activePowDash = false;
		questpowDashKillEagle = 0;
		shieldUpTime = 0;
		glideTime = 0;
		shieldDmgConsec = 0;
		
		// Taken from Camera.main once, so later camera movement does not move the death line.
		floor = Camera.main.ViewportToWorldPoint( new Vector3( 0f, 0f, Camera.main.nearClipPlane ) );
		myTransform = transform;
		
		scrollSpeedModifier = 1f;
	}
	
	
	/// <summary>
	/// Pause handling comes first, then one state branch runs; most branches retrigger their
	/// animation until its tag plays before acting.
	/// </summary>
	void FixedUpdate()
	{
		myAnimState = myAnim.GetCurrentAnimatorStateInfo(0);
		
		if(GameManager.Paused )
		{
			// The velocity is saved before the first paused step puts the body to sleep, and
			// restored on wake-up, so the character resumes with the motion it had when the game
			// was paused instead of from rest.
			if(!myRigidBody.IsSleeping())
				saveVelocity = myRigidBody.velocity;
			// Disabling the animator freezes the animation in place while the body sleeps.
			myAnim.enabled = false;
			myRigidBody.Sleep();
			return;
		}
		else
		{
			if(myRigidBody.IsSleeping())
			{
				myRigidBody.WakeUp();
				myRigidBody.velocity = saveVelocity;
				saveVelocity = Vector2.zero;
			}
			myAnim.enabled = true;
		}
			
		// Each case runs at most once per step, and many change myState, so a transition takes
		// effect on the next step.
		switch (myState)
		{		
		//  ================================================ Main States =========================================
		
		case State.ALERT:
			// bypass alert cycle and treat as though animation cycle ended
			if(myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_READY_JUMP))
				myState = State.JUMP_START;
			else if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_ALERTED))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_ALERTED);
			
			break;
			
		// DIE runs a single step, since it always leaves the state: an upward hop with gravity 1,
		// then TAKE_DAMAGE if life is above 1, else GAMEOVER. With life 2 the character goes to
		// TAKE_DAMAGE and later drops to 1; with life 1 it goes to GAMEOVER and life becomes 0.
		case State.DIE:
			myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_DIE_START);
			horizontalSpeed = 0;
			myRigidBody.gravityScale = 1;
			myRigidBody.velocity = Vector2.zero;
			myRigidBody.AddForce(Vector2.up * NORMAL_V_SPEED,ForceMode2D.Impulse);
			
			if(life > 1 )
			{
				ListeningToInput = false;
				myState = State.TAKE_DAMAGE;         
			}
			else
			{
				life = 0;
				myState = State.GAMEOVER;
			}
			SoundManager.PlaySfx(SoundManager.SfxIndex.STING);
			break;
			
		// Freezes the body in place and ends the game in a single step.
		case State.INVISIBLE:
			horizontalSpeed = 0;
			myRigidBody.gravityScale = 0;
			myRigidBody.velocity = Vector2.zero;
			myState = State.GAMEOVER;
			myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_INVISIBLE);
			SoundManager.PlaySfx(SoundManager.SfxIndex.STING);
			break;
		//  ================================================ Per-state animation =========================================
		case State.TAKE_DAMAGE:
			
			// Waits for the die animation to play, then spends one life, restores the collider and
			// relaunches through Jump(false). clearForJump is set first because Jump(false) does
			// nothing without it.
			if(myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_DIE))
			{
				EnableCollider();
				questIsUsedHeart = true;
				life -= 1;
				clearForJump = true;
				Jump(false);
				ListeningToInput = true;
			}
			break;
			
		case State.GAMEOVER:
			break;
		
		// Keeps retriggering idle until its tag plays; after that, the character is held
		// motionless with speed and gravity at zero.
		case State.IDLE:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_IDLE))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_IDLE);
			else
			{
				horizontalSpeed = 0;
				
				myRigidBody.gravityScale = 0;
				myRigidBody.velocity = Vector2.zero;
			}
			break;
			
		// Lift launch: half scroll speed, velocity cleared, then 1.5 times the normal upward
		// impulse. PROPEL_UP_TRAVEL turns to FALL once vertical velocity goes negative.
		case State.PROPEL_UP_START:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_PROPEL_UP))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_PROPEL_UP);
			else
			{
				horizontalSpeed = NORMAL_H_SPEED / 2;
				myRigidBody.velocity = Vector2.zero;
				myRigidBody.gravityScale = 0;
				myRigidBody.AddForce(Vector2.up * NORMAL_V_SPEED * 1.5f ,ForceMode2D.Impulse);
				myState = State.PROPEL_UP_TRAVEL;
			}			
			break;
			
		case State.PROPEL_UP_TRAVEL:
			myRigidBody.gravityScale = 1.2f;
			if(myRigidBody.velocity.y < 0){
				  myState = State.FALL;
				SoundManager.PlaySfx(SoundManager.SfxIndex.FALL);
			}
			break;
			
		// Velocity is zeroed before the impulse, so the launch height does not depend on earlier
		// motion.
		case State.JUMP_START:
			// Start animation
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_READY_JUMP))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_READY_JUMP);
			else
			{
				horizontalSpeed = NORMAL_H_SPEED;
				myRigidBody.velocity = Vector2.zero;
				myRigidBody.gravityScale = 0;
				myRigidBody.AddForce(Vector2.up * NORMAL_V_SPEED ,ForceMode2D.Impulse);
				myState = State.JUMP_TRAVEL;
				// listen to inputs only after charanimation begins
				// should prevent forced movement after death animation till new line launch "Game only count a single dead"
				
				
				if(RecentlyRevived)
				{
					ListeningToInput = true;
					RecentlyRevived = false;	
				}
			}
			break;
			
		case State.JUMP_TRAVEL:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_JUMP))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_JUMP);
			else
			{
				// Gravity stays 0 from JUMP_START until the jump animation plays, so the body
				// rises at constant speed until then.
				myRigidBody.gravityScale = 1.5f;
			}
			break;
			
		// The kick first stops and hovers, with zero speed, velocity and gravity, and records
		// kickStart.
		case State.KICK_START:
			
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_READY_KICK))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_READY_KICK);
			else
			{
				horizontalSpeed = 0;
				myRigidBody.velocity = Vector2.zero;
				myRigidBody.gravityScale = 0;
				kickStart = GameManager.GameTimer;
				myState = State.KICK_TRAVEL;
				SoundManager.PlaySfx(SoundManager.SfxIndex.DIVE);
			}
			break;
			
		case State.KICK_TRAVEL:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_KICK))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_KICK);
			else
			{
				// Triple scroll speed while kicking. Gravity stays 0 until kickDuration has
				// passed: with kickStart 10 and kickDuration 0.5, gravity returns to 1 once
				// GameTimer reaches 10.5. The state stays KICK_TRAVEL until another action or
				// trigger changes it.
				horizontalSpeed = NORMAL_H_SPEED * 3;
				if(GameManager.GameTimer - kickStart >= kickDuration)
					myRigidBody.gravityScale = 1f;
			}
			break;
			
		case State.GLIDE_START:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_GLIDE))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_GLIDE);
			else
			{
				// Velocity is cleared and gravity cut to 0.05, so the glide starts level.
				myRigidBody.velocity = Vector2.zero;
				myRigidBody.gravityScale = 0.05f;
				glideStart = GameManager.GameTimer;
				glideTime = 0;
				myState = State.GLIDE;
			}
			break;
			
		// Reuses the kick animation tag, then launches downward with the normal vertical impulse.
		case State.DIVE_START:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_KICK))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_KICK);
			else
			{
				horizontalSpeed = 0;
				myRigidBody.velocity = Vector2.zero;
				myRigidBody.gravityScale = 0;
				myRigidBody.AddForce(Vector2.up * -NORMAL_V_SPEED ,ForceMode2D.Impulse);
				myState = State.DIVE_TRAVEL;
				SoundManager.PlaySfx(SoundManager.SfxIndex.DIVE);
			}
			break;
			
		case State.DIVE_TRAVEL:
			
			horizontalSpeed = NORMAL_H_SPEED * 1.5f;
			myRigidBody.gravityScale = 1.5f;
			break;
			
		case State.GLIDE:
			// After 70% of glideDuration, gravity rises to 0.25, and past the full duration the
			// character falls. With glideDuration 0.5: gravity 0.25 after 0.35, FALL after 0.5.
			glideTime = GameManager.GameTimer - glideStart;
			if(glideTime > glideDuration)
			{
				myState = State.FALL;
				SoundManager.PlaySfx(SoundManager.SfxIndex.FALL);
			}
			else if((glideTime / glideDuration) > 0.7f)
				myRigidBody.gravityScale = 0.25f;
			break;
			
		case State.FALL:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_FALL))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_FALL);
			else
				myRigidBody.gravityScale = 1f;
			break;
			
		
		
		// Snaps onto the captor once and goes straight to GAMEOVER, so the position is not updated
		// after this step.
		case State.HOLD:
			myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_DIE_START);
			horizontalSpeed = 0;
			myRigidBody.gravityScale = 0;
			myRigidBody.velocity = Vector2.zero;
			myState = State.GAMEOVER;
			myTransform.position = capturer.position;
			break;
			
		case State.POWERDASH_TRAVEL:
			// OffensivePower is reapplied every step of the dash. Update ends the dash through
			// POWERDASH_END when the duration runs out.
			OffensivePower = (int)powerStrength;
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_KICK))
			{
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_KICK);
				SoundManager.PlaySfx(SoundManager.SfxIndex.BURST_START);
			}
			else
			{
				myRigidBody.gravityScale = 0;
				horizontalSpeed = NORMAL_H_SPEED * 5;
				powDash.myDashState = DashPowerUp.DashState.IDLE;
			}				
			break;
			
		case State.POWERDASH_END:
				// Leaves the dash: offensive power removed, half speed, dash effect hidden, input
				// and falling restored.
				OffensivePower = 0;
				horizontalSpeed = NORMAL_H_SPEED*0.5f;
				myState = State.FALL;
				powDash.myDashState = DashPowerUp.DashState.INVISIBLE;
				ListeningToInput = true;
				PowDashActive = false;
			break;
			
		case State.POWERDASH_START:
			
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_READY_KICK))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_READY_KICK);
			else
			{
				// Player input is cut from here until POWERDASH_END restores it.
				PowDashActive = true;
				horizontalSpeed = 0;
				myRigidBody.velocity = Vector2.zero;
				myRigidBody.gravityScale = 0;
				myState = State.POWERDASH_TRAVEL;
				ListeningToInput = false;
				SoundManager.PlaySfx(SoundManager.SfxIndex.DIVE);
			}
			// Runs on every POWERDASH_START step, whether or not the animation has begun.
			DashConsecCount = 0;
			break;
		
			// Unlike other start states, this triggers the blow animation and freezes the body in
			// the same step, then waits in BLOW_DONE.
			case State.BLOW:
				if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_BLOW))
				{
					myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_BLOW);
					horizontalSpeed = GameConstants.NORMAL_H_SPEED*0.5f;
					myRigidBody.velocity = Vector2.zero;
					myRigidBody.gravityScale = 0;
					myState = State.BLOW_DONE;
					ListeningToInput = false;		
					SoundManager.PlaySfx(SoundManager.SfxIndex.SHIELD_APPEAR);
				}
				break;
				
			case State.BLOW_DONE:
				// The fall tag signals that the blow animation has finished. powerTimer is reset
				// here, so shield duration counts from this moment, not from PowerUpActivate.
				if(myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_FALL))
				{
					ListeningToInput = true;
					myState = State.FALL;
					horizontalSpeed = GameConstants.NORMAL_H_SPEED*1.5f;
					Shield.myShieldState = ShieldPowerUp.ShieldState.IDLE;
					powerTimer = GameManager.GameTimer;
				}
				break;
			
			case State.ESCAPE_SPECIAL_START:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_READY_KICK))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_READY_KICK);
			else
			{
				horizontalSpeed = 0;
				myRigidBody.velocity = Vector2.zero;
				myRigidBody.gravityScale = 0;
				// ScrollSpeed is no longer written during the escape, so these impulses move the
				// body itself to the right.
				myRigidBody.AddForce(Vector2.right * 5 ,ForceMode2D.Impulse);
				myRigidBody.AddForce(Vector2.up * 2 ,ForceMode2D.Impulse);
				myState = State.ESCAPE_SPECIAL_TRAVEL;
				SoundManager.PlaySfx(SoundManager.SfxIndex.DIVE);
			}
			break;
			
			case State.ESCAPE_SPECIAL_TRAVEL:
			if(!myAnimState.IsTag(GameConstants.ANIM_STRING_PLAYER_KICK))
				myAnim.SetTrigger(GameConstants.ANIM_STRING_PLAYER_KICK);
			else
			{
				myRigidBody.gravityScale = 1f;
				horizontalSpeed = NORMAL_H_SPEED * 10;
			}
			
			// Done once x passes CameraBoundsX + 1; for example, with CameraBoundsX 8, the escape
			// completes past x = 9. The body then sleeps and the game ends.
			if( myTransform.position.x > CameraBoundsX+1 )
			{
				EscapeSequenceDone = true;
			}
			if(EscapeSequenceDone)
			{
				myRigidBody.Sleep();
				myState = State.GAMEOVER;
			}
			break;
		}
		
		// Skipped once EscapeSpecial has been called, leaving scroll speed to other code.
		if(!EscapeSequenceInitiated)
			GameManager.ScrollSpeed = horizontalSpeed;
		
	} // FixedUpdate
	
	void Update()
	{
		if(GameManager.Paused ) return;
		
		// Ends invincibility when the halo reports it has become invisible; the null check
		// prevents destroying a missing halo.
		if(invincible && myHalo != null && myHalo.IsInvisible())
			InvincibilityOff();
			
		if(!EscapeSequenceInitiated)
			GameManager.ScrollSpeed = horizontalSpeed;
		
		if(ActivePower != PowerUp.NONE)
		{
			// The shield starts fading 2 time units before it expires: with duration 8, the fade
			// begins after 6 have elapsed. The FADE check keeps it from being set again every
			// frame.
			if(ActivePower == PowerUp.SHIELD && GameManager.GameTimer - powerTimer > powerDuration - 2 && Shield.myShieldState != ShieldPowerUp.ShieldState.FADE)
			{
				Shield.myShieldState = ShieldPowerUp.ShieldState.FADE;
			}				
			// check duration or endurance
			if(GameManager.GameTimer - powerTimer > powerDuration || powerEndurance <= 0)
			{
				// On expiry, each type sets its start...Cooldown flag, which this class never
				// clears. A dash hands its ending over to POWERDASH_END in FixedUpdate.
				if(ActivePower == PowerUp.DASH)
				{
					myState = State.POWERDASH_END;
					startDashCooldown = true;
				}
				else if(ActivePower == PowerUp.SHIELD)
				{
					startShieldCooldown = true;
					Shield.myShieldState = ShieldPowerUp.ShieldState.DISAPPEAR;
					// The shield counts as unused when its endurance at expiry still equals its
					// starting endurance.
					finalShieldPowEndurance = powerEndurance;
					if(initShieldPowEndurance == finalShieldPowEndurance)
						shieldPowerNotUsed = true;
					
					shieldUpTime = GameManager.GameTimer - powerTimer;
				}
				else if(ActivePower == PowerUp.SPITOON)
				{
					startSpitoonCooldown = true;
				}
				
				// Clearing the power and its stats stops this expiry block from running again on
				// later frames.
				ActivePower = PowerUp.NONE;
				activePowDash = false;
				
				powerTimer = 0f;
				powerDuration = 0f;
				powerEndurance = 0f;
			}			
		}
		// Falling below the camera's bottom edge (measured at Start) kills the character unless it
		// is invincible; one already dying is only held there.
		if(myTransform.position.y < floor.y && !invincible)
		{
			horizontalSpeed = 0;
			myRigidBody.gravityScale = 0;
			myRigidBody.velocity = Vector2.zero;
			if(myState != State.TAKE_DAMAGE && myState != State.GAMEOVER)
				myState = State.DIE;
		}
	 	
	} // Update
	
	/// <summary>
	/// Loads the power's stats into the power fields, sets up the type-specific state, then starts
	/// the timer and marks the power active. Spitoon fires its bullet immediately, aimed at x = 20
	/// at the marker's height with speed 12; its one-unit duration only delays the cooldown flag.
	/// </summary>
	public void PowerUpActivate(PowerUp pow)
	{
		
		StatsValue(pow, out powerDuration, out powerEndurance, out powerStrength);
		switch(pow)
		{
		case PowerUp.SHIELD:
			GameManager.questShieldDoNotUseInAGame = false;
			myState = State.BLOW;
			initShieldPowEndurance = powerEndurance;
			finalShieldPowEndurance = powerEndurance;
			shieldPowerNotUsed = false;
			shieldUpTime = 0;
			break;
		case PowerUp.DASH:
			myState = State.POWERDASH_START;
			activePowDash = true;
			shieldDmgConsec = 0;
			break;
		case PowerUp.SPITOON:
			BulletPower = (int)powerStrength;
			var bulletTemp = Instantiate(bulletPrefab, bulletMarker.position, Quaternion.identity) as GameObject;
			ProjectileStraight bulletScript_temp = bulletTemp.GetComponent<ProjectileStraight>();
			bulletScript_temp.damage = BulletPower;
			bulletScript_temp.SetSpeed(12f);
			bulletScript_temp.SetTarget(new Vector3(20, bulletMarker.position.y));			
			bulletScript_temp.SetDirection(1);
			SoundManager.PlaySfx(SoundManager.SfxIndex.SPITOON);
			break;
		default:
			break;
		}
		
		powerTimer = GameManager.GameTimer;
		ActivePower = pow;
	}
	
	/// <summary>
	/// Acts on the first Collider2D found on this object or its children; TAKE_DAMAGE calls
	/// EnableCollider to turn it back on.
	/// </summary>
	public void DisableCollider()
	{
		gameObject.GetComponentInChildren<Collider2D>().enabled = false;
	}
	
	public void EnableCollider()
	{
		gameObject.GetComponentInChildren<Collider2D>().enabled = true;
	}
	/// <summary>
	/// The tag checks are not exclusive, so one contact can run several blocks unless a branch
	/// returns early.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other )
	{		
		string otherTag = other.tag;
		
		// avoid colliding with self
		if(otherTag == GameConstants.TAG_PLAYER)
			return;
		
		// Game bounds bounce an invincible character back up through a forced jump, are ignored
		// after the escape, and otherwise kill it.
		if(otherTag == GameConstants.TAG_GAME_BOUNDS )
		{
			if(invincible)
			{
				clearForJump = true;
				Jump(false);				
			}
            else if (EscapeSequenceDone == true)
            {
                // do nothing
            }
			else
			{
				
				myState = State.DIE;
				return;
			}
		}
		
		// Outside an escape, a platform contact scores, counts the tree and grants the next jump.
		// This needs a GameTree parent whose treeSpike reference is set.
		if(otherTag == GameConstants.TAG_JUMP_PLATFORM || otherTag == GameConstants.TAG_JUMP_PLATFORM_SPECIAL)
		{
			CurrentPlatform = other.gameObject;
			if(EscapeSequenceInitiated && !EscapeSequenceDone)
			{
				myState = State.ESCAPE_SPECIAL_START;
				return;
			}
			else if(!EscapeSequenceInitiated && !EscapeSequenceDone) //Avoid extra score if escape special is initiated and tree passed
			{				
				if(!GameManager.bossBattleStatic)
					GameManager.IncrementScore();
				GameManager.TreesPassed++;
				FlyPastTreeCount+=1;
				if(other.GetComponentInParent<GameTree>().treeSpike.activeSelf)
				{
					FlyPastTreeSpikeCount+=1;
					ReachTreeSpikeCount+=1;
					platformWithSpike = true;
				}					
				else
					platformWithSpike = false;
				
				ReachTreeCountNoCollectible+=1;
								
				// Alternating beeps start from the third tree: 3 plays BEEP2, 4 plays BEEP1, and
				// so on.
				if(GameManager.TreesPassed > 2 && !GameManager.bossBattleStatic)
				{
					if(GameManager.TreesPassed % 2 == 0)
						SoundManager.PlaySfx(SoundManager.SfxIndex.BEEP1);
					else
						SoundManager.PlaySfx(SoundManager.SfxIndex.BEEP2);
				}
				clearForJump = true;
			}
		}
		
		// if death-dealing gameObject and shield is active
		if(otherTag == GameConstants.TAG_KILLS_PLAYER && ActivePower == PowerUp.SHIELD)
		{
			// These shield contacts only update quest counters; the damage rules follow in the
			// next block.
			if(other.name.StartsWith(GameConstants.NAME_BLACK_FEATHERBLADE))
				GameManager.questCounterDeflectBlackFeatherblades++;
			else if(other.name.StartsWith(GameConstants.NAME_WHITE_FEATHERBLADE))
				GameManager.questCounterShieldUsedOnWhiteFeatherblades++;
			else if(other.name.StartsWith(GameConstants.NAME_WHIRLPOOL))
				GameManager.questIsShieldUsedOnWhirlpool = true;
		}
		
			
		if(otherTag == GameConstants.TAG_KILLS_PLAYER || otherTag == GameConstants.TAG_BOSS_MELEE)
		{
			
			if(!invincible)
			{
				if(other.tag == GameConstants.TAG_KILLS_PLAYER && other.name.StartsWith(GameConstants.NAME_BLACK_FEATHERBLADE))
					GameManager.questIsAvoidBlackFeatherblades = false;
				else if(other.tag == GameConstants.TAG_KILLS_PLAYER && other.name.StartsWith(GameConstants.NAME_WHITE_FEATHERBLADE))
					GameManager.questIsAvoidWhiteFeatherblades = false;
				else if(other.tag == GameConstants.TAG_KILLS_PLAYER && other.name.StartsWith(GameConstants.NAME_WHIRLPOOL))
					GameManager.questIsAvoidWhirlpool = false;
				
				// check if its a harmless boss (skip checking)
				bool check = true;
				// A Boss component marked harmless skips all damage handling.
				Boss b = other.GetComponent<Boss>();
				if(b && b.harmless)
					check = false;
				
				
				if(check)
				{
					// shield is intact
					if(ActivePower == PowerUp.SHIELD && powerEndurance > 0)
					{
						if(Shield.myShieldState == ShieldPowerUp.ShieldState.FADE || Shield.myShieldState == ShieldPowerUp.ShieldState.IDLE || Shield.myShieldState == ShieldPowerUp.ShieldState.WAIT_FOR_IDLE)
						{
							Shield.myShieldState = ShieldPowerUp.ShieldState.DAMAGE;
							PowShieldDamageCount++;
							shieldDmgConsec++;
							if(other.name.Contains(GameConstants.EAGLE_OBSTACLE))
								shielddamageEagle = true;
						}
						return;
					}
					else if(ActivePower == PowerUp.DASH)
					{
						// The dash passes through hazards without damage and only records that it
						// did so.
						PowDashOnSpike = true;
						shieldDmgConsec = 0;
						return;
					}
					else if(myState != State.DIE && myState != State.GAMEOVER && !EscapeSequenceInitiated)
					{
						// Only a character that is not already dying, ended or escaping is sent to
						// DIE.
						myState = State.DIE;
					}
				}
			}
		}
		
		// Capture is ignored during a dash, hides any shield and ends the game through INVISIBLE.
		if(otherTag == GameConstants.TAG_CAPTURES_PLAYER && !invincible )
		{
			if(ActivePower == PowerUp.DASH)
				return;
			// shield is intact
			if(ActivePower == PowerUp.SHIELD) 
				Shield.myShieldState = ShieldPowerUp.ShieldState.INVISIBLE;
			
			if(myState != State.INVISIBLE)
				myState = State.INVISIBLE;
		}
		
		if(otherTag == GameConstants.TAG_HOLDS_PLAYER && myState != State.HOLD && myState != State.GAMEOVER && !EscapeSequenceInitiated && !invincible)
		{
			capturer = other.transform;
			myState = State.HOLD;
			// HOLD is already set when this check runs, so during a dash the early return only
			// skips the shield handling.
			if(ActivePower == PowerUp.DASH)
				return;
			// shield is intact
			if(ActivePower == PowerUp.SHIELD)
			{
				PowShieldOnHold = true;
				Shield.myShieldState = ShieldPowerUp.ShieldState.INVISIBLE;
			}
		}
		
		// if bush
		if(otherTag == GameConstants.TAG_TREE_BUSH)
		{
			// The bush's or leaves' parent must carry a GameTree; the rustle flag is left for it
			// to handle.
			other.transform.parent.GetComponent<GameTree>().RustleBush = true;
		}
		// if leaves
		else if(other.tag == GameConstants.TAG_TREE_LEAVES)
		{
			other.transform.parent.GetComponent<GameTree>().RustleLeaves = true;
		}
	} // OnTriggerEnter2D
	
	void OnTriggerExit2D(Collider2D other )
	{
		string otherTag = other.tag;
		
		// avoid colliding with self
		if(otherTag == GameConstants.TAG_PLAYER)
			return;
		
		if(otherTag == GameConstants.TAG_JUMP_PLATFORM || otherTag == GameConstants.TAG_JUMP_PLATFORM_SPECIAL)
		{
			// Leaving a platform revokes the unused jump and re-arms JumpCount for the next
			// platform.
			clearForJump = false;
			jumpedOnPlatform = false;
		}
		
		if(otherTag == GameConstants.TAG_TREE_BUSH && myState != PlayerCharacter.State.DIE && myState != PlayerCharacter.State.GAMEOVER)
		{
			// Bush touches are counted on exit, and not while dying or after game over.
			GameTree.TouchBush++;
		}
		
		if(otherTag == GameConstants.TAG_KILLS_PLAYER || otherTag == GameConstants.TAG_BOSS_MELEE)
		{	 
			// shield is intact
			if(ActivePower == PowerUp.SHIELD && powerEndurance > 0)
			{
				// One contact costs one endurance point. With endurance 3, three hazard exits
				// leave 0, and Update then ends the shield on its next frame.
				if(Shield.myShieldState == ShieldPowerUp.ShieldState.FADE || Shield.myShieldState == ShieldPowerUp.ShieldState.IDLE || Shield.myShieldState == ShieldPowerUp.ShieldState.WAIT_FOR_IDLE)
					powerEndurance--;
			}
		} 
	}
	
	/// <summary>
	/// Loads each skill's saved level, then that level's stats from SkillTable. An index that
	/// matches none of the listed ids is skipped and keeps its previous values. The glide and kick
	/// durations used by FixedUpdate are refreshed from the table at the end.
	/// </summary>
	public static void InitializePowerUps()
	{
		SkillTable.Initialize();
		ShopItemTable.Initialize();
		for (int i = 0;i<5;i++)
		{
			//Get Level From Save Data
			if(i == (int)PowerUp.SHIELD) 
				powerUp[i].level = GameManager.myGameSaveData.GetShieldLevel(); 
			else if(i == (int)PowerUp.DASH) 
				powerUp[i].level = GameManager.myGameSaveData.GetPowDashLevel();
			else if(i == (int)PowerUp.SPITOON) 
				powerUp[i].level = GameManager.myGameSaveData.GetSpitoonLevel(); 
			else if(i == (int) SkillTable.SKILL_ID.SKILL_GLIDE) 
				powerUp[i].level = GameManager.myGameSaveData.GetTailUpgradeLvl(); 
			else if(i == (int) SkillTable.SKILL_ID.SKILL_DASH) 
				powerUp[i].level = GameManager.myGameSaveData.GetFeetUpgradeLvl(); 
			else
				continue;
			
			// Initialize skill constants from Skill Table
			powerUp[i].maxLevel = SkillTable.GetMaxLevel((SkillTable.SKILL_ID) i);
			powerUp[i].duration = SkillTable.GetDuration((SkillTable.SKILL_ID) i, powerUp[i].level);
			powerUp[i].strength = SkillTable.GetStrength((SkillTable.SKILL_ID) i, powerUp[i].level);
			powerUp[i].endurance = SkillTable.GetEndurance((SkillTable.SKILL_ID) i, powerUp[i].level);
			powerUp[i].cooldown = SkillTable.GetCoolDown((SkillTable.SKILL_ID) i);
			powerUp[i].coinCost = SkillTable.GetCoinCost((SkillTable.SKILL_ID) i, powerUp[i].level);
		}
		glideDuration = powerUp[(int)SkillTable.SKILL_ID.SKILL_GLIDE].duration;
		kickDuration = powerUp[(int)SkillTable.SKILL_ID.SKILL_DASH].duration;
	}
	
	/// <summary>
	/// Returns the current level of the skill id given.
	/// </summary>
	/// <returns>The skill level.</returns>
	/// <param name="id">Identifier.</param>
	public static int GetCurrentSkillLevel(SkillTable.SKILL_ID id)
	{
		// Reads from the table built by InitializePowerUps; 0 before it has run.
		return powerUp[(int)id].level;
	}
	
	/// <summary>
	/// Sets the current level of the skill id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="level">Level.</param>
	public static void SetCurrentSkillLevel(SkillTable.SKILL_ID id, int level)
	{
		// Writes the level to save data, saves and rebuilds every skill's stats. An unknown id
		// returns without saving or rebuilding.
		if(id == SkillTable.SKILL_ID.SKILL_SHIELD) 
			GameManager.myGameSaveData.SetShieldLevel(level);
		else if(id == SkillTable.SKILL_ID.SKILL_POWERDASH) 
			GameManager.myGameSaveData.SetPowDashLevel(level);
		else if(id == SkillTable.SKILL_ID.SKILL_SPITOON) 
			GameManager.myGameSaveData.SetSpitoonLevel(level);
		else if(id == SkillTable.SKILL_ID.SKILL_GLIDE) 
			GameManager.myGameSaveData.SetTailUpgradeLvl(level);
		else if(id == SkillTable.SKILL_ID.SKILL_DASH) 
			GameManager.myGameSaveData.SetFeetUpgradeLvl(level);
		else 
			return;

		GameManager.SaveGame();
		InitializePowerUps();
	}

} // class
