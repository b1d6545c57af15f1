using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Menu quest log. Handles all actions for the quest log window.
/// </summary>
public class MenuQuestLog : MonoBehaviour 
{
	// Animator of this window
	Animator myAnimator;

	// The position of the first quest description
	private float questLogStartX;
	private float questLogStartY;
	
	private float defaultContainerPos;

	// The position of the texts displayed in the quest log window
	
	// Used to display strings in localized header text
	public TextMesh textSection;

	// Used to display strings in localized coin reward text
	public TextMesh textRewardCoin;

	// Used to display strings in localized exp reward text
	public TextMesh textRewardExp;

	// Used to display strings in localized gem reward text
	public TextMesh textRewardGem;

	// Used to display strings in localized coin purse text
	public TextMesh textCoinPurse;

	// Used to display strings in localized gem purse text
	public TextMesh textGemPurse;

	// Used to display strings in localized purse text
	public TextMesh textPurse;

	// Used to display strings in localized rewards text
	public TextMesh textRewards;

	// Used to display strings in localized 'no quest' text
	public TextMesh textListIsEmpty;
	
	// The quest log prefab instatiated when the user view a certain quest category
	public GameObject questLogPrefab;
	
	// The list of quests in the quest log description
	private UIScrollableList listQuestWindows;
	
	public Button buttonActive;
	public Button buttonLocked;
	public Button buttonCompleted;
	public Button buttonClose;
	
	// The game object container of quest log preview
	public GameObject questsContainer;
	
	// The game object container of rewards
	public GameObject rewardsContainer;
	
	// The game object container if list is empty
	public GameObject listIsEmptyContainer;
	
	
	// The quest list for each section
	private List<Quest> questList;
	
	// The list of quest log description
	private List<WindowQuestDescription> questDescriptions;
	
	// The current select quest log description, cached to optimize
	public static int		currentSelection;

	// The possible messages of this window
	public enum Message
	{
		NONE,
		CLOSE
	}

	// The current message of this window
	private Message			Value;

	public enum State
	{ 
		INVISIBLE,
		APPEAR,
		IDLE,
		DISAPPEAR,
		SWITCH_SECTION
	}

	// Current state of this window
	private State			myState;

	public enum Section
	{
		ACTIVE,
		LOCKED,
		COMPLETED,
		NONE
	}

	// The current section of this window, initially the top - active quests
	private Section			currentSection;
	
	// A simple boolean to determine if the quest log description list is ready to transit to new section lists
	private bool			switchSectionReady;
	
	private enum QuestDescState
	{
		ENTER,
		EXIT
	}
	
	// The current quest log description list's state
	private QuestDescState questDescriptionState; 
	
	// Page Init
	private Section startPage;

	// Selection Init
	private int startSelection;

