/*
 * Shows a sequence of tutorial pages, one at a time, starting from the static StartPage and
 * advancing on each tap until MaxPage is reached.
 */
using UnityEngine;

public class UIControlsOverlay : UIInputListener {

	public enum PageID {
		NONE = 0,
		JUMP,
		GLIDE,
		LIFT,
		DASH,
		DIVE,
		SHIELD,
		POWDASH,
		SPITOON
	};

	// Use this for initialization
	void Start () {
		Status = InputStatus.RELEASED;
		
		// PageID values map to page indices offset by one, so NONE gives -1 and hides the overlay,
		// while JUMP (1) opens page 0.
		pageCounter = System.Convert.ToInt32(StartPage) - 1;

		if (pageCounter < 0)
			gameObject.SetActive(false);
		else {
			foreach (GameObject g in page) {
				g.SetActive(false);
			}
			page[pageCounter].SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		ScanInput();

		if (Status == InputStatus.TAP) {
			// For example, with MaxPage 3, taps move through pages 0, 1 and 2, and the next tap
			// clears StartPage and closes the overlay.
			if (pageCounter < MaxPage - 1) {
				page[pageCounter].SetActive(false);
				pageCounter++;
				page[pageCounter].SetActive(true);
			}
			else {
				StartPage = PageID.NONE;
				gameObject.SetActive(false);
			}
			Status = InputStatus.RELEASED;
		}
	}

	public static PageID StartPage { get; set; }
	public static int MaxPage { get; set; }

	public GameObject[] page;

	private int pageCounter;
}
