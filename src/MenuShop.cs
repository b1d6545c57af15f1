using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Menu shop. Handles all actions for the shop window.
/// </summary>
public class MenuShop : MonoBehaviour
{

	// --- -------------- ---
	// --- Window Members ---
	// --- -------------- ---

	// UI

	public TextMesh 				textItemDescription;
	public TextMesh 				textCoinPurse;
	public TextMesh 				textGemPurse;
	
	public Button 					buttonClose;
	public Button 					buttonBuyWithCoin;
	
	public GameObject 				shopListItemPrefab;

	public UIScrollableList 		shopItemsListContainer;
	
	public GameObject 				marker;
	
	// Animator of this window
	Animator myAnimator;


	// Members
	
	private float					questLogStartX;
	private float					questLogStartY;
	
	private float					defaultContainerPos;


	// State & Messaging
	
	// The possible messages of this window
	public enum Message { NONE, CLOSE }
	
	// The current message of this window
	private Message					Value;



	// The possible state of this window
	public enum State { INITIALIZE, INVISIBLE, APPEAR, IDLE, DISAPPEAR, SWITCH_SECTION }
	
	// Current state of this window
	private State					myState;



	// This window's sections
	public enum Section { SHOP, MISC, NONE }
	
	private Section					currentSection;

	public static List<MenuShopListItem> shopItemsList;
	public static int				currentSelection;
	
	
	
	// A simple boolean to determine if the quest log description list is ready to transit to new section lists
	private bool					switchSectionReady;
	
	// Used in IEnumerator container slider animation
	private enum ListState { ENTER, EXIT }
	
	// The current quest log description list's state
	private ListState listState;
	
	
	// The current section to start on when window is opened
	private Section startPage;

	// The selection to set when window is opened - not in use for shop
	private int startSelection;



	// --- ------------------ ---
	// --- Window Interaction ---
	// --- ------------------ ---

