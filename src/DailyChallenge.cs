/*
 * Keeps the daily challenge in static state. Initialize compares the saved last-launch date with
 * today to decide whether a challenge is open, then reads the target score and rewards for the
 * current level from the DailyChallenges XML resource. ClaimRewards pays out, advances the level
 * through the cycle 1 to 7 and records completion. Initialize has to run before the values are
 * read.
 */
using UnityEngine;
using System;
using System.Xml;

public class DailyChallenge {
	
	public enum ChallengeID {
		DAY1,
		DAY2,
		DAY3,
		DAY4,
		DAY5,
		DAY6,
		DAY7
	};
	
	public enum ChallengeProperty {
		SCORE,
		COINS,
		GEMS
	};

	private static bool initialized;
	
	private static TextAsset xmlData;
	private static XmlDocument xmlDoc;

	public static bool IsRewardsClaimed {
		get;
		set;
	}
	
	public static bool IsAvailable {
		get;
		private set;
	}

	public static bool ForceShowWindow {
		get;
		set;
	}

	public static int TargetScore {
		get;
		set;
	}

	public static int RewardCoins {
		get;
		set;
	}

	public static int RewardGems {
		get;
		set;
	}

	public static int ChallengeLevel {
		get;
		private set;
	}

	public static void Initialize() {
		// initialized is set only after the XML loads, so if the resource is missing, each call
		// repeats the date check.
		if(initialized) return;

		DateTime lastDay = GameManager.dateLastLaunched;
		bool isCompleted = GameManager.myGameSaveData.IsDailyChallengeCompleted();
		ChallengeLevel = GameManager.myGameSaveData.GetDailyChallengeLevel();
		IsRewardsClaimed = isCompleted;

		int lastDayOfYear = lastDay.DayOfYear;
		int todayOfYear = DateTime.Now.DayOfYear;

		Debug.Log("last day: "+lastDayOfYear+", today: "+todayOfYear);
		Debug.Log("completed? "+isCompleted);

		// Only the day of the year is compared; for example, a last launch on day 45 and today
		// being day 46 opens a new challenge.
		if(lastDayOfYear != todayOfYear || GameInit.firstRunEver) {
			Debug.Log("New challenge!");
			IsAvailable = true;
			ForceShowWindow = true;
			isCompleted = false;
			IsRewardsClaimed = false;
			GameManager.myGameSaveData.SetDailyChallengeCompleted(false);
			// Saved with today as the last launch, so a second start today finds both.
			GameManager.myGameSaveData.SetDateLastLaunched();
			GameManager.SaveGame();
		} else if(!isCompleted) {
			IsAvailable = true;
		}

		xmlData = Resources.Load("DailyChallenges") as TextAsset;
		if(xmlData != null) {
			string xmlValue;
			ChallengeID id;
			ChallengeProperty propID;

			xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlData.text);

			// ChallengeLevel is 1-based while DAY1 is 0, so level 3 maps to DAY3; any level
			// outside 1 to 7 has no matching name.
			id = (ChallengeID)(ChallengeLevel-1);

			propID = ChallengeProperty.SCORE;
			// For example, this builds database/challenge[@id='DAY3']/property[@id='SCORE']; if no
			// node matches, reading InnerText throws.
			xmlValue = xmlDoc.SelectSingleNode("database/challenge[@id='"+id.ToString()
			                                   +"']/property[@id='"+propID.ToString()+"']").InnerText;
			TargetScore = Convert.ToInt32(xmlValue);
			
			propID = ChallengeProperty.COINS;
			xmlValue = xmlDoc.SelectSingleNode("database/challenge[@id='"+id.ToString()
			                                   +"']/property[@id='"+propID.ToString()+"']").InnerText;
			RewardCoins = Convert.ToInt32(xmlValue);
			
			propID = ChallengeProperty.GEMS;
			xmlValue = xmlDoc.SelectSingleNode("database/challenge[@id='"+id.ToString()
			                                   +"']/property[@id='"+propID.ToString()+"']").InnerText;
			RewardGems = Convert.ToInt32(xmlValue);

			initialized = true;
		}
	}

	public static void ClaimRewards() {
		GameManager.AddCoinPurse(RewardCoins, false);
		GameManager.AddGemPurse(RewardGems, false);
		// The level wraps, so 7 goes back to 1, and otherwise, for example, 2 becomes 3.
		if(ChallengeLevel < 7) {
			ChallengeLevel++;
		} else {
			ChallengeLevel = 1;
		}

		IsRewardsClaimed = true;
		IsAvailable = false;
		// The level saved here is already advanced, so the next Initialize loads the following
		// challenge; nothing here calls SaveGame.
		GameManager.myGameSaveData.SetDailyChallengeLevel(ChallengeLevel);
		GameManager.myGameSaveData.SetDailyChallengeCompleted(true);
	}
}
