/*
 * Holds the sound and graphics-detail settings, loads them from PlayerPrefs, and applies them to
 * the music, sound and parallax systems.
 */
using UnityEngine;

public class OptionsManager {
		
	public static bool isSoundEnabled;
	public static bool isGraphicsDetailEnabled;
	
	public static void Initialize() {		
		// A missing key counts as on; each branch writes the value back, so Initialize always
		// stores both settings.
		if (PlayerPrefs.GetInt(GameConstants.OPTIONS_AUDIO, 1) == 1) {
			SoundOn ();
		} else {
			SoundOff();
		}
		
		if (PlayerPrefs.GetInt(GameConstants.OPTIONS_VISUAL, 1) == 1) {
			GraphicsDetailOn();
		} else {
			GraphicsDetailOff();
		}
	}
	
	public static void SoundOn() {
		PlayerPrefs.SetInt(GameConstants.OPTIONS_AUDIO, 1);
		// Un-pausing AudioListener affects every audio source, not only music.
		MusicManager.On();
		SoundManager.Audio = true;
		MusicManager.Audio = true;
		isSoundEnabled = true;
	}
	public static void SoundOff() {
		PlayerPrefs.SetInt(GameConstants.OPTIONS_AUDIO, 0);
		MusicManager.Off();
		SoundManager.Audio = false;
		MusicManager.Audio = false;
		isSoundEnabled = false;
	}
	public static void GraphicsDetailOn() {
		PlayerPrefs.SetInt(GameConstants.OPTIONS_VISUAL, 1);
		GameManager.ToggleParallaxBackgroundLayer(true);
		isGraphicsDetailEnabled = true;
	}
	public static void GraphicsDetailOff() {
		PlayerPrefs.SetInt(GameConstants.OPTIONS_VISUAL, 0);
		GameManager.ToggleParallaxBackgroundLayer(false);
		isGraphicsDetailEnabled = false;
	}
	
}
