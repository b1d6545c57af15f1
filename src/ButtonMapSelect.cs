/*
 * Map-selection button whose lock is shown by an optional padlock object: with a padlock it locks
 * shaded and stops listening, and without one it locks unshaded, keeps listening and never reports
 * itself as locked.
 */
using UnityEngine;

public class ButtonMapSelect : Button 
{
	public void Lock()
	{
		bool shade = false;

		if(padlock)
		{
			padlock.SetActive(true);
			shade = true;
		}
		myAnimator.enabled = true;
		base.Lock(shade, shade);
	}

	public new void Unlock()
	{
		if(padlock)
			padlock.SetActive(false);
		
		myAnimator.enabled = true;
		base.Unlock();
	}

	public bool IsLocked()
	{
		if(padlock)
			return padlock.activeSelf;
		else
			return false;
	}

	public GameObject padlock;
	public int reqLevel;
	public int mapIndex;
	public string mapToLoad;
	
}
