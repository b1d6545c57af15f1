/*
 * Scrolls a vertical list by dragging, using UIInputListener's vertical drag distance. Drags set a
 * target height, which is clamped between the top and the last scroll step, and the list eases
 * toward it each frame. Scrolling only runs while Listen is true.
 */
using UnityEngine;

public class UIScrollableList : UIInputListener {

	public Button buttonUp;
	public Button buttonDown;

	public int position;
	public int itemCount;

	public float scrollItemPosIncrement;

	private bool moveScroll;
	private Vector3 targetPos;

	public bool Listen { get; set; }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Turning Listen off also cancels any scroll still in progress.
		if (Listen == false) {
			moveScroll = false;
			return;
		}

		ScanInput();

		if (Status == InputStatus.MOVED) {
			targetPos = new Vector3(transform.localPosition.x, transform.localPosition.y + VDistance, transform.localPosition.z);
			moveScroll = true;
		} 
		else if (Status == InputStatus.RELEASED) {
			
		}

		if (moveScroll == true) {

			if (targetPos.y < 0)
				targetPos = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);

			// The upper bound stops two items short of the end. For example, with a step of 1.5
			// and 6 items, the list cannot go above 6.
			if (targetPos.y > scrollItemPosIncrement * (itemCount-2))
				targetPos = new Vector3(transform.localPosition.x, scrollItemPosIncrement * (itemCount-2), transform.localPosition.z);

			// Moves 5% of the remaining distance each frame, then snaps to the target once it is
			// within 0.1 units.
			transform.localPosition = Vector3.Lerp(transform.localPosition, targetPos, 0.05f);

			if (Vector3.Distance (transform.localPosition, targetPos) <= 0.1f) {
				moveScroll = false;
				transform.localPosition = targetPos;
			}
		}
	}

	private void ScrollUp() {
		if (position > 0) {
			position--;
			transform.Translate(Vector3.up * VDistance);
		}
	}

	private void ScrollDown() {
		if (position < itemCount) {
			position++;
			transform.Translate(Vector3.up * VDistance);
		}
	}
}
