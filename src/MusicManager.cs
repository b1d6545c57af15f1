/*
 * Plays one background music track that survives scene loads, taking its clip and base volume from
 * the main camera's AudioSource in each scene. Awake keeps the first instance and destroys later
 * copies, then ProcessAudio starts the track; on each level load ProcessAudio decides whether to
 * switch tracks. Update loops between loopStart and loopEnd and pushes the shared static Volume
 * onto the source every frame. The static volume and pause helpers act on that one shared source
 * and level.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	private static MusicManager instance;

	public float musicStart;
	public float loopStart;
	public float loopEnd;
	public bool continueFromLastScene;

	private static AudioSource myAudio;
	private bool continuous;
	private static float normalVolume;


	public static bool Audio { get; set; }
	public static float Volume { get; set; }
	public static MusicManager Instance { get { return instance; } }

	void Awake() {
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		// Stored statically so the static helpers such as MusicStop reach the surviving instance's
		// source.
		myAudio = audio;
		myAudio.time = musicStart;
		ProcessAudio (true);
		DontDestroyOnLoad (this.gameObject);
	}

	void Update() {
		// A loopEnd of 0 or less turns looping off; otherwise passing loopEnd jumps back to
		// loopStart.
		if (loopEnd > 0.0f && myAudio.time >= loopEnd) {
			myAudio.time = loopStart;
		}
		if (myAudio) {
			myAudio.volume = Volume;
		}
	}

	public static void VolumeUp(float step) {
		if (Audio && Volume < normalVolume) {
			Volume += step;
		}
	}

	public static void VolumeDown(float step) {
		if (Audio && Volume > 0.0f) {
			Volume -= step;
		}
	}

	public static void VolumeSilence() {
		Volume = 0.0f;
	}

	public static void VolumeNormalize() {
		if (Audio) {
			Volume = normalVolume;
		} else {
			Volume = 0.0f;
		}
	}

	public static void On() {
		AudioListener.pause = false;
	}

	public static void Off() {
		AudioListener.pause = true;
	}

	void ProcessAudio(bool forcePlay) {
		bool switchToNewAudio = false;
		// The camera's source only names the clip and sets the base volume; the clip actually
		// played is loaded from Resources by that name.
		AudioSource newAudio = Camera.main.GetComponent<AudioSource>().audio;

		if (!myAudio.clip) {
			switchToNewAudio = true;
		} else if (myAudio.clip.name != newAudio.clip.name) {
			switchToNewAudio = true;
		}
		
		// With continueFromLastScene off, every scene restarts the music even when the clip name
		// matches.
		if (!continueFromLastScene) {
			switchToNewAudio = true;
		}
		
		if (forcePlay) {
			switchToNewAudio = true;
		}
		
		if (switchToNewAudio) {
			myAudio.clip = Resources.Load(newAudio.clip.name) as AudioClip;
			normalVolume = newAudio.volume;
			VolumeNormalize();
			myAudio.time = musicStart;
			myAudio.Play ();
		}
	}

	private void OnLevelWasLoaded(int level) {
		ProcessAudio (false);
	}

	public static void MusicStop() {
		myAudio.Stop ();
	}

	public static void MusicPlay() {
		myAudio.Play ();
	}

	public static void Initialize() {
		AudioListener.pause = false;
		Audio = true;
	}
}
