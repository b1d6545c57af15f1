/*
 * Power-up button with a timed cooldown. EnterCooldownState puts it in DISABLED, and on the next
 * frame Update moves it to COOLDOWN. There the meter material's _Cutoff tracks the share of the
 * duration that has passed on GameTimer. When that share reaches 1 the button glows, waits for the
 * glow-end animation and goes back to IDLE. This Update replaces the base one and scans input only
 * in IDLE, PRESSED and BOUNCE, so taps are ignored during cooldown, glow and disabled states.
 */
using UnityEngine;

public class ButtonPowerUp : Button {

	public bool Cooldown {get; set;}
	public GameObject cooldownMeter;
	
	private float cdTime;
	private float cdValue = 0f;
	private float cdStart;

	public bool InsufficientCoin {get; set;}

	/// <summary>
	/// duration is the cooldown length in GameTimer units; the button goes DISABLED first and switches to
	/// COOLDOWN on its next Update.
	/// </summary>
	public void EnterCooldownState(float duration)
	{
		// The duration and start time stored here drive the progress in COOLDOWN; the meter starts
		// at the same 0.1 that the DISABLED state keeps writing.
		cdTime = duration;
		this.cooldownMeter.renderer.material.SetFloat("_Cutoff", 0.1f);
		cdValue = 1f;
		cdStart = GameManager.GameTimer;

		Cooldown = true;
		this.myState = Button.State.DISABLED;
	}

	public void EnterIdleState()
	{
		this.cooldownMeter.renderer.material.SetFloat("_Cutoff", 1f);
		myState = Button.State.IDLE;
	}

	public void EnterGlowState()
	{
		this.myState = ButtonPowerUp.State.GLOW;
		SoundManager.PlaySfx(SoundManager.SfxIndex.NOTIFY1);
	}

	//Callback to initialize the Button
	new private void Start()
	{
		// base.Start gets the Animator and sets the default state before the meter value is set.
		base.Start();
		// disable the cooldown meter
		this.cooldownMeter.renderer.material.SetFloat("_Cutoff", 1f);
		InsufficientCoin = false;
	}

	//Callback to update the Button's state each frame
	new private void Update()
	{
		AnimatorStateInfo animState = myAnimator.GetCurrentAnimatorStateInfo(0);
		switch(myState)
		{
			case Button.State.LOCKED_UNSHADED:
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_IDLE))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_IDLE);
				else
					myAnimator.enabled = false;
				break;
			
			case Button.State.COOLDOWN:
				// Share of the cooldown that has passed: with cdStart 10 and cdTime 5, GameTimer
				// 12.5 gives 0.5, and the value reaches 1 at 15.
				cdValue = (GameManager.GameTimer - cdStart) / cdTime;
				//should kick the button into IDLE state after cdTime
				this.cooldownMeter.renderer.material.SetFloat("_Cutoff", cdValue);
				
				// Reads back the value just written, so the glow starts on the first frame on
				// which elapsed time is at least cdTime.
				if (this.cooldownMeter.renderer.material.GetFloat("_Cutoff") >= 1f)
				{
					EnterGlowState();
					Cooldown = false;
				}
				break;
			
			case Button.State.IDLE:
				ScanInput ();
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_IDLE))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_IDLE);
				else
					myAnimator.enabled = false;
				break;
			
			case Button.State.PRESSED:
				ScanInput ();
				myAnimator.enabled = true;
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_PRESSED))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_PRESSED);
				break;
			
			case Button.State.BOUNCE:
				ScanInput ();
				myAnimator.enabled = true;
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_BOUNCE))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_BOUNCE);
				break;
			
			case Button.State.DISABLED:
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_IDLE))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_IDLE);
				else
					myAnimator.enabled = false;

				this.cooldownMeter.renderer.material.SetFloat("_Cutoff", 0.1f);
				// The button stays DISABLED with the meter at 0.1 until Cooldown is set;
				// EnterCooldownState sets both, so it moves to COOLDOWN one frame later.
				if(this.Cooldown) this.myState =  Button.State.COOLDOWN;
				break;
			
			case Button.State.GLOW:
				myAnimator.enabled = true;
				// The glow trigger fires once, and the state moves on to GLOW_WAIT in the same
				// frame; if the animator already shows a glow-tagged state, the button stays in
				// GLOW until it leaves it.
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_GLOW))
				{
					this.cooldownMeter.renderer.material.SetFloat("_Cutoff", 1f);
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_GLOW);
					myState = Button.State.GLOW_WAIT;
					InsufficientCoin = false;
				}
				break;

			case Button.State.GLOW_WAIT:
				// Going back to idle waits for the animator to reach a state tagged as the end of
				// the glow, not for a fixed time.
				if(animState.IsTag(GameConstants.ANIM_STRING_BUTTON_GLOW_END))
					EnterIdleState();

				break;

			// While pressed from a glow, no input is scanned and the meter is held at 0.1.
			case Button.State.PRESSED_GLOW:
				myAnimator.enabled = true;
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_PRESSED))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_PRESSED);
				
				this.cooldownMeter.renderer.material.SetFloat("_Cutoff", 0.1f);
				break;
		}
	}		

	// Override method
	// Power up buttons override ScanInput to do other stuffs
	new protected void ScanInput()
	{
		// Only scan input when not cooling down or disabled
		if (this.myState != Button.State.COOLDOWN &&
		    this.myState != Button.State.DISABLED)
		{
			// Update calls this only in IDLE, PRESSED and BOUNCE, so this guard matters only for
			// other callers.
			base.ScanInput();
		}
	}
	
}
