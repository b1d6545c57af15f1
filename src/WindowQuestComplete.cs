/*
 * Shows a quest reward window filled from QuestManager data. Initialize sets the texts and state,
 * and Appear and Disappear trigger the window animations. Update steps from the idle animation
 * through a check-box animation to an enabled next button, whose press yields CLOSE. Reaching the
 * invisible state destroys the object.
 */
using UnityEngine;

public class WindowQuestComplete : MonoBehaviour {
	
	public enum State {
		INVISIBLE,
		APPEAR,
		IDLE,
		WAIT_CHECKBOX,
		WAIT_FOR_INPUT,
		DISAPPEAR
	}
	private State myState { get; set;}
	
	public enum Message {
		NONE,
		CLOSE,
	}
	private Message Value;	
	
	private Animator myAnim;	
	
	public TextMesh rewardExp;
	public TextMesh rewardCoin;
	public TextMesh rewardGem;
	public TextMesh questDescription;
		
	public Button buttonNext;

	
	public Animator checkBox;
	
	private float checkBoxTimer;
	
	public bool GetMessage(Message compare) {		
		if (compare == Value) {		
			Value = Message.NONE;
			return true;
		}		
		else {		
			return false;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Leaves the state at INVISIBLE, which destroys the object on the next Update, so Appear must
	/// be called before that frame. An unknown id returns before anything is set.
	/// </summary>
	public void Initialize (QuestManager.QUEST_ID id) {


		Quest q = QuestManager.GetQuestData (id);

		if (q == null) {
			return;
		}

		rewardExp.text = q.rewardExp.ToString();
		rewardCoin.text = q.rewardCoins.ToString();
		rewardGem.text = q.rewardGems.ToString();

		questDescription.text = StringTable.StringById(q.missionDesc, 21);
				
		buttonNext.SetActive(false);			

		Value = Message.NONE;				
		myState = State.INVISIBLE;		

		myAnim = GetComponent<Animator>();		
		
	
	}
	
	public void Appear () {
		myState = State.APPEAR;
		myAnim.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_APPEAR);	

		SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER2_DOWN, audio);
	}

	public void Disappear () {
		myState = State.DISAPPEAR;
		myAnim.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR);	

		SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER2_UP, audio);
	}
	
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo aInfo = myAnim.GetCurrentAnimatorStateInfo(0);		
		
		switch (myState) {
			
		case State.APPEAR:			

			// The cheer and notify sounds play once, on the frame the idle animation is reached.
			if (aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_IDLE)) {	
				
				myState = State.IDLE;				

				SoundManager.PlaySfx(SoundManager.SfxIndex.CHEER, audio);
				SoundManager.PlaySfx(SoundManager.SfxIndex.NOTIFY2, audio);
			}

			break;	


		case State.IDLE:

			if (aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_IDLE)) {



				// Starts the check box only from its invisible state. Once it is idle, the game
				// timer is recorded; in any other check-box state, this case just waits.
				AnimatorStateInfo checkBoxInfo = checkBox.GetCurrentAnimatorStateInfo(0);		
				if (checkBoxInfo.IsTag(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_INVISIBLE)) {
				
					checkBox.SetTrigger(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_APPEAR);
				}
				else if (checkBoxInfo.IsTag(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_IDLE)) {					
					checkBoxTimer = GameManager.GameTimer;
					myState = State.WAIT_CHECKBOX;
				}

			}

			break;
			
		case State.WAIT_CHECKBOX:			
			// Waits 0.75 on GameManager.GameTimer. For example, a check box idle at 10.0 shows the
			// button after 10.75, then the check box is hidden.
			if (GameManager.GameTimer - checkBoxTimer > 0.75f) {
				checkBox.SetTrigger(GameConstants.ANIM_STRING_QUEST_NOTIFICATION_INVISIBLE);	
				buttonNext.SetActive(true);
				myState = State.WAIT_FOR_INPUT;				
			}	
			break;		

		case State.WAIT_FOR_INPUT:
			
			if (buttonNext.GetStatus(true)) {
				Value = Message.CLOSE;
			}
			
			break;			
		
		case State.DISAPPEAR:			
			// Stays here until the window animation reports the invisible tag; the INVISIBLE case
			// then destroys the object on the next frame.
			if (aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_INVISIBLE)) {								
				myState = State.INVISIBLE;										
			}						
			break;	
			
		case State.INVISIBLE:
			Destroy (gameObject);
			break;	
		}	
	}
}
