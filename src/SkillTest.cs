using UnityEngine;

/// <summary>
/// Logs shield skill data when the scene starts, to check the table loads.
/// </summary>
public class SkillTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Init
		SkillTable.Initialize();
		
		// Printing example
		Debug.Log(SkillTable.GetSkillName(SkillTable.SKILL_ID.SKILL_SHIELD));
		// Initialize must run before these lookups, since the getters read the table it loads.
		Debug.Log(SkillTable.GetSkillDescription(SkillTable.SKILL_ID.SKILL_SHIELD));
		Debug.Log("ENDURANCE: " + SkillTable.GetEndurance(SkillTable.SKILL_ID.SKILL_SHIELD, 1));
		Debug.Log("COST: " + SkillTable.GetCost(SkillTable.SKILL_ID.SKILL_SHIELD, 1));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
