using UnityEngine;

public class ButtonQuestNotification : Button 
{
	/// <summary>
	/// Hides the base Start, so myAnimator is never fetched; Update therefore only scans input.
	/// </summary>
	new void Start()
	{
		this.Listen = true;
	}

	new void Update()
	{
		// Only care about input when it is not locked
		if (Listen) base.ScanInput();
	}
}