	/// <summary>
	/// Displays the quest log window.
	/// </summary>
	/// <param name="page">Page number.</param>
	/// <param name="selection">Selection.</param>
	public void Appear(Section page = Section.ACTIVE, int selection = -1)
	{
		// Appear only arms the window; the list is built later in Update, once the animator
		// reports the idle tag, so ChangeSection never runs mid-animation.
		myState = State.APPEAR;
		
		// Cache quest to automatically open, this quest can full from other windows, e.g. AlertFullQuestLog
		startPage = page;
		// A selection of -1 means no quest is preselected and the first entry is highlighted.
		startSelection = selection;
		
		myAnimator.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_APPEAR);
	}
	
	/// <summary>
	/// Disappears the quest log window.
	/// </summary>
	public void Disappear()
	{
		myState = State.DISAPPEAR;
		myAnimator.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR);

		// Descriptions are destroyed at once, so the list is gone while the disappear animation
		// still plays.
		foreach (WindowQuestDescription window in questDescriptions)
		{
			Destroy(window.gameObject);
		}
	}

	void Start () 
	{

	}

	/// <summary>
	/// Gets the message.
	/// </summary>
	/// <returns><c>true</c>, if message was gotten, <c>false</c> otherwise.</returns>
	/// <param name="compare">Compare.</param>
	public bool GetMessage(Message compare)
	{
		// Reading a matching message clears it, so each CLOSE is reported to one caller once.
		if (compare == Value)
		{
			Value = Message.NONE;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Initialize this quest log window object
	/// </summary>
	public void Initialize()
	{		
		questList = new List<Quest>();
		questDescriptions = new List<WindowQuestDescription>();	
		
		// NONE differs from every real section, so the first ChangeSection and section button
		// press are never skipped as a repeat.
		currentSection = Section.NONE;
		myState = State.INVISIBLE;
		myAnimator = GetComponent<Animator>(); 
		// currentSelection is static, so it is shared by every quest log instance and must be
		// reset here.
		currentSelection = 0;
		Value = Message.NONE;
		textRewardCoin.text = "0";
		textRewardExp.text = "0";
		textRewardGem.text = "0";
		switchSectionReady = false;
		
		listQuestWindows = questsContainer.GetComponent<UIScrollableList>();	
	}

	/// <summary>
	/// Switchs the section.
	/// </summary>
	/// <param name="s">S.</param>
	private void ChangeSection(Section s, int selection = -1)
	{
		// The selection is reset before the new list is built so it can never point past the end
		// of a shorter list.
		currentSelection = 0;

		switch (s) 
		{
		case Section.ACTIVE :
			questList.Clear();
			// The three filters overlap: a completed quest above the player's level shows under
			// both LOCKED and COMPLETED, and ACTIVE takes only unlocked, unfinished quests.
			foreach (Quest q in QuestManager.QuestListTotal)
			{
				if (GameManager.Level >= q.requiredLevel)
				{
					if (!q.status)
					{
						questList.Add(q);
					}
				}
			} 

				break;

		case Section.LOCKED :	
			questList.Clear();
			foreach (Quest q in QuestManager.QuestListTotal)
			{
				if (GameManager.Level < q.requiredLevel)
				{				
					questList.Add(q);
				}
			} 
				
				break;

		case Section.COMPLETED :
			questList.Clear();
			foreach (Quest q in QuestManager.QuestListTotal)
			{
				if (q.status)
				{
					questList.Add(q);
				}
			} 
				
				break;
		} // end switch
		
		float yPosNext = 0;
		
		// clear description list
		for (int x = 0; x < questDescriptions.Count; x++)
		{
			Destroy(questDescriptions[x].gameObject);
		}
		
		questDescriptions.Clear();

		// Can be cached in list order
		int idx = 0;
		// idx holds the matched quest's position; rowIndex numbers the built entries. If the ID is
		// not found, idx ends at the list count but currentSelection stays 0.
		int rowIndex = 0;


		// Find quest by ID

		foreach (Quest q in questList)
		{				
			// The search compares QuestID with the caller's value, not a list position.
			if ((int)q.QuestID == selection && selection != -1)
			{
				currentSelection = idx;
				break;
			}
			else
			{
				idx++;
			}
		}


		// Rebuild quest log

		foreach (Quest q in questList)
		{	
			GameObject newQuestDescWindow;				
			
			// Instantiate quest desc window
			newQuestDescWindow = Instantiate(questLogPrefab, new Vector3(questLogStartX, 22, 0), Quaternion.identity) as GameObject; 
			// Set to containers as parent	
			newQuestDescWindow.transform.parent = questsContainer.transform;
			newQuestDescWindow.transform.localScale = new Vector3(1, 1, 1);
			// Set the position, offsets starting pos with font size
			newQuestDescWindow.transform.localPosition = new Vector3(0, questLogStartY + yPosNext, 0);
			
			// Cached component
			WindowQuestDescription desc = newQuestDescWindow.GetComponent<WindowQuestDescription>();
			
			// Set quest description text
			desc.textDescription.text = StringTable.StringById(q.missionDesc, 23);
			// The required level is joined with no space or localisation.
			desc.textLevel.text = "LEVEL" + q.requiredLevel;
			desc.Index = rowIndex;
			
			// set the indicator
			if (s == Section.ACTIVE)
			{
				desc.SetIndicatorIcon(WindowQuestDescription.Type.ACTIVE);
			}
			else if (s == Section.LOCKED)
			{
				desc.SetIndicatorIcon(WindowQuestDescription.Type.LOCKED);
			}
			else if (s == Section.COMPLETED)
			{
				desc.SetIndicatorIcon(WindowQuestDescription.Type.COMPLETED);
			} 
			
			questDescriptions.Add(desc);
			
			// Highlight the currently selected description
			if (rowIndex == currentSelection)
			{
				desc.Highlight();
			}
			else
			{			
				desc.Darken();
			}
			
			// Rows are 2.3 units apart, matching scrollItemPosIncrement, so the list scrolls
			// exactly one row per step. For example, row 3 sits 6.9 below the first.
			yPosNext -= 2.3f;

			rowIndex++;
		} // end foreach
		
		// itemCount tells the scroller how far it may scroll; it must match the number of rows
		// built.
		listQuestWindows.itemCount = rowIndex;
		listQuestWindows.position = 0;
		listQuestWindows.scrollItemPosIncrement = 2.3f;
		listQuestWindows.Listen = true;

		// ease in on start
		StartCoroutine(QuestDescriptionContainerEnter());
	}

	/// <summary>
	/// The list is cleared of input while it slides out, so taps cannot reach rows about to be
	/// destroyed.
	/// </summary>
	protected IEnumerator QuestDescriptionContainerExit()
	{
		listQuestWindows.Listen = false;

		questDescriptionState = QuestDescState.EXIT;

		// The slide always starts from zero, whatever the current scroll offset.
		questsContainer.transform.localPosition = Vector3.zero;

		defaultContainerPos = questsContainer.transform.localPosition.y;

		Vector3 newPos = new Vector3(questsContainer.transform.localPosition.x, -20, 0);
		
		// Checking the state ends this loop early if an Enter coroutine has started since, so the
		// two slides never fight over the position.
		while (Vector3.Distance(questsContainer.transform.localPosition, newPos) > 0.05f
		       &&
		       questDescriptionState == QuestDescState.EXIT)
		{
			questsContainer.transform.localPosition = Vector3.Lerp(questsContainer.transform.localPosition, newPos, 0.2f);
			
			yield return 0;
		}
		
		// make sure to set the exact position
		questsContainer.transform.localPosition = newPos;	

		// This flag lets Update, in SWITCH_SECTION, rebuild the list only after the old one has
		// left the screen.
		switchSectionReady = true;
	}

	protected IEnumerator QuestDescriptionContainerEnter()
	{
		questDescriptionState = QuestDescState.ENTER;
		
		questsContainer.transform.localPosition = new Vector3(questsContainer.transform.localPosition.x, -20, 0);
		
		Vector3 newPos = Vector3.zero;

		// The container is raised one row per selected index so the preselected quest starts at
		// the top. For example, selection 2 gives y = 4.6.
		newPos.y += listQuestWindows.scrollItemPosIncrement * currentSelection;
		
		// The flag is cleared so a later switch must wait for its own exit slide.
		switchSectionReady = false;
		
		while (Vector3.Distance(questsContainer.transform.localPosition, newPos) > 0.05f
		       &&
		       questDescriptionState == QuestDescState.ENTER)
		{
			questsContainer.transform.localPosition = Vector3.Lerp(questsContainer.transform.localPosition, newPos, 0.2f);
			
			yield return 0;
		}
		
		// make sure to set the exact position
		questsContainer.transform.localPosition = newPos;	

		// Input is re-enabled only after the list has come to rest.
		listQuestWindows.Listen = true;
	}
	
	void Update () 
	{
		AnimatorStateInfo currentState = myAnimator.GetCurrentAnimatorStateInfo(0);


		// Text setup ─────────────────────────────────────────────────────────────────────────────
		
		// List is empty label
		textListIsEmpty.text 		= StringTable.StringById(StringTable.STRING_ID.TXT_LIST_IS_EMPTY);
		// Labels are re-read every frame so a language change shows without reopening the window.
		textPurse.text				= StringTable.StringById(StringTable.STRING_ID.TXT_PURSE);
		textRewards.text			= StringTable.StringById(StringTable.STRING_ID.TXT_REWARDS);
		
		
		// Populate ocuurs even if empty
		if (questList.Count > 0)
		{
			// currentSelection is kept inside questList's range by ChangeSection and by row
			// indices, so this lookup relies on those rows matching questList.
			textRewardCoin.text 	= questList[currentSelection].rewardCoins.ToString();
			textRewardExp.text 		= questList[currentSelection].rewardExp.ToString();
			textRewardGem.text 		= questList[currentSelection].rewardGems.ToString();
		}
		
		textCoinPurse.text 			= GameManager.CoinPurse.ToString();
		textGemPurse.text 			= GameManager.GemPurse.ToString();
		
		
		// An empty section hides the rewards panel and shows the empty label; the previous reward
		// numbers stay in their texts but are not visible.
		if (questList.Count == 0)
		{
			// Let it update only if it is not empty
			rewardsContainer.transform.localScale 		= new Vector3(0, 0, 0);
			listIsEmptyContainer.transform.localScale 	= new Vector3(1, 1, 1);
			
			listQuestWindows.Listen = false;
		}
		else
		{
			// Let it update only if it is not empty
			rewardsContainer.transform.localScale 		= new Vector3(1, 1, 1);
			listIsEmptyContainer.transform.localScale 	= new Vector3(0, 0, 0);
		}

		
		// ────────────────────────────────────────────────────────────────────────────────────────
		
		
		switch (myState)
		{
		case State.SWITCH_SECTION :
			if (switchSectionReady)
			{
				// Leaving a section always clears any preselected quest.
				ChangeSection(currentSection, selection : -1);
				myState = State.IDLE;
			}			
			break;
			
		case State.APPEAR :
			if (currentState.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_IDLE))
			{
				ChangeSection(startPage, startSelection);
				// currentSection is set only after the build, so ChangeSection reads the value
				// passed in, not this field.
				currentSection = startPage;
				
				myState = State.IDLE;
			}			
			break;
			
		case State.DISAPPEAR :
			
			if (currentState.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_INVISIBLE))
				myState = State.INVISIBLE;		
			
			break;
			
		case State.INVISIBLE :
			
			// Destroy takes effect at the end of the frame, so this case may run once more before
			// the object is gone.
			Destroy(this.gameObject);
			
			break;
			
		case State.IDLE :
			
			// Section Switching

			if (buttonActive.GetStatus(true) && currentSection != Section.ACTIVE)
			{
				// The section changes now, but the list is rebuilt only when the exit slide sets
				// switchSectionReady.
				StartCoroutine(QuestDescriptionContainerExit());
				
				currentSection = Section.ACTIVE;
				myState = State.SWITCH_SECTION;
			}
			else if (buttonLocked.GetStatus(true) && currentSection != Section.LOCKED)
			{
				StartCoroutine(QuestDescriptionContainerExit());
				
				currentSection = Section.LOCKED;
				myState = State.SWITCH_SECTION;
			}
			else if (buttonCompleted.GetStatus(true) && currentSection != Section.COMPLETED)
			{
				StartCoroutine(QuestDescriptionContainerExit());
				
				currentSection = Section.COMPLETED;	
				myState = State.SWITCH_SECTION;
			}
			else if (buttonClose.GetStatus(true))
			{
				Value = Message.CLOSE;
			}
			
			// Status Text
			
			switch (currentSection)
			{
				case Section.ACTIVE :
					textSection.text = StringTable.StringById(StringTable.STRING_ID.TXT_ACTIVE);
					break;
					
				case Section.LOCKED :
					textSection.text = StringTable.StringById(StringTable.STRING_ID.TXT_LOCKED);
					break;
					
				case Section.COMPLETED :
					textSection.text = StringTable.StringById(StringTable.STRING_ID.TXT_COMPLETED);
					break;
			}



			// Idle
			
			for (int i = 0; i < questDescriptions.Count; i++)
			{

				WindowQuestDescription item = questDescriptions[i];

				// Only the first pressed row this frame is handled. The old row is darkened by its
				// index, so Index must equal its list position.
				if (item.GetStatus())
				{
					item.Highlight();
					
					if (currentSelection != item.Index)
					{
						// Indexing by currentSelection assumes it is still a valid position in
						// questDescriptions.
						questDescriptions[currentSelection].Darken();

						currentSelection = item.Index;
					}

					break;
				}
			}
			
			break;
		}
	}
}
