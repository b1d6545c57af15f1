using UnityEngine;

public class ButtonAudio : Button 
{

	public SpriteRenderer spR;
	
	// Show Audio-On the button
	public void ShowAudioON()
	{
		// Hidden overlay means audio is on; GetAudioIconStatus therefore returns true when audio
		// is off.
		spR.enabled = false;
	}
	
	// Show Audio-Off on the button
	public void ShowAudioOFF()
	{
		spR.enabled = true;
	}
	
	// Get current Audio Status
	public bool GetAudioIconStatus()
	{
		return spR.enabled;
	}
}
