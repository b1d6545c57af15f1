/*
 * Button that offers a reward video through a provider component found on an object named
 * "VideoOfferwallProvider". If there is no provider, or it has no video available, the button
 * deactivates itself, both at Start and on every frame. StartVideoOffer asks the provider for a
 * video and, if the provider reports coins earned, grants 50 coins or 2 gems depending on
 * clickReward and shows a wrapped notification. The fixed amount is granted whatever the
 * coinsEarned value is.
 */
using UnityEngine;

public class ButtonVideoOfferwall : Button
{
    #region Enum
    public enum Reward {
    	COINS = 0,
    	GEMS = 1
    }
    #endregion
    
    #region Private Field
    int countdownTimer = 0;
	private PokketDemo provider;
	#endregion
	
	#region Public Field
	public TextMesh label;
	public Reward clickReward = Reward.COINS; // default reward = coins
	#endregion
	
	#region MonoBehavioir Callback
	// Use this for initialization
	void Start ()
	{
		base.Start ();
		UpdateButtonState ();

		GameObject providerObject = GameObject.Find("VideoOfferwallProvider");
		if (providerObject)
		{
			provider = providerObject.GetComponent<PokketDemo>();
		}
		if (!provider)
		{
			this.SetActive(false);
		}
		else if (!provider.getIsVideoAvailable())
		{
			this.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update ();
		UpdateButtonState ();

		// Start deactivates the object when the provider is missing, and a deactivated object gets
		// no Update calls, so provider is set whenever this line runs.
		if (!provider.getIsVideoAvailable())
		{
			this.SetActive(false);
		}
	}
	#endregion
	
	#region Video Offerwall Methods
	public void UpdateButtonState()
	{
		countdownTimer = 0;
		if (countdownTimer == 0)
		{
			label.text = StringTable.StringById(StringTable.STRING_ID.TXT_FREE, 0);
			this.Unlock ();
		}
		else if (countdownTimer > 0)
		{
			label.text = countdownTimer.ToString()+"s";
			this.Lock (true, false);
		}
	}

	public bool StartVideoOffer()
	{
		bool success = false;
		provider.GetVideo();
		// coinsEarned works only as a flag here; the amounts granted below are fixed.
		if (provider.coinsEarned > 0)
		{
			success = true;
			string rewardMsg = StringTable.StringById(StringTable.STRING_ID.TXT_MSG_EARNED, 0); //"Congratulations, you've earned";
			if (clickReward == Reward.COINS)
			{
				GameManager.AddCoinPurse (50, true);
				rewardMsg += " " +50 + " " + StringTable.StringById(StringTable.STRING_ID.TXT_COINS, 0) +"!";
			}
			else if (clickReward == Reward.GEMS)
			{
				GameManager.AddGemPurse (2, true);
				rewardMsg += " " +2 + " " + StringTable.StringById(StringTable.STRING_ID.TXT_GEMS, 0) + "!";
			}
			GameManager.ShowNotification (StringTable.Wrap(rewardMsg,22));
		}
		// Clearing the provider's counter after every attempt means each earning is rewarded only
		// once.
		provider.coinsEarned = 0;
		return success;
	}

	public void StartInstallOffer()
	{
		provider.GetFreeCoinsFromPokket();
	}
	#endregion
}
