/*
 * Wraps Google Play Games and Facebook for sign-in, leaderboards, achievements and cloud saves
 * through static methods. One shared instance is passed to Play Games to receive the load, save
 * and conflict callbacks. Score, achievement, save and clear calls return early when there is no
 * network or IsOnline is false; LoadState checks only the network. Saves are asynchronous:
 * GameSaveState and QuestSaveState clear their flags, OnStateSaved sets them again by slot, and
 * callers poll IsSaveStateComplete or IsQuestSaveStateComplete.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Facebook;
using System;

public class SocialPlatform : OnStateLoadedListener
{
    /// <summary>
    /// The complete flag turns true whenever a game save ends by any path. The success flag turns
    /// true only when OnStateSaved reports success for the game data slot.
    /// </summary>
    public static bool isSaveStateComplete = false;
    public static bool isSaveSuccess = false;
    public static bool isLoadingSuccess = false;

    public static bool isQuestSaveStateComplete = false;
    public static bool isQuestSaveSuccess = false;
    public static bool isQuestLoadingSuccess = false;

    private OnStateLoadedListener mAppStateListener = null;

	/// <summary>
	/// Created by the static initializer and passed to Play Games as the target for state load,
	/// save and conflict callbacks.
	/// </summary>
	private static SocialPlatform myInstance = new SocialPlatform();

	public static SocialPlatform Instance
	{
		get
		{
			return myInstance;
		}
	}

	public static bool IsOnline { get; set; }

	public static bool CheckInternet()
	{
		// Reachability only reports that a network interface is available, not that a service will
		// answer.
		return !(Application.internetReachability == NetworkReachability.NotReachable);
	}

	public static void Initialize()
	{
		PlayGamesPlatform.Activate();
		
		// Both FB.Init callbacks only write to the log.
		FB.Init(OnInitComplete, OnHideUnity);

		IsOnline = false;

	}

	private static void OnInitComplete()
	{
		Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
	}
	
	private static void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game showing? " + isGameShown);
	}


	/// <summary>
	/// Returns false only when there is no network, and in that case calls callback(false) at once.
	/// Otherwise it returns true straight away, and the sign-in result arrives later through
	/// callback and IsOnline.
	/// </summary>
	public static bool ProcessSignIn(System.Action<bool> callback = null)
	{
		if(!CheckInternet())
		{
			if(callback != null)
			{
				callback(false);
				return false;
			}
			else
			{
				return false;
			}
		}
		Debug.Log("signing in...");
		Social.localUser.Authenticate(success => {
			
			IsOnline = success;
			
			Debug.Log("authenticate return: " + success);
			if(callback != null)
			{
				callback(success);
			}		
		
		});
			
		return true;

	}

	/// <summary>
	/// If the user is already logged in, success is called at once with null instead of an
	/// FBResult, so handlers must accept null.
	/// </summary>
	public static void FacebookSignIn(FacebookDelegate success = null, FacebookDelegate error = null, FacebookDelegate cancelled = null)
	{
		if (!FB.IsLoggedIn) 
		{
			FB.Login("email,publish_actions", delegate(FBResult result) 
	        {
	            // An error goes to error; no error but still not logged in counts as cancelled;
	            // anything else counts as success.
	            if (result.Error != null) 
				{
					Debug.Log("FACEBOOK: ERROR"); 
					if(error != null)
					{
						error(result);
					}
				}
				else if (!FB.IsLoggedIn) 
				{   
					Debug.Log("FACEBOOK: CANCELLED");
	            	if(cancelled != null)
					{
						cancelled(result);
					}
				}
				else
				{
					Debug.Log("FACEBOOK: SUCCESS");
					if(success != null)
					{
						success(result);
					}
				}
			});
		} 
		else 
		{
			if(success != null)
			{
				success(null);
			}		
		}
	}

	public static void FacebookShare (string linkName, string picture, string linkCaption, string link, FacebookDelegate callback)
	{
		FB.Feed(
			linkCaption:linkCaption,
			picture:picture,
			linkName:linkName,
			link:link,
			callback:callback
		);
	}

	public static void PostToLeaderboard (string leaderboardId, long value)
	{
		if(!CheckInternet())
		{
			return;
		}
		if(!IsOnline)
		{
			return;
		}
		// An empty leaderboard id returns without reporting.
		if(leaderboardId.Length == 0)
		{
			return;
		}

		// The result of the report is ignored.
		Social.ReportScore(value, leaderboardId, success => 
	    {
	 
	    });

	}

	public static void ShowLeaderboardUI (string leaderboardID)
	{
		// show leaderboard UI
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(leaderboardID);
	}

	public static void UnlockAchievement ()
	{
		if(!CheckInternet())
		{
			return;
		}
		if(!IsOnline)
		{
			return;
		}

		Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, success =>
	    {
	
	    });

	}

	public static void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogException(SystemException exception)
	{
		Log("UE: " + exception.Message + exception.Source);
	}
	
	/// <summary>
	/// idx picks the cloud slot, and the result arrives in OnStateLoaded.
	/// </summary>
	public static void LoadState(int idx = 0) 
	{
		if (!CheckInternet())
		{
			return;
		}
		try 
		{
            // Cleared before the request, so a poller sees false until OnStateLoaded reports
            // success.
            isLoadingSuccess = false;

			((PlayGamesPlatform) Social.Active).LoadState(idx, myInstance);
		} 
		catch (SystemException e) 
		{
			LogException(e);
		}
	}

	/// <summary>
	/// Only the game data slot's bytes are passed on. A successful load of the quest slot just sets
	/// isLoadingSuccess, and a failure leaves it false.
	/// </summary>
	public void OnStateLoaded(bool success, int slot, byte[] data)
	{
		Debug.Log("Cloud load callback, success=" + success);

		if (success) 
		{
            isLoadingSuccess = true;
            if (slot == GameConstants.GameDataIndex)
            {
                GameSaveData.ProcessCloudData(data);

	        }
            else if (slot == GameConstants.QuestDataIndex)
            {

            }

        } 
		else 
		{
			Debug.Log("Failed to load from cloud. Network problems?");
		}
	}
	
	/// <summary>
	/// GameSaveData.SaveToPlayerPref runs first on every call, before any network check.
	/// </summary>
	public static void GameSaveState (GameSaveData gsToSave) 
	{
        isSaveStateComplete = false;
        isSaveSuccess = false;

        GameSaveData.SaveToPlayerPref(gsToSave);

        if (!CheckInternet())
		{
            // When no cloud request goes out, the complete flag is set here at once and
            // isSaveSuccess stays false, so callers polling for completion do not wait forever.
            isSaveStateComplete = true;
            return;
		}

		try 
		{
			if(IsOnline)
			{
				try 
				{
					Debug.Log(gsToSave.ToBytes().ToString());
				} 
				catch (SystemException e) 
				{
					//suppress
				}

				// Set before UpdateState is called; this class never clears it.
				GameManager.CloudSaveTriggered = true;

				Debug.Log("ToSaveData");
				Debug.Log(gsToSave.ToString());

				((PlayGamesPlatform) Social.Active).UpdateState(GameConstants.GameDataIndex, gsToSave.ToBytes(), myInstance);
			}

			else
			{
                isSaveStateComplete = true;

			}

		} 
		catch (SystemException e) 
		{
            isSaveStateComplete = true;
			LogException(e);
		}
	}

    /// <summary>
    /// Follows the same flag pattern as GameSaveState, but for the quest slot and without writing
    /// to PlayerPrefs first.
    /// </summary>
    public static void QuestSaveState(byte[] questData)
    {
        isQuestSaveStateComplete = false;
        isQuestSaveSuccess = false;

        if (!CheckInternet())
        {
            isQuestSaveStateComplete = true;
            return;
        }

        try
        {
            if (IsOnline)
            {
                try
                {
                    Debug.Log(questData);
                }
                catch (SystemException e)
                {
                    //suppress
                }

                GameManager.CloudQuestSaveTriggered = true;

                Debug.Log("ToSaveQuestData");

                ((PlayGamesPlatform)Social.Active).UpdateState(GameConstants.QuestDataIndex, questData, myInstance);
            }
            else
            {
                isQuestSaveStateComplete = true;
            }
        }
        catch (SystemException e)
        {
            isQuestSaveStateComplete = true;
            LogException(e);
        }
    }

	/// <summary>
	/// Sends null data to slot idx through UpdateState. No flag is cleared first; OnStateSaved sets
	/// one afterwards only if idx is the game or quest slot.
	/// </summary>
	public static void ClearSaveState(int idx)
	{
		if (!CheckInternet())
		{
			return;
		}
		
		try 
		{
			if(IsOnline)
			{
				try 
				{
					Debug.Log("Clear idx: " + idx);
				} 
				catch (SystemException e) 
				{
					//suppress
				}
				((PlayGamesPlatform) Social.Active).UpdateState(idx, null, myInstance);
			}
		} 
		catch (SystemException e) 
		{
			LogException(e);
		}
	}

	/// <summary>
	/// The complete flag for a slot is set whether or not the save succeeded. A slot that is
	/// neither the game nor the quest slot changes no flag.
	/// </summary>
	public void OnStateSaved (bool success, int slot) 
	{
        if (slot == GameConstants.GameDataIndex)
        {
            isSaveStateComplete = true;
        }
        else if(slot == GameConstants.QuestDataIndex)
        {
            isQuestSaveStateComplete = true;
        }

		if (success) 
		{
			Debug.Log("OnStateSaved successful: " + slot);

            if(slot == GameConstants.GameDataIndex)
            {
                isSaveSuccess = true;
            }
            else if (slot == GameConstants.QuestDataIndex)
            {
                isQuestSaveSuccess = true;
            }
            else
            {

            }


		} 
		else 
		{
			Debug.Log("OnStateSaved failed");
		}
	}

	public static bool IsSaveStateComplete()
	{
		return isSaveStateComplete;
	}


    public static bool IsQuestSaveStateComplete()
    {
        return isQuestSaveStateComplete;
    }

    /// <summary>
    /// For the game data slot, a missing side becomes a new GameSaveData, the local data merges the
    /// server data through MergeWith, and the merged bytes become the resolved state. Any other
    /// slot, including the quest slot, keeps the server's bytes.
    /// </summary>
    public byte[] OnStateConflict(int slot, byte[] local, byte[] server)
    {
        Log("Conflict callback called. Resolving conflict.");

        if (slot == GameConstants.GameDataIndex)
        {
            GameSaveData localData = (local == null) ? new GameSaveData() : GameSaveData.FromBytes(local);
            GameSaveData serverData = (server == null) ? new GameSaveData() : GameSaveData.FromBytes(server);

            GameSaveData finalData = localData;

            finalData.MergeWith(serverData);

            return finalData.ToBytes();

        }

        return server;


    }
}