	/// <summary>
	/// Appear this instance.
	/// </summary>
	public void Appear()
	{
		// Appear only arms the window; Update moves it to IDLE when the animator reports the idle
		// tag.
		myState = State.APPEAR;
		
		// Cache quest to automatically open, this quest can full from other windows, e.g. AlertFullQuestLog
		startPage = Section.SHOP;
		// This value is set for symmetry with the other windows but is not read in the shop.
		startSelection = 0;

		myAnimator.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_APPEAR);
	}
	
	/// <summary>
	/// Disappears the quest log window.
	/// </summary>
	public void Disappear()
	{
		myState = State.DISAPPEAR;
		myAnimator.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR);

		// List items are destroyed at once, while the disappear animation plays.
		foreach (MenuShopListItem window in shopItemsList)
		{
			Destroy(window.gameObject);
		}
	}
	

	/// <summary>
	/// Gets the message.
	/// </summary>
	/// <returns><c>true</c>, if message was gotten, <c>false</c> otherwise.</returns>
	/// <param name="compare">Compare.</param>
	public bool GetMessage(Message compare)
	{
		// Reading a matching message clears it, so CLOSE is reported once.
		if (compare == Value)
		{
			Value = Message.NONE;
			return true;
		}
		
		return false;
	}



	// --- ------------- ---
	// --- Main Methods ---
	// --- ------------- ---
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		// This hides the buy button only at start; Update shows it again every frame it is IDLE.
		if (SocialPlatform.CheckInternet())
		{
			buttonBuyWithCoin.SetActive(false);
		}
	}


	/// <summary>
	/// Switchs the section.
	/// </summary>
	/// <param name="sec">Section.</param>
	private void SetSection(Section sec)
	{
		currentSection = sec;
	}


	/// <summary>
	/// Initialize this shop window object
	/// </summary>
	public void Initialize()
	{		
		// shopItemsList is static so MenuShopListItem can fill the rows. Each Initialize replaces
		// it, so only the newest shop's rows are reachable.
		shopItemsList = new List<MenuShopListItem>();
		
		currentSection = Section.NONE;
		myState = State.INVISIBLE;
		myAnimator = GetComponent<Animator>(); 
		currentSelection = 0;
		Value = Message.NONE;

		// Empty texts
		textItemDescription.text = string.Empty;

		switchSectionReady = false;
		
		// Empty texts
		textItemDescription.text = string.Empty;

		// One row is built per ShopItemTable entry, so table order sets each row's Index and
		// product.
		int maxListItems = ShopItemTable.GetItemCount();

		var spos = 0f;
		
		for (int i = 0; i < maxListItems; i++)
		{
			GameObject newShopItem;
			
			// Instantiate quest desc window
			newShopItem = Instantiate(shopListItemPrefab) as GameObject; 

			// Rows go downward one scroll step apart. For example, with a step of 2, row 3 sits at
			// y = -6.
			spos = -1 * (float)i * shopItemsListContainer.scrollItemPosIncrement;

			// Set to containers as parent
			newShopItem.transform.parent = shopItemsListContainer.transform;
			// Copying the parent's local scale means the child's world scale is that scale
			// squared; 1 keeps sizes unchanged.
			newShopItem.transform.localScale = newShopItem.transform.parent.localScale;
			
			newShopItem.transform.localPosition = new Vector3(0,	spos, 0);
			
			// Cached component
			MenuShopListItem item = newShopItem.GetComponent<MenuShopListItem>();

			shopItemsList.Add(item);
			
			// Set index
			shopItemsList[i].Index = i;
			
			// Highlight the currently selected description
			if (i == currentSelection)
			{
				shopItemsList[i].Highlight();
			}
			else
			{
				shopItemsList[i].Darken();
			}
		} // end foreach

		currentSection = Section.SHOP;

		// itemCount must match the rows built, or the scroller scrolls past or short of them.
		shopItemsListContainer.itemCount = maxListItems;
		shopItemsListContainer.Listen = true;
	}

	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		AnimatorStateInfo currentState = myAnimator.GetCurrentAnimatorStateInfo(0);

		
		// Text setup ─────────────────────────────────────────────────────────────────────────────

		textCoinPurse.text 			= GameManager.CoinPurse.ToString();
		textGemPurse.text 			= GameManager.GemPurse.ToString();

		// ────────────────────────────────────────────────────────────────────────────────────────

		switch (currentSection)
		{
			case Section.SHOP :



				break;

			case Section.MISC :



				break;
		}

		switch (myState)
		{		
		case State.APPEAR :
			if (currentState.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_IDLE))
			{
				myState = State.IDLE;
			}			
			break;
			
			
		case State.DISAPPEAR :
			
			if (currentState.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_INVISIBLE))
				myState = State.INVISIBLE;		
			
			break;
			
			
		case State.INVISIBLE :
			
			Destroy(this.gameObject);
			
			break;
			
			
		case State.IDLE :
			
			// ICON SELECTION ─────────────────────────────────────────────────────────────────────


			for (int i = 0; i < shopItemsList.Count; i++)
			{
				MenuShopListItem item = shopItemsList[i];

				// Only the first pressed row per frame is handled. The darkened row is found by
				// index, so Index must equal its list position.
				if (item.GetStatus())
				{
					item.Highlight();
					
					if (currentSelection != item.Index)
					{
						shopItemsList[currentSelection].Darken();
						
						currentSelection = item.Index;
					}
					
					break;
				}
			}


			// The description is read every frame from the table at the selected position.
			textItemDescription.text = ShopItemTable.GetDescription(currentSelection);

			// BUTTON COMMANDS ────────────────────────────────────────────────────────────────────

			buttonBuyWithCoin.SetActive(true);

			if (buttonBuyWithCoin.GetStatus(true))
			{
				// Buy Sound
				SoundManager.PlaySfx(SoundManager.SfxIndex.UPGRADE);
				SoundManager.PlaySfx(SoundManager.SfxIndex.CHEER);

				Debug.Log("currentSelection" + currentSelection);
				Debug.Log(ShopItemTable.GetProductID(currentSelection));

				// The product ID comes from the same table position as the description shown, so
				// row order and table order must match.
				OnePF.OpenIAB.purchaseProduct(ShopItemTable.GetProductID(currentSelection));
			}
			else if (buttonClose.GetStatus(true))
			{
				Value = Message.CLOSE;
			}	

			break;
		} // end switch
	} //end update
} //end class
