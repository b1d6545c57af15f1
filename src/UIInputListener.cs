/*
 * Turns the first touch into a status of TAP, MOVED, HOLD or RELEASED, plus world-space drag
 * distances, for subclasses that call ScanInput from their own Update. Status keeps its last value
 * until a new touch phase or the subclass changes it.
 */
using UnityEngine;

public class UIInputListener : MonoBehaviour {

	public enum InputStatus { TAP, MOVED, HOLD, RELEASED };

	public float HDistance { get; set; }
	public float VDistance { get; set; }

	public InputStatus Status { get; set; }

	public Vector2 GetPosition() {
		return newTouchPos;
	}

	/// <summary>
	/// Only the first touch is read, and positions are converted to world space through the main
	/// camera.
	/// </summary>
	protected void ScanInput() {
		if (Input.touchCount > 0) {
			touch = Input.touches[0];

			// tap
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary) {
				Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
				newTouchPos = new Vector2(touchPos.x, touchPos.y);

				// Began and Stationary both reset the drag origin and the tap timer, so drag
				// distances and tap timing count from the last moment the finger was still.
				oldTouchPos = newTouchPos;
				Status = InputStatus.HOLD;
				tapTimer = Time.time;
			}
			// released
			else if (touch.phase == TouchPhase.Ended) {
				Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
				newTouchPos = new Vector2(touchPos.x, touchPos.y);

				// For example, a finger lifted 0.3 s after it last rested gives TAP, while 0.8 s
				// gives RELEASED.
				if (Time.time - tapTimer < 0.5f)
					Status = InputStatus.TAP;
				else
					Status = InputStatus.RELEASED;
			}
			// moved
			else if (touch.phase == TouchPhase.Moved) {
				Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
				newTouchPos = new Vector2(touchPos.x, touchPos.y);
				Status = InputStatus.MOVED;
			}
		}

		// Distances are only nonzero while the status is MOVED, and they are measured from the
		// last rest point, not from the previous frame.
		if (Status == InputStatus.MOVED) {
			HDistance = newTouchPos.x - oldTouchPos.x;
			VDistance = newTouchPos.y - oldTouchPos.y;
		} else {
			HDistance = 0;
			VDistance = 0;
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	private bool released;
	private bool marked;
	private float tapTimer;

	private Vector2 newTouchPos;
	private Vector2 oldTouchPos;

	private const float touchMoveThreshold = 0.01f;

	private Touch touch;
}
