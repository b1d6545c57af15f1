/*
 * Makes a list entry clickable with the mouse and lets it be tinted. A click counts only when both
 * the press and the release hit this object's collider and the pointer moves less than 0.05 world
 * units between them. The result is held in status until GetStatus reads it.
 */
using UnityEngine;

public class UIWindowListItem : MonoBehaviour {

	public int Index { get; set; }

	public GameObject darkTint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	protected void Update () {
		ScanInput();
	}

	protected bool status;

	/// <summary>
	/// Reading the status clears it, so each click is reported only once.
	/// </summary>
	public bool GetStatus() {
		bool result = status;
		status = false;
		return result;
	}

	public void Highlight() {
		// Makes every sprite under darkTint fully transparent, which removes the tint.
		SpriteRenderer[] sprites = darkTint.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer sp in sprites) {
			sp.color = new Color(1,1,1,0);
		}
	}

	public void Darken() {
		SpriteRenderer[] sprites = darkTint.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer sp in sprites) {
			// Overlays half-transparent black on every sprite under darkTint.
			sp.color = new Color(0,0,0,0.5f);
		}
	}

	protected void ScanInput() {

		if (Input.GetMouseButtonDown(0)) {
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			newTouchPos = new Vector2(touchPos.x, touchPos.y);
			
			// The overlap test is limited to this object's own layer, and its result is compared
			// with this object's own collider.
			if (collider2D == Physics2D.OverlapPoint(newTouchPos, 1 << gameObject.layer)) {
				oldTouchPos = newTouchPos;
				marked = true;
			} else {
				marked = false;
			}
		}		

		if (Input.GetMouseButtonUp(0)) {
			Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			newTouchPos = new Vector2(touchPos.x, touchPos.y);
			
			if (collider2D == Physics2D.OverlapPoint(newTouchPos, 1 << gameObject.layer) && marked == true && Vector2.Distance(newTouchPos, oldTouchPos) < 0.05f)
				status = true;

			// Cleared on every release, so a drag that starts elsewhere cannot complete a click.
			marked = false;
		}
	}

	private bool marked;
	private Vector2 newTouchPos;
	private Vector2 oldTouchPos;

}
