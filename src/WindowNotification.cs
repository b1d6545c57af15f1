/*
 * Shows a notification with at most one active button. Callers run Initialize once, set myState to
 * APPEAR, read SHOW_HINT or NEXT through GetMessage and set DISAPPEAR to dismiss it. Update plays
 * the appear animation and waits for the idle animation. It then maps a button press or a tap to a
 * message, and destroys the object once the invisible animation is reached.
 */
using UnityEngine;

public class WindowNotification : UIInputListener {

	public enum State {
		INVISIBLE,
		APPEAR,
		WAIT_FOR_IDLE,
		IDLE,
		WAIT_FOR_INPUT,
		DISAPPEAR
	}
	public State myState { get; set;}

	public enum Message {
		NONE,
		SHOW_HINT,
		NEXT
	}
	private Message Value;	
	
	private Animator myAnim;

	public TextMesh myText;
	public Button hintButton;
	public Button nextButton;
	
	public enum ButtonActive {
		
		NONE,
		HINT,
		NEXT
	}
			
	public bool GetMessage(Message compare) {		
		if (compare == Value) {		
			Value = Message.NONE;
			return true;
		}		
		else {		
			return false;
		}
	}
		
	private ButtonActive ActiveButton;
	
	public void SetTextMessage (string text) {
		myText.text = text;
	}
	
	/// <summary>
	/// Both buttons are hidden first, so at most one is visible afterwards. ActiveButton also
	/// decides what a plain tap means.
	/// </summary>
	public void SetButtonActive (ButtonActive button) {
		
		ActiveButton = button;
		hintButton.SetActive (false);
		nextButton.SetActive (false);
		
		
		if (button == ButtonActive.NEXT) {
			nextButton.SetActive (true);	
		}
		else if (button == ButtonActive.HINT) {
			hintButton.SetActive (true);
		}
		
		
	}
	
	/// <summary>
	/// Shows the hint button.
	/// </summary>
	public void ShowHintButton () {				
		// Leaves ActiveButton unchanged, so taps still follow the last SetButtonActive choice.
		hintButton.SetActive (true);		
	}
	
	
	// Call this just once
	public void Initialize () {			
		myAnim = gameObject.GetComponent<Animator>();		
	
		Value = Message.NONE;		
		myState = State.INVISIBLE;
		SetButtonActive (ButtonActive.NONE);
		Status = InputStatus.RELEASED;

		
	}
		
	// Update is called once per frame
	void Update () {	
		
		AnimatorStateInfo aInfo = myAnim.GetCurrentAnimatorStateInfo(0);		
		
		switch (myState) {	
			
		case State.APPEAR:			
			if (!aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_APPEAR)) {				
				myAnim.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_APPEAR);				
				myState = State.WAIT_FOR_IDLE;		
				SoundManager.PlaySfx(SoundManager.SfxIndex.NOTIFY1, audio);
			}
			break;	
			
			
		case State.WAIT_FOR_IDLE:			
			if (aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_IDLE)) {				
				myState = State.IDLE;					
				Status = InputStatus.RELEASED;								
			}						
			break;
		
		case State.IDLE:			
			
			ScanInput();		
			
			
			
			// Button presses take priority over taps. A tap is reset to RELEASED and gives
			// SHOW_HINT only when the hint button is the active one; otherwise it gives NEXT, even
			// when no button is shown.
			if (hintButton.GetStatus(true)) {
				Value = Message.SHOW_HINT;						
			}
			else if (nextButton.GetStatus(true)) {						
				Value = Message.NEXT;						
			}
			else if (Status == InputStatus.TAP) {			
				Status = InputStatus.RELEASED;																
				if (ActiveButton == ButtonActive.HINT) {					
					Value = Message.SHOW_HINT;
				}
				else {					
					Value = Message.NEXT;					
				}			
			}
					
			break;	
		
		case State.DISAPPEAR:			
			// Keeps firing the disappear trigger until the animator is disappearing or invisible.
			// The object is destroyed once the invisible tag is reached.
			if (!aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR) && 
			    !aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_INVISIBLE)) {				
				myAnim.SetTrigger(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_DISAPPEAR);				
				
			}
			else if (aInfo.IsTag(GameConstants.ANIM_STRING_WINDOW_NOTIFICATION_INVISIBLE)) {
				Destroy (gameObject);		
				myState = State.INVISIBLE;						
	
				
			}						
			break;	
		}	

	}
	
}
