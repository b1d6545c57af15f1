/*
 * Shows one upgradeable skill in the upgrade window. Start turns the row's Index into a skill id,
 * reads that skill's name, icon, cost and level, and builds one level indicator per possible
 * level. Update re-reads the player's skill level each frame, so the cost and level text follow
 * purchases made in MenuUpgrade. UpgradeSkill lights one indicator, and OnDestroy removes the
 * indicators.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Defines the upgradable list item.
/// </summary>
public class MenuUpgradeListItem : UIWindowListItem 
{
	public TextMesh				textName;
	public TextMesh				textCost;
	public TextMesh				textCurrentLevel;

	public SpriteRenderer		spriteIcon;

	public Transform			skillIndicatorPos;
	public GameObject			skillIndicatorPrefab;
	private List<SkillLevelIndicator>		levelIndicator;
	
	private SkillTable.SKILL_ID	skillId;
	private int					currentSkillLevel;
	private int					maxLevel;

	void Start ()
	{
		SkillTable.Initialize();

		// Index must be set before Start runs, because the skill id is taken from the row
		// position; MenuUpgrade sets it right after instantiating.
		skillId = (SkillTable.SKILL_ID)Index;
		currentSkillLevel = PlayerCharacter.GetCurrentSkillLevel(skillId);
		maxLevel = SkillTable.GetMaxLevel(skillId);

		textName.text = SkillTable.GetSkillName(skillId);


		levelIndicator = new List<SkillLevelIndicator>();

		// COST DISPLAY ────────────────────────────────────────────────────────────────
		
		ShowCost();
		ShowLevel();

		// ────────────────────────────────────────────────────────────────
		
		
		
		// ICON SPRITE DISPLAY ────────────────────────────────────────────────────────────────
		
		string iconName = SkillTable.GetIconName(skillId);
		
		spriteIcon.sprite = Resources.Load<Sprite>("Skill_Icons/" + iconName);
		
		// ────────────────────────────────────────────────────────────────


		// SKILL INDICATORS ────────────────────────────────────────────────────────────

		for (int i = 0; i < maxLevel; i++)
		{
			// Indicators are spaced 0.6 world units to the right of skillIndicatorPos. With a max
			// level of 3 they sit at x, x+0.6 and x+1.2.
			Vector3 right = new Vector3(skillIndicatorPos.position.x + 0.6f * i, skillIndicatorPos.position.y, skillIndicatorPos.position.z);		

			GameObject newLevelIndicator;

			newLevelIndicator = Instantiate(skillIndicatorPrefab, right, Quaternion.identity) as GameObject; 
			
			// Set to containers as parent
			newLevelIndicator.transform.parent = this.transform;

			levelIndicator.Add(newLevelIndicator.GetComponent<SkillLevelIndicator>());

			levelIndicator[i].skillId = skillId;
			// Indicator levels count from 1, so list entry i stands for level i+1.
			levelIndicator[i].skillLevel = i + 1;
		}
	}

	void ShowLevel()
	{
		if (currentSkillLevel <= 0)
		{
			textCurrentLevel.text = "Locked";
		}
		else
		{
			textCurrentLevel.text = "LVL" + currentSkillLevel;
		}
	}
	
	void ShowCost()
	{
		// At the max level there is no next level to price.
		if (currentSkillLevel == maxLevel)
		{
			textCost.text = "N/A";
		}
		else
		{
			textCost.text = SkillTable.GetCost(skillId, currentSkillLevel+1).ToString();
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		currentSkillLevel = PlayerCharacter.GetCurrentSkillLevel(skillId);

		base.Update();

		ShowCost();
		ShowLevel();
	}

	void OnDestroy()
	{
		// destroy skill indicators on destroy
		foreach (SkillLevelIndicator item in levelIndicator)
		{
			Destroy(item.gameObject);
		}
	}


	// Activate the skill level indicator
	public void UpgradeSkill(int level)
	{
		// level is used as a 0-based list index. MenuUpgrade passes the level held before buying,
		// so going from level 1 to 2 activates entry 1, the indicator for level 2.
		levelIndicator[level].Activate();
	}
}
