/*
 * Measures the frame rate averaged over half-second windows. Each Update adds timeScale/deltaTime
 * and counts a frame. When the window runs out, it stores the mean in the static Value and in a
 * formatted string, then resets.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
	private float updateInterval = 0.5f;
	
	private float accum = 0f;
	private int frames = 0;
	private float timeleft;
	private string text;
	private GUIStyle fpsStyle;
	private int fpsXpos = Screen.width - 110;
	private int fpsYpos = 10;
	
	public static float Value = 0f;

	public void Start() {
		timeleft = updateInterval;
	}

	public void Update() {
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		if(timeleft <= 0.0) {
			float fps = accum/frames;
			text = System.String.Format("{0:F2} FPS",fps);

			Value = fps;

			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
