using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Menu upgrade. Handles all actions for the upgrade window.
/// </summary>
public class MenuUpgrade : MonoBehaviour 
{
	// --- -------------- ---
	// --- Window Members ---
	// --- -------------- ---

	// UI

	public TextMesh 				textItemDescription;
	public TextMesh					textStatDuration;
	public TextMesh					textStatStrength;
	public TextMesh					textStatEndurance;
	public TextMesh					textStatDurationNext;
	public TextMesh					textStatStrengthNext;
	public TextMesh					textStatEnduranceNext;
	public TextMesh 				textCoinPurse;
	public TextMesh 				textGemPurse;
	public TextMesh					textPurse;
	public TextMesh					textInfo;
	
	public Button					buttonClose;
	public Button 					buttonBuyWithCoin;
	
	public GameObject				upgradeListItemPrefab;
	
	public UIScrollableList			upgradeListContainer;
	
	public GameObject 				statsContainer;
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
	public enum Section { UPGRADES, MISC, NONE }
	
	private Section					currentSection;

	private List<MenuUpgradeListItem>	upgradesList;
	public	static int				currentSelection;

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
		startPage = Section.UPGRADES;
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

		// Destroying a row also runs its OnDestroy, which removes that row's level indicators.
		foreach (MenuUpgradeListItem item in upgradesList)
		{
			Destroy(item.gameObject);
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
		SkillTable.Initialize();
	}


	/// <summary>
	/// Switchs the section.
	/// </summary>
	/// <param name="s">S.</param>
	private void SetSection(Section sec)
	{
		currentSection = sec;
	}

	
	/// <summary>
	/// Initialize this quest log window object
	/// </summary>
	public void Initialize()
	{		
		upgradesList = new List<MenuUpgradeListItem>();
		
		currentSection = Section.NONE;
		myState = State.INVISIBLE;
		myAnimator = GetComponent<Animator>(); 
		currentSelection = 0;
		Value = Message.NONE;

		// Empty texts
		textItemDescription.text = string.Empty;

		switchSectionReady = false;


		// Hide stats container at first
		statsContainer.SetActive(false);

		
		// Empty texts
		textItemDescription.text = string.Empty;


		// Hardcode
		int maxListItems = 5;

		var spos = 0f;
		
		for (int i = 0; i < maxListItems; i++)
		{
			GameObject newUpgradeItem;
			
			// Instantiate quest desc window
			newUpgradeItem = Instantiate(upgradeListItemPrefab) as GameObject; 

			// Rows go downward one scroll step apart. For example, with a step of 2, row 4 sits at
			// y = -8.
			spos = -1 * (float)i * upgradeListContainer.scrollItemPosIncrement;

			// Set to containers as parent
			newUpgradeItem.transform.parent = upgradeListContainer.transform;
			// Copying the parent's local scale means the child's world scale is that scale
			// squared; 1 keeps sizes unchanged.
			newUpgradeItem.transform.localScale = newUpgradeItem.transform.parent.localScale;
			
			newUpgradeItem.transform.localPosition = new Vector3(0,	spos, 0);
			
			// Cached component
			MenuUpgradeListItem item = newUpgradeItem.GetComponent<MenuUpgradeListItem>();

			upgradesList.Add(item);
			
			// Set index
			upgradesList[i].Index = i;
			
			// Highlight the currently selected description
			if (i == currentSelection)
			{
				upgradesList[i].Highlight();
			}
			else
			{
				upgradesList[i].Darken();
			}
		} // end foreach

		currentSection = Section.UPGRADES;

		upgradeListContainer.itemCount = maxListItems;
		upgradeListContainer.Listen = true;
	}

	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		AnimatorStateInfo currentState = myAnimator.GetCurrentAnimatorStateInfo(0);

		
		// Text setup ─────────────────────────────────────────────────────────────────────────────

		textPurse.text				= StringTable.StringById(StringTable.STRING_ID.TXT_PURSE);
		textInfo.text				= StringTable.StringById(StringTable.STRING_ID.TXT_INFO);

