/*
 * Runs a paged tutorial window. While ACTIVE, Update refreshes the page counter, hides prev on the
 * first page and next on the last, and turns button presses into page changes, video offers or a
 * close request. Results are posted in Value, which a caller polls with GetMessage. Call
 * Initialize before use; SetDefaultPage picks the starting page and SetMaxPage caps the page count
 * at five.
 */
using UnityEngine;

public class WindowTutorial : MonoBehaviour 
{
//---=== ENUMS ===---
	public enum State
	{
		ACTIVE,
		INACTIVE
	}
//---=== PROPERTIES ===---
	public Message Value {get;set;}

//---=== VARIABLES ===---
	public ButtonVideoOfferwall buttonFreeCoins;
	public ButtonVideoOfferwall buttonFreeGems;
	public Button nextPageButton;
	public Button prevPageButton;
	public Button exitButton;
	public TextMesh pageIndicator;
	public GameObject[] pages;

	public State myState;

	int currentPage;
	int maxPage = 5;

//---=== METHODS ===---
	public void SetMaxPage(int pageCount)
	{
		// Larger counts are clamped, but zero or negative counts pass through unchanged; pages
		// must hold at least maxPage entries, since Update moves currentPage up to maxPage-1.
		if(pageCount > 5)
			pageCount = 5;
		maxPage = pageCount;
	}
	public bool GetMessage(Message compare)
	{
		// A match consumes the message: with Value CLOSE, a call with CLOSE returns true and
		// leaves NONE, so a second call returns false.
		if(compare == Value)
		{
			Value = Message.NONE;
			return true;
		}
		return false;
	}

	public void LockAllButtons()
	{
		exitButton.Lock(false,false);
		prevPageButton.Lock(false,false);
		nextPageButton.Lock(false,false);
		buttonFreeCoins.Lock(false,false);
		buttonFreeGems.Lock(false,false);
	}
	public void UnlockAllButtons()
	{
		exitButton.Unlock();
		prevPageButton.Unlock();
		nextPageButton.Unlock();
		buttonFreeCoins.Unlock();
		buttonFreeGems.Unlock();
	}

	public void SetDefaultPage(PageId page)
	{
		// The enum ordinal is the array index, so DASH gives 3 and pages must be ordered to match
		// PageId.
		currentPage = System.Convert.ToInt32(page);
		foreach(GameObject go in pages)
		{
			go.SetActive(false);
		}
		pages[currentPage].SetActive(true);
		
	}

	public void SetCloseButtonVisible(bool val)
	{
		if(val)
		{
			exitButton.SetActive(true);
			prevPageButton.SetActive(false);
			nextPageButton.SetActive(false);
			buttonFreeCoins.SetActive(false);
			buttonFreeGems.SetActive(false);
		}
		else
		{
			exitButton.SetActive(false);
			prevPageButton.SetActive(true);
			nextPageButton.SetActive(true);
			buttonFreeCoins.SetActive(true);
			buttonFreeGems.SetActive(true);
		}
	}

	public void Activate()
	{
		myState = State.ACTIVE;
		transform.localScale = new Vector3(1,1,1);
		this.gameObject.SetActive(true);
	}
	public void Deactivate()
	{
		myState = State.INACTIVE;
		transform.localScale = new Vector3(0,0,0);
		this.gameObject.SetActive(false);
	}
	public void Initialize()
	{
		Value = Message.NONE;
		currentPage = 0;
		myState = State.INACTIVE;
	}


	void Start () 
	{
	}
	
	void Update () 
	{
		if(myState == State.ACTIVE)
		{
			// The counter is one-based: currentPage 2 with maxPage 5 reads 3/5.
			pageIndicator.text = ""+(currentPage+1)+"/"+maxPage;

			if(currentPage == 0)
			{
				prevPageButton.gameObject.SetActive(false);
			}
			else if(!prevPageButton.gameObject.activeSelf)
			{
				prevPageButton.gameObject.SetActive(true);
			}
			if(currentPage == maxPage-1)
			{
				nextPageButton.gameObject.SetActive(false);
			}
			else if(!nextPageButton.gameObject.activeSelf)
			{
				nextPageButton.gameObject.SetActive(true);
			}

			// Each frame handles at most the first pressed button in this chain, and prev is
			// checked first.
			if(prevPageButton.GetStatus(true))
			{
				Value = Message.BUTTON_INTERNAL;
				pages[currentPage].SetActive(false);
				currentPage--;
				pages[currentPage].SetActive(true);

				nextPageButton.gameObject.SetActive(true);
			}
			else if(nextPageButton.GetStatus(true))
			{
				Value = Message.BUTTON_INTERNAL;
				pages[currentPage].SetActive(false);
				currentPage++;
				pages[currentPage].SetActive(true);

				prevPageButton.gameObject.SetActive(true);
			}
			else if(buttonFreeCoins.GetStatus(true))
			{
				Value = Message.BUTTON_INTERNAL;
				buttonFreeCoins.StartVideoOffer();
			}
			else if(buttonFreeGems.GetStatus(true))
			{
				Value = Message.BUTTON_INTERNAL;
				buttonFreeGems.StartVideoOffer();
			}
			else if(exitButton.GetStatus(true))
			{
				// Exit only posts CLOSE and does not deactivate the window; the caller acts on it
				// after reading it through GetMessage.
				Value = Message.CLOSE;
			}
		}
	}


	public enum PageId
	{
		JUMP,
		GLIDE,
		LIFT,
		DASH,
		DIVE
	}
	public enum Message
	{
		NONE,
		BUTTON_INTERNAL,
		CLOSE
	}
}
