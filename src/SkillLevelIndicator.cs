/*
 * Shows one skill level's marker as locked or lit. Start looks up the player level that skillLevel
 * requires. Update shows the locked sprite while the game level is below it, and the lit sprite
 * once the player's skill reaches skillLevel.
 */
using UnityEngine;

public class SkillLevelIndicator : MonoBehaviour 
{
	public SpriteRenderer renderLocked;
	public SpriteRenderer renderOn;
	public ParticleSystem myParticleSystem;
	public SkillTable.SKILL_ID skillId;
	/// <summary>
	/// Must be at least 1, because GetReqLevel reads entry level - 1.
	/// </summary>
	public int skillLevel = 0;
	private int requiredLevel;

	void Start () 
	{
		SkillTable.Initialize();
		requiredLevel = SkillTable.GetReqLevel(skillId, skillLevel);
	}
	
	void Update () 
	{
		// When neither branch holds, both renderers keep the enabled state they already have.
		if(GameManager.Level < requiredLevel)
		{
			renderOn.enabled = false;
			renderLocked.enabled = true;
		}
		else if(PlayerCharacter.GetCurrentSkillLevel(skillId) >= skillLevel)
		{
			renderLocked.enabled = false;
			renderOn.enabled = true;
		}
	}

	public void Activate()
	{
		myParticleSystem.Play();
	}
}
