/*
 * Loads per-skill data from the "PlayerSkills" XML resource once into a static array indexed by
 * SKILL_ID. Each skill gets one Stats entry per level, up to its MAX_LEVEL. Initialize finds each
 * value by XPath on the skill id and the property or stat id, then converts numbers from text. The
 * getters read the cached array, and their level arguments count from 1. Name and description are
 * stored as StringTable id names and localized on each request.
 */
using UnityEngine;
using System.Xml;

public class SkillTable 
{
	public enum SKILL_ID
	{
		SKILL_SHIELD,
		SKILL_POWERDASH,
		SKILL_SPITOON,
		SKILL_DASH,
		SKILL_GLIDE,
		/// <summary>
		/// COUNT is not a skill. Its value equals the number of skills before it and sets the table
		/// size.
		/// </summary>
		COUNT
	}

	private struct SkillStruct
	{
		public string icon;
		public string name;
		public string description;

		public int statCount;
		public int maxLevel;
		public int cooldown;

		public struct Stats
		{
			public int reqLevel;
			public float duration;
			public int endurance;
			public int strength;
			public int coinCost;
			public int cost;
		}

		public Stats[] myStats;
	}

	private static TextAsset xmlData;
	private static XmlDocument xmlDoc;
	private static SkillStruct[] myStruct;
	public static bool initialized = false;

	private static int count;

	public static void Initialize()
	{
		if(initialized)
		{
			return;
		}
		
		xmlData = (TextAsset)Resources.Load("PlayerSkills");
		
		if(xmlData != null)
		{
			xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlData.text);
			initialized = true;
		}

		count = (int) SKILL_ID.COUNT;
		myStruct = new SkillStruct[count];

		for(int i=0; i < count; ++i)
		{
			myStruct[i].icon = GetPropertyValue((SKILL_ID) i, "ICON");
			myStruct[i].name = GetPropertyValue((SKILL_ID) i, "NAME");
			myStruct[i].description = GetPropertyValue((SKILL_ID) i, "DESCRIPTION");
			// Property values have no fallback. A missing property node or text that is not a
			// number throws during Initialize.
			myStruct[i].statCount = System.Convert.ToInt32(GetPropertyValue((SKILL_ID) i, "STAT_COUNT"));
			myStruct[i].maxLevel = System.Convert.ToInt32(GetPropertyValue((SKILL_ID) i, "MAX_LEVEL"));
			myStruct[i].cooldown = System.Convert.ToInt32(GetPropertyValue((SKILL_ID) i, "COOLDOWN"));

			// A skill with MAX_LEVEL 3 gets three Stats entries, filled from LEVEL_1 to LEVEL_3 by
			// passing j + 1.
			myStruct[i].myStats = new SkillStruct.Stats[myStruct[i].maxLevel];
			for(int j = 0; j < myStruct[i].maxLevel; ++j)
			{
				myStruct[i].myStats[j].reqLevel = System.Convert.ToInt32(GetStatValue((SKILL_ID) i, j + 1, "REQ_LEVEL"));
				myStruct[i].myStats[j].duration = (float) System.Convert.ToDouble(GetStatValue((SKILL_ID) i, j + 1, "DURATION"));
				myStruct[i].myStats[j].endurance = System.Convert.ToInt32(GetStatValue((SKILL_ID) i, j + 1, "ENDURANCE"));
				myStruct[i].myStats[j].strength = System.Convert.ToInt32(GetStatValue((SKILL_ID) i, j + 1, "STRENGTH"));
				myStruct[i].myStats[j].coinCost = System.Convert.ToInt32(GetStatValue((SKILL_ID) i, j + 1, "COIN_COST"));
				myStruct[i].myStats[j].cost = System.Convert.ToInt32(GetStatValue((SKILL_ID) i, j + 1, "COST"));
			}
		}
	}

	public static string GetIconName(SKILL_ID id)
	{
		return myStruct[(int)id].icon;
	}

	/// <summary>
	/// Enum.Parse throws if the stored name is not a StringTable.STRING_ID member.
	/// </summary>
	public static string GetSkillName(SKILL_ID id)
	{
		string resString = myStruct[(int)id].name;
		StringTable.STRING_ID strId = (StringTable.STRING_ID) System.Enum.Parse(typeof(StringTable.STRING_ID), resString);
		return StringTable.StringById(strId, 0);
	}

	public static string GetSkillDescription(SKILL_ID id)
	{
		string resString = myStruct[(int)id].description;
		StringTable.STRING_ID strId = (StringTable.STRING_ID) System.Enum.Parse(typeof(StringTable.STRING_ID), resString);
		return StringTable.StringById(strId, 0);
	}


	public static int GetMaxLevel(SKILL_ID id)
	{
		return myStruct[(int)id].maxLevel;
	}

	public static int GetStatCount(SKILL_ID id)
	{
		return myStruct[(int)id].statCount;
	}

	public static int GetCoolDown(SKILL_ID id)
	{
		return myStruct[(int)id].cooldown;
	}

	/// <summary>
	/// level counts from 1: level 1 reads myStats[0], and level 0 or a level above GetMaxLevel is
	/// out of range.
	/// </summary>
	public static int GetReqLevel(SKILL_ID id, int level)
	{
		return myStruct[(int) id].myStats[level - 1].reqLevel;
	}

	public static float GetDuration(SKILL_ID id, int level)
	{
		return myStruct[(int) id].myStats[level - 1].duration;
	}

	public static int GetEndurance(SKILL_ID id, int level)
	{
		return myStruct[(int) id].myStats[level - 1].endurance;
	}

	public static int GetStrength(SKILL_ID id, int level)
	{
		return myStruct[(int) id].myStats[level - 1].strength;
	}

	public static int GetCoinCost(SKILL_ID id, int level)
	{
		return myStruct[(int) id].myStats[level - 1].coinCost;
	}


	public static int GetCost(SKILL_ID id, int level)
	{
		return myStruct[(int) id].myStats[level - 1].cost;
	}

	private static string GetPropertyValue(SKILL_ID id, string propertyId)
	{
		if(!initialized)
		{
			return "0";
		}

		return xmlDoc.SelectSingleNode("database/item[@id='"+ id.ToString() + "']/property[@id='" + propertyId + "']").InnerText;
	}

	private static string GetStatValue(SKILL_ID id, int level, string statId)
	{
		if(!initialized)
		{
			return "0";
		}

		string resString;
		// A missing stat node throws when InnerText is read. The catch turns that into "0", as
		// does empty text below, so any stat a level leaves out reads as zero.
		try
		{
			resString = xmlDoc.SelectSingleNode("database/item[@id='"+ id.ToString() + "']/property[@id='LEVEL_" + level + "']/stat[@id='" + statId + "']").InnerText;
		}
		catch (System.Exception e) 
		{
			resString = "0";
		}
		
		if(resString.Length == 0)
		{
			resString = "0";
		}

		return resString;
	}
}
