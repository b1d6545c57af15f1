/*
 * Drives a shield's Animator from a state value that other code sets. Each frame, Update reads the
 * current state on layer 0 and compares its tag with the wanted state. If they differ, it fires
 * the matching trigger, so the trigger repeats until the animator gets there. DAMAGE plays a
 * sound, fires once and then moves to WAIT_FOR_IDLE, which returns to IDLE when the idle-tagged
 * state plays. DISAPPEAR settles into INVISIBLE when the invisible-tagged state plays.
 */
using UnityEngine;

public class ShieldPowerUp : MonoBehaviour 
{
	public enum ShieldState
	{
		INVISIBLE,
		IDLE,
		FADE,
		DISAPPEAR,
		DAMAGE,
		WAIT_FOR_IDLE
	}

	private Animator shieldAnim;
	private AnimatorStateInfo shieldAnimState;
	/// <summary>
	/// This is the only input. Setting a value is a request that Update carries out over later
	/// frames. Start resets it to INVISIBLE, so a value set before Start runs is lost.
	/// </summary>
	public ShieldPowerUp.ShieldState myShieldState { get; set; }

	public void PlayShieldIdleSound()
	{
		SoundManager.PlaySfx(SoundManager.SfxIndex.SHIELD, this.gameObject.audio);
	}

	public void PlayShieldFadeSound()
	{
		SoundManager.PlaySfx(SoundManager.SfxIndex.SHIELD_FADE, this.gameObject.audio);
	}

	private void Start () 
	{
		this.myShieldState = ShieldPowerUp.ShieldState.INVISIBLE;
		shieldAnim = this.gameObject.GetComponent<Animator>();
	}

	private void Update () 
	{
		shieldAnimState = shieldAnim.GetCurrentAnimatorStateInfo(0);

		switch (this.myShieldState) 
		{
			case ShieldPowerUp.ShieldState.IDLE:
				// Checking the tag first means the trigger is not set again while the idle
				// animation is already playing.
				if (!shieldAnimState.IsTag(GameConstants.ANIM_STRING_SHIELD_IDLE))
				{
					shieldAnim.SetTrigger(GameConstants.ANIM_STRING_SHIELD_IDLE);
				}
				break;
			case ShieldPowerUp.ShieldState.DISAPPEAR:
				if (shieldAnimState.IsTag(GameConstants.ANIM_STRING_SHIELD_INVISIBLE))
				{
					this.myShieldState = ShieldPowerUp.ShieldState.INVISIBLE;
				}
				else if (!shieldAnimState.IsTag(GameConstants.ANIM_STRING_SHIELD_DISAPPEAR))
				{
					// The sound and the trigger go out together on every frame the animator is in
					// neither the disappear-tagged nor the invisible-tagged state.
					SoundManager.PlaySfx(SoundManager.SfxIndex.SHIELD_DISAPPEAR, this.gameObject.audio);
					shieldAnim.SetTrigger(GameConstants.ANIM_STRING_SHIELD_DISAPPEAR);
				}
				break;
			case ShieldPowerUp.ShieldState.INVISIBLE:
				if (!shieldAnimState.IsTag(GameConstants.ANIM_STRING_SHIELD_INVISIBLE))
				{
					shieldAnim.SetTrigger(GameConstants.ANIM_STRING_SHIELD_INVISIBLE);
				}
				break;
			case ShieldPowerUp.ShieldState.FADE:
				if (!shieldAnimState.IsTag(GameConstants.ANIM_STRING_SHIELD_FADE))
				{
					shieldAnim.SetTrigger(GameConstants.ANIM_STRING_SHIELD_FADE);
				}
				break;
			case ShieldPowerUp.ShieldState.DAMAGE:
				if (!shieldAnimState.IsTag(GameConstants.ANIM_STRING_SHIELD_DAMAGE))
				{
					SoundManager.PlaySfx(SoundManager.SfxIndex.SHIELD_DAMAGE, this.gameObject.audio);
					shieldAnim.SetTrigger(GameConstants.ANIM_STRING_SHIELD_DAMAGE);
					// Leaving DAMAGE at once means the damage sound and trigger fire once per
					// request, not on every frame until the animator changes state.
					this.myShieldState = ShieldPowerUp.ShieldState.WAIT_FOR_IDLE;
				}
				break;
			case ShieldPowerUp.ShieldState.WAIT_FOR_IDLE:
				if (shieldAnimState.IsTag(GameConstants.ANIM_STRING_SHIELD_IDLE))
				{
					this.myShieldState = ShieldPowerUp.ShieldState.IDLE;
				}
				break;
		}
	}
}
