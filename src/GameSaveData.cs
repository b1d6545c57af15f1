/*
 * Holds a player's progress, including scores, coins, gems, upgrade levels, quest progress, daily
 * challenge data and flags. It converts that progress to and from a colon-separated text record
 * kept in PlayerPrefs. FromString builds a fresh default object and overwrites only the fields
 * present in the text, so shorter records still load; ToString writes the fields in the same
 * positional order. Cloud data arrives as bytes and is decoded by FromBytes. MergeWith then folds
 * it into GameManager.myGameSaveData by keeping the larger value per field and OR-ing quest stage
 * flags, and saves the result. The constructor also reads or writes the last-launch date under its
 * own PlayerPrefs key.
 */
using System;
using UnityEngine;  //for playerpref class
using System.Collections.Generic;   //for List


/*
	this class is used for saving and loading user progress
	highscore
	cloud save
*/
public class GameSaveData
{
	/// <summary>
	/// Ten slots filled with zeros by the constructor, written as the first positional field with
	/// entries joined by '~'.
	/// </summary>
	private List<long> Highscore;	//storing highscores based on mode
	/// <summary>
	/// Dotted version text that MergeWith compares with CompareVersions; it defaults to "1.0".
	/// </summary>
	private string QuestVersion;

	/// <summary>
	/// Separate from the Highscore list; MergeWith compares it, but ToString and FromString do not
	/// include it, so it lives only in memory.
	/// </summary>
	private long HighScore{get;set;}
	private long CoinPurse{get;set;}
	private int GameLevel{get;set;}
	private long GameExp{get;set;}
	private int PowDashLevel{get;set;}
	private int ShieldLevel{get;set;}
	private int SpitoonLevel{get;set;}
	private int TailUpgradeLevel{get;set;}
	private int FeetUpgradeLevel{get;set;}
	/// <summary>
	/// 'Y' or 'N'; MergeWith only ever changes it from 'N' to 'Y'.
	/// </summary>
	private char PremiumApp{get;set;}
	private long GemPurse{get;set;}
	/// <summary>
	/// Per-map strings that become '0'/'1' stage flags after a merge; they cannot contain ':', '~'
	/// or '*', because the save format splits on those characters.
	/// </summary>
	private List<string> QuestMaps {get;set;}
	/// <summary>
	/// Parallel to TotalQuestCount, with the same ten slots and index meaning.
	/// </summary>
	private List<short> CompletedQuestCount;
	private List<short> TotalQuestCount;
	private char forcedAssistant{get;set;}
	private int IsAwardBonus {get;set;}
	private int offerwallTimerCoins{get;set;}
	private int offerwallTimerGems{get;set;}
	private int dailyChallengeLevel{get;set;}
	private char dailyChallengeCompleted{get;set;}
	/// <summary>
	/// Not part of the save record; it is stored under its own key as the text of
	/// DateTime.ToBinary.
	/// </summary>
	private DateTime dateLastLaunched{get;set;}

