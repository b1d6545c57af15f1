/*
 * Lets objects play sound effects through SoundManager, initializing it first if needed.
 */
using UnityEngine;

public class PlaySfx : MonoBehaviour {
	AudioSource audioSource;
	
	void Start () {
		if (!SoundManager.isInitialized) {
			SoundManager.Initialize ();
		}
		
		audioSource = gameObject.audio;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void PlayOneShot(SoundManager.SfxIndex i) {
		SoundManager.PlaySfx (i);
	}
	
	public void Play(SoundManager.SfxIndex i) {
		// Play loops on this object's own source, while PlayOneShot lets SoundManager choose the
		// output.
		audioSource.loop = true;
		SoundManager.PlaySfx (i, audioSource);
	}
}