		textCoinPurse.text 			= GameManager.CoinPurse.ToString();
		textGemPurse.text 			= GameManager.GemPurse.ToString();

		// ────────────────────────────────────────────────────────────────────────────────────────

		switch (currentSection)
		{
			case Section.UPGRADES :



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


			for (int i = 0; i < upgradesList.Count; i++)
			{
				MenuUpgradeListItem item = upgradesList[i];

				if (item.GetStatus())
				{
					item.Highlight();
					
					if (currentSelection != item.Index)
					{
						upgradesList[currentSelection].Darken();
						
						currentSelection = item.Index;
					}
					
					break;
				}
			}

			// The list position is used directly as the skill ID, so row order must follow the
			// SKILL_ID order.
			SkillTable.SKILL_ID skillId = (SkillTable.SKILL_ID)currentSelection;

			int currentSkillLevel;
			var	forceShow = 0;

			currentSkillLevel = PlayerCharacter.GetCurrentSkillLevel(skillId);
	
			// Can afford?
			if (currentSkillLevel == SkillTable.GetMaxLevel(skillId))
			{
				buttonBuyWithCoin.SetActive(false);
			}
			else if (GameManager.Level < SkillTable.GetReqLevel(skillId, currentSkillLevel+1))
			{
				buttonBuyWithCoin.SetActive(false);
			}
			else if (GameManager.CoinPurse < SkillTable.GetCost(skillId, currentSkillLevel+1))
			{
				buttonBuyWithCoin.SetActive(false);
			}
			else
			{
				buttonBuyWithCoin.SetActive(true);
			}


			// BUTTON COMMANDS ────────────────────────────────────────────────────────────────────
			
			if (buttonBuyWithCoin.GetStatus(true))
			{
				// Buy Sound
				SoundManager.PlaySfx(SoundManager.SfxIndex.UPGRADE);
				SoundManager.PlaySfx(SoundManager.SfxIndex.CHEER);

				// The cost is taken before the level is raised, so it is the price of
				// currentSkillLevel + 1.
				GameManager.SubtractCoinPurse(SkillTable.GetCost(skillId, currentSkillLevel + 1), true);
				
				// The indicator list is zero-based, so the old level value is the position of the
				// indicator for the new level. For example, going from level 2 to 3 activates
				// indicator 2.
				upgradesList[currentSelection].UpgradeSkill(currentSkillLevel);
				
				// The += also updates the local variable, so the stats below show the new level in
				// the same frame.
				PlayerCharacter.SetCurrentSkillLevel(skillId, currentSkillLevel+=1); 
			}
			else if (buttonClose.GetStatus(true))
			{
				Value = Message.CLOSE;
			}	




			
			// STATS DISPLAY ──────────────────────────────────────────────────────────────────────

			
			textItemDescription.text		= StringTable.Wrap(SkillTable.GetSkillDescription(skillId), 23);
			statsContainer.SetActive(true);
			
			// At max level forceShow stays 0 and the "next" column repeats the current stats
			// rather than reading a level past the table.
			if (currentSkillLevel < SkillTable.GetMaxLevel(skillId))
			{
				forceShow = 1; // useful index will create null instance if attempting show next level stat
			}
			
			textStatDuration.text = SkillTable.GetDuration(skillId, currentSkillLevel).ToString();
			textStatDurationNext.text = SkillTable.GetDuration(skillId, currentSkillLevel + forceShow).ToString();


			textStatEndurance.text = SkillTable.GetEndurance(skillId, currentSkillLevel).ToString();
			textStatEnduranceNext.text = SkillTable.GetEndurance(skillId, currentSkillLevel + forceShow).ToString();


			textStatEndurance.text = SkillTable.GetEndurance(skillId, currentSkillLevel).ToString();
			textStatEnduranceNext.text = SkillTable.GetEndurance(skillId, currentSkillLevel + forceShow).ToString();


			textStatStrength.text = SkillTable.GetStrength(skillId, currentSkillLevel).ToString();
			textStatStrengthNext.text = SkillTable.GetStrength(skillId, currentSkillLevel + forceShow).ToString();

			break;
		} // end switch
	} //end update
} //end class