	//constructor
	public GameSaveData()
	{
		//initializing
		HighScore = 0; 
		CoinPurse = 0;
		GameLevel = 1;
		GameExp = 0;
		PowDashLevel = 1;
		ShieldLevel = 1;
		SpitoonLevel = 1;
		TailUpgradeLevel = 1;
		FeetUpgradeLevel = 1;
		PremiumApp = 'N';
		GemPurse = 0;
		QuestVersion = "1.0";
		Highscore = new List<long>();
		QuestMaps = new List<string>();
		CompletedQuestCount = new List<short>();
		TotalQuestCount = new List<short>();
		forcedAssistant = 'Y';
		IsAwardBonus = 0;
		offerwallTimerCoins = 0;
		offerwallTimerGems = 0;
		dateLastLaunched = DateTime.Now;
		dailyChallengeCompleted = 'N';

		//check player prefs if there is a date 
		if(PlayerPrefs.HasKey(GameConstants.DATETIME_LASTLAUNCHED))
		{
			// The stored text is the Int64 from ToBinary, so FromBinary restores the same ticks
			// and DateTimeKind.
			dateLastLaunched = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(GameConstants.DATETIME_LASTLAUNCHED)));
		}
		else
		{
			dateLastLaunched = DateTime.Now;
			// On first run this stores the current time so later constructions find the key.
			// Because FromString also constructs a new object, every parse runs this check.
			SetDateLastLaunched();
		}

		dailyChallengeLevel = 1;

		// Ten entries per list. FromString and MergeWith write into these slots by index, and
		// ToString reads element 0 directly, so the lists must not be empty.
		for(int i = 0; i<10;i++)
		{
			Highscore.Add(0);	//initialize the highscores they are zeroes now
			QuestMaps.Add(string.Empty);	//initialize quest maps
			CompletedQuestCount.Add(0);
			TotalQuestCount.Add(0);
		}
	}

	//daily challenge related methods
	public void SetDailyChallengeCompleted(bool b)
	{
		if(b)
			dailyChallengeCompleted = 'Y';
		else
			dailyChallengeCompleted = 'N';
	}

	public bool IsDailyChallengeCompleted()
	{
		if(dailyChallengeCompleted == 'Y')
			return true;
		else
			return false;
	}
	public DateTime GetDateLastLaunched()
	{
		return dateLastLaunched;	
	}

	/// <summary>
	/// Refreshes the timestamp to now and persists it at once, independently of the main save
	/// record.
	/// </summary>
	public void SetDateLastLaunched()
	{
		dateLastLaunched = DateTime.Now;
		PlayerPrefs.SetString(GameConstants.DATETIME_LASTLAUNCHED, dateLastLaunched.ToBinary().ToString());
	}

	public int GetDailyChallengeLevel()
	{
		return dailyChallengeLevel;	
	}
	public void SetDailyChallengeLevel(int level)
	{
		dailyChallengeLevel = level;
	}
	//Offerwall related methods
	public int GetOfferwallTimerCoins()
	{
		return offerwallTimerCoins;
	}
	public int GetOfferwallTimerGems()
	{
		return offerwallTimerGems;
	}
	public void SetOfferwallTimerCoins(int secs)
	{
		offerwallTimerCoins = secs;
	}

	public void SetOfferwallTimerGems(int secs)
	{
		offerwallTimerGems = secs;
	}
	public bool IsForcedAssistant()
	{
		if(forcedAssistant == 'Y')
			return true;
		return false;
	}

	public void SetForcedAssistant(bool value)
	{
		if(value)
			forcedAssistant = 'Y';
		else
			forcedAssistant = 'N';
	}
	//Highscore related methods
	public long GetHighscoreCount()
	{
		// Always 10, since the class adds entries only in the constructor.
		return Highscore.Count;
	}

	/// <summary>
	/// The index must be 0–9; outside that range List throws ArgumentOutOfRangeException.
	/// </summary>
	public void SetHighscore(int index, long score)
	{
		Highscore[index] = score;
	}

	public long GetHighscore(int index)
	{
		return Highscore[index];
	}

	//Quest related methods
	public void SetQuestMap(int mapIndex, string questStatus)
	{
		QuestMaps[mapIndex] = questStatus;
	}

	public string GetQuestMap(int mapIndex)
	{
		return QuestMaps[mapIndex];
	}

	public void SetCompletedQuestCount(int index, short count)
	{
		CompletedQuestCount[index] = count;
	}

	public short GetTotalQuestCount(int index)
	{
		return TotalQuestCount[index];
	}

	public void SetTotalQuestCount(int index, short count)
	{
		TotalQuestCount[index] = count;
	}
	public short GetCompletedQuestCount(int index)
	{
		return CompletedQuestCount[index];
	}
	public void SetHighScore(long score)
	{
		HighScore = score;
	}
	public long GetHighScore()
	{
		return HighScore;
	}
	public void SetCoinPurse(long coins)
	{
		CoinPurse = coins;
	}
	public long GetCoinPurse()
	{
		return CoinPurse;
	}
	public void SetGameLevel(int level)
	{
		GameLevel = level;
	}
	public int GetGameLevel()
	{
		return GameLevel;
	}
	public void SetGameExp(long exp)
	{
		GameExp = exp;
	}
	public long GetGameExp()
	{
		return GameExp;
	}
	public void SetSpitoonLevel(int level)
	{
		SpitoonLevel = level;
	}
	public int GetSpitoonLevel()
	{
		return SpitoonLevel;
	}
	public void SetPowDashLevel(int level)
	{
		PowDashLevel = level;
	}
	public int GetPowDashLevel()
	{
		return PowDashLevel;
	}
	public void SetShieldLevel(int level)
	{
		ShieldLevel = level;
	}
	public int GetShieldLevel()
	{
		return ShieldLevel;
	}
	public void SetTailUpgradeLvl(int level)
	{
		TailUpgradeLevel = level;
	}
	public int GetTailUpgradeLvl()
	{
		return TailUpgradeLevel;
	}
	public void SetFeetUpgradeLvl(int level)
	{
		FeetUpgradeLevel = level;
	}
	public int GetFeetUpgradeLvl()
	{
		return FeetUpgradeLevel;
	}

	public void SetIsAwardBonus(int value)
	{
		IsAwardBonus = value;
	}
	
	public int GetIsAwardBonus()
	{
		return IsAwardBonus;
	}

	/// <summary>
	/// Stored as given; the merge treats only 'Y' as premium.
	/// </summary>
	public void SetPremiumAppStatus(char premium)
	{
		PremiumApp = premium;
	}

	public char GetPremiumAppStatus()
	{
		return PremiumApp;
	}
	public void SetGemPurse(long gems)
	{
		GemPurse = gems;
	}
	public long GetGemPurse()
	{
		return GemPurse;
	}
	public void SetQuestVersion(string questver)
	{
		QuestVersion = questver;
	}
	public string GetQuestVersion()
	{
		return QuestVersion;
	}
	// Dotted versions compare part by part as numbers ("1.10" after "1.9"); an empty one comes first.
	public static int CompareVersions(string a, string b)
	{
		// Example: "1.0" against "1.0.1" reaches a third part of "" versus "1", giving 0 - 1 = -1,
		// so "1.0" sorts first.
		string[] x = a.Split('.');
		string[] y = b.Split('.');
		for(int i = 0;i<x.Length || i<y.Length;i++)
		{
			string p = i<x.Length ? x[i] : string.Empty;
			string q = i<y.Length ? y[i] : string.Empty;
			// Length decides first, so each part acts as an unsigned digit string, and equal
			// lengths fall back to ordinal order ("12" vs "19" is negative). Only the sign of the
			// result is meaningful.
			int c = p.Length != q.Length ? p.Length - q.Length : string.CompareOrdinal(p, q);
			if(c != 0)
			{
				return c;
			}
		}
		return 0;
	}

	public static GameSaveData FromBytes(byte[] b)
	{
		// Decodes with the platform default encoding to match ToBytes, so both ends of a cloud
		// round trip must share that encoding.
		return FromString(System.Text.Encoding.Default.GetString(b));
	}
	public byte[] ToBytes()
	{
		return System.Text.Encoding.Default.GetBytes(ToString());
	}

	/// <summary>
	/// Writes the text unparsed under the same key SaveToPlayerPref uses, replacing any saved
	/// progress.
	/// </summary>
	public static void SaveDataString(string testData)
	{
		PlayerPrefs.SetString(GameConstants.GAMEDATA_SAVE,testData);
	}

	public static void SaveToPlayerPref(GameSaveData saveData)
	{
		// ToString reads its fields from GameManager.myGameSaveData, so the saved record reflects
		// that object's state.
		string saveString = saveData.ToString();
		Debug.Log("SAVE "+saveString);
		PlayerPrefs.SetString(GameConstants.GAMEDATA_SAVE,saveString);
	}

	public static GameSaveData LoadFromPlayerPref()
	{
		// A missing key yields an empty string, which produces a default object because only field
		// 0 exists.
		return FromString(PlayerPrefs.GetString(GameConstants.GAMEDATA_SAVE, string.Empty));
	}

	public static GameSaveData FromString(string s)
	{
		Debug.Log("LOAD: "+s);
		string[] rootExp, mainExp, highscoresExp;
		GameSaveData newGSDATA = new GameSaveData();

		// Only the text before the first '*' is used.
		rootExp = s.Split('*');
		// Field 0 is the "STMv1" header and is not checked; fields from index 1 onward are
		// positional and must follow ToString's order.
		mainExp = rootExp[0].Split(':');

		// Each field is read only if present, so a shorter record keeps defaults for the fields it
		// lacks. Example: "STMv1:5~0:100" sets Highscore[0]=5, Highscore[1]=0 and CoinPurse=100,
		// and leaves GameLevel at 1.
		if(mainExp.Length > 1)
		{
			highscoresExp = mainExp[1].Split('~');
			if(highscoresExp.Length > 0)
			{
				for(int i =0;i<highscoresExp.Length ;i++)
				{
					// Convert throws FormatException on non-numeric text, and the exception passes
					// to the caller, ending the load.
					newGSDATA.Highscore[i] = Convert.ToInt64(highscoresExp[i]);
				}
			}
		}
		if(mainExp.Length > 2)
		{
			newGSDATA.CoinPurse = Convert.ToInt64(mainExp[2]);
		}
		if(mainExp.Length > 3)
		{
			newGSDATA.GameLevel = Convert.ToInt32(mainExp[3]);
		}
		if(mainExp.Length > 4)
		{
			newGSDATA.GameExp = Convert.ToInt64(mainExp[4]);
		}
		if(mainExp.Length > 5)
		{
			newGSDATA.PowDashLevel = Convert.ToInt32(mainExp[5]);
		}
		if(mainExp.Length > 6)
		{
			newGSDATA.ShieldLevel = Convert.ToInt32(mainExp[6]);
		}
		if(mainExp.Length > 7)
		{
			newGSDATA.TailUpgradeLevel = Convert.ToInt32(mainExp[7]);
		}
		if(mainExp.Length > 8)
		{
			newGSDATA.FeetUpgradeLevel = Convert.ToInt32(mainExp[8]);
		}
		if(mainExp.Length > 9)
		{
			// Convert.ToChar requires a string of exactly one character.
			newGSDATA.PremiumApp = Convert.ToChar(mainExp[9]);
		}
		if(mainExp.Length > 10)
		{
			newGSDATA.GemPurse = Convert.ToInt64(mainExp[10]);
		}
		if(mainExp.Length > 11)
		{
			// Kept as text; it uses '.' rather than ':', so it stays within one field.
			newGSDATA.QuestVersion = mainExp[11];

		}
		if(mainExp.Length > 12)
		{
			string[] completedQuest;
			completedQuest = mainExp[12].Split('~');

			if(completedQuest.Length > 0)
			{
				for(int i =0;i<completedQuest.Length ;i++)
				{
					newGSDATA.CompletedQuestCount[i] = Convert.ToInt16(completedQuest[i]);
				}
			}
		}
		if(mainExp.Length > 13)
		{
			string[] totalQuest;
			totalQuest = mainExp[13].Split('~');

			if(totalQuest.Length > 0)
			{
				for(int i =0;i<totalQuest.Length ;i++)
				{
					newGSDATA.TotalQuestCount[i] = Convert.ToInt16(totalQuest[i]);
				}
			}
		}

		if(mainExp.Length > 14)
		{
			newGSDATA.forcedAssistant = Convert.ToChar(mainExp[14]);
		}
		if(mainExp.Length > 15)
		{
			newGSDATA.SpitoonLevel = Convert.ToInt32(mainExp[15]);
		}
		if(mainExp.Length > 16)
		{
			newGSDATA.IsAwardBonus = Convert.ToInt32(mainExp[16]);
		}

		if(mainExp.Length > 17)
		{
			//quest maps, mainexp[17];
			string[] questMapsContent;
			questMapsContent = mainExp[17].Split('~');

			if(questMapsContent.Length > 0)
			{
				for(int i =0;i<questMapsContent.Length ;i++)
				{
					// Copied as-is; the '0'/'1' form is only enforced later by MergeWith.
					newGSDATA.QuestMaps[i] = questMapsContent[i];
				}
			}
		}
		if(mainExp.Length > 18)
		{
			newGSDATA.dailyChallengeLevel = Convert.ToInt32(mainExp[18]);
		}
		if(mainExp.Length > 19)
		{
			newGSDATA.dailyChallengeCompleted = Convert.ToChar(mainExp[19]);
		}
		return newGSDATA;
	}

	//output game save data in string form
	public override string ToString()
	{
		
		string saveString;
		// The record is built from GameManager.myGameSaveData rather than from this instance's own
		// fields.
		GameSaveData saveData = GameManager.myGameSaveData;

		saveString = "STMv1";
		// Element 0 is written without a separator and the rest with '~', giving for example
		// ":0~0~0"; every list uses this pattern.
		saveString = saveString + ":" + saveData.Highscore[0];
		for(int i = 1;i<saveData.Highscore.Count;i++)
		{
			saveString = saveString + "~" + saveData.Highscore[i];
		}
		// This order defines FromString's indices: 2 coins, 3 level, 4 exp, 5 pow dash, 6 shield,
		// 7 tail, 8 feet, 9 premium, 10 gems, 11 quest version, 12 completed counts, 13 total
		// counts, 14 forced assistant, 15 spitoon, 16 award bonus, 17 quest maps, 18 daily level,
		// 19 daily completed.
		saveString = saveString + ":" + saveData.CoinPurse;
		saveString = saveString + ":" + saveData.GameLevel;
		saveString = saveString + ":" + saveData.GameExp;
		saveString = saveString + ":" + saveData.PowDashLevel;
		saveString = saveString + ":" + saveData.ShieldLevel;
		saveString = saveString + ":" + saveData.TailUpgradeLevel;
		saveString = saveString + ":" + saveData.FeetUpgradeLevel;
		saveString = saveString + ":" + saveData.PremiumApp;
		saveString = saveString + ":" + saveData.GemPurse;

		saveString = saveString + ":" + saveData.QuestVersion;
		saveString = saveString + ":" + saveData.CompletedQuestCount[0];
		for(int i=1;i<saveData.CompletedQuestCount.Count;i++)
		{
			saveString = saveString + "~" + saveData.CompletedQuestCount[i];
		}
		saveString = saveString + ":" + saveData.TotalQuestCount[0];
		for(int i=1;i<saveData.TotalQuestCount.Count;i++)
		{
			saveString = saveString + "~" + saveData.TotalQuestCount[i];
		}
		saveString = saveString + ":" + saveData.forcedAssistant;
		saveString = saveString + ":" + saveData.SpitoonLevel;
		saveString = saveString + ":" + saveData.IsAwardBonus;
		saveString = saveString + ":" + saveData.QuestMaps[0];
		for(int i=1;i<saveData.QuestMaps.Count;i++)
		{
			saveString = saveString + "~" + saveData.QuestMaps[i];
		}

		saveString = saveString + ":" + saveData.dailyChallengeLevel;
		saveString = saveString + ":" + saveData.dailyChallengeCompleted;
		
		Debug.Log("TOSTRING: " + saveString);
		return saveString;
	}

	public static void ProcessCloudData(byte[] cloudData)
	{
		// A null payload only sets GameManager.isCloudNull and leaves local data untouched.
		if(cloudData == null)
		{
			GameManager.isCloudNull = true;
			return;
		}
		// Parse errors from FromBytes are not caught here; only MergeWith's body has a try.
		GameSaveData cloudGSData =  FromBytes (cloudData);
		GameManager.myGameSaveData.MergeWith(cloudGSData);
		
		Debug.Log("MERGED:" + GameManager.myGameSaveData.ToString());
	}

	/// <summary>
	/// Merges into GameManager.myGameSaveData, referred to as local, except the quest maps, which
	/// are read from and written to this instance.
	/// </summary>
	public void MergeWith(GameSaveData cloud)
	{
		try 
		{
			GameSaveData local = GameManager.myGameSaveData;
			// Per-index maximum; a cloud list longer than local's ten throws and ends in the catch
			// below.
			if(cloud.Highscore.Count > 0)
			{
				for (int i=0; i < cloud.Highscore.Count; i++)
				{
					if(local.Highscore[i] < cloud.Highscore[i])
					{
						local.Highscore[i] = cloud.Highscore[i];
					}
				}
			}
			if(local.HighScore < cloud.HighScore)
			{
				local.HighScore = cloud.HighScore;
			}
			if(local.CoinPurse < cloud.CoinPurse)
			{
				local.CoinPurse = cloud.CoinPurse;
			}
			if(local.GameLevel < cloud.GameLevel)
			{
				local.GameLevel = cloud.GameLevel;
			}
			if(local.GameExp < cloud.GameExp)
			{
				local.GameExp = cloud.GameExp;
			}
			if(local.PowDashLevel < cloud.PowDashLevel)
			{
				local.PowDashLevel = cloud.PowDashLevel;
			}
			if(local.ShieldLevel < cloud.ShieldLevel)
			{
				local.ShieldLevel = cloud.ShieldLevel;
			}
			if(local.SpitoonLevel < cloud.SpitoonLevel)
			{
				local.SpitoonLevel = cloud.SpitoonLevel;
			}
			if(local.IsAwardBonus < cloud.IsAwardBonus)
			{
				local.IsAwardBonus = cloud.IsAwardBonus;
			}

			if(local.TailUpgradeLevel < cloud.TailUpgradeLevel)
			{
				local.TailUpgradeLevel = cloud.TailUpgradeLevel;
			}
			if(local.FeetUpgradeLevel < cloud.FeetUpgradeLevel)
			{
				local.FeetUpgradeLevel = cloud.FeetUpgradeLevel;
			}
			// A merge can grant premium status but never revokes it.
			if(local.PremiumApp == 'N' && cloud.PremiumApp == 'Y')
			{
				local.PremiumApp = cloud.PremiumApp;
			}
			if(local.GemPurse < cloud.GemPurse)
			{
				local.GemPurse = cloud.GemPurse;
			}
			// Example: local "1.9" and cloud "1.10" compare negative, so the cloud version is
			// taken.
			if(CompareVersions(local.QuestVersion, cloud.QuestVersion) < 0)
			{
				local.QuestVersion = cloud.QuestVersion;
			}
			// One loop covers both count lists, bounded by cloud's completed-count length; each
			// list holds ten entries.
			for(int i =0;i<cloud.CompletedQuestCount.Count;i++)
			{
				if(local.CompletedQuestCount[i]<cloud.CompletedQuestCount[i])
				{
					local.CompletedQuestCount[i]=cloud.CompletedQuestCount[i];
				}
				if(local.TotalQuestCount[i]<cloud.TotalQuestCount[i])
				{
					local.TotalQuestCount[i]=cloud.TotalQuestCount[i];
				}
			}

			for(int i = 0;i<cloud.QuestMaps.Count;i++)
			{
				// Bitwise OR of per-stage flags: "0110" merged with "1010" gives "1110". Any
				// character other than '1' becomes '0'; the shorter string is padded with '0'.
				char[] localFlags = QuestMaps[i].PadRight(cloud.QuestMaps[i].Length, '0').ToCharArray();
				// Example: local "01" with cloud "1010" pads local to "0100"; OR-ing with "1010"
				// gives "1110" for both.
				char[] cloudFlags = cloud.QuestMaps[i].PadRight(localFlags.Length, '0').ToCharArray();
				string newLocal = string.Empty;
				string newCloud = string.Empty;
				for(int j = 0;j<localFlags.Length;j++)
				{
					if(localFlags[j] == '1' || cloudFlags[j] == '1')
					{
						localFlags[j] = '1';
						cloudFlags[j] = '1';
					}
					else
					{
						localFlags[j] = '0';
						cloudFlags[j] = '0';
					}
					newLocal = newLocal + localFlags[j];
					newCloud = newCloud + cloudFlags[j];
				}
				QuestMaps[i] = newLocal;
				// The merged flags are also written into the cloud object, so both hold the same
				// result.
				cloud.QuestMaps[i] = newCloud;
			}
			if(local.dailyChallengeLevel < cloud.dailyChallengeLevel)
			{
				local.dailyChallengeLevel = cloud.dailyChallengeLevel;
			}

			// local already refers to GameManager.myGameSaveData, so the reference is unchanged;
			// the following save persists the merged state.
			GameManager.myGameSaveData = local;
			//save to local player prefs
			SaveToPlayerPref(GameManager.myGameSaveData);
		} catch (System.SystemException e) {
			// A SystemException stops the merge part-way: fields already raised stay raised and
			// the save is skipped.
			SocialPlatform.LogException(e);
		}
	}
}
