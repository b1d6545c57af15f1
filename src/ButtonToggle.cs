using UnityEngine;

public class ButtonToggle : Button 
{

	/// <summary>
	/// Visible "off" sprite means toggle off; GetToggleStatus returns true in that case.
	/// </summary>
	public SpriteRenderer off; // "o"

	// Show "o" on the button
	public void ShowToggleOn()
	{
		this.off.enabled = false;
	}
	
	// Show "-" on the button
	public void ShowToggleOff()
	{
		this.off.enabled = true;
	}
	
	// Get current Toggle Status
	public bool GetToggleStatus()
	{
		return this.off.enabled;
	}
}
