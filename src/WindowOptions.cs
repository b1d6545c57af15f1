/*
 * Options panel with sound and graphics-detail toggles. Start applies the current OptionsManager
 * values to the toggle visuals. While myState is ACTIVE, each toggle press flips its setting at
 * once, and close presses stay in Value for GetMessage.
 */
using UnityEngine;


public class WindowOptions : MonoBehaviour {
	
	public enum Message {
		NONE,
		CLOSE,
		AUDIO,
		VISUAL
	}
	public Message Value {get; set;}
	
	public Button exitButton;
	public ButtonToggle audioButton;
	public ButtonToggle visualButton;
	
	
	public enum State {		
		ACTIVE,
		INACTIVE
	}
	public State myState;
	
	private bool hasCloseButton;
	
	
	public bool GetMessage(Message compare) {	
		if (compare == Value) {		
			Value = Message.NONE;
			return true;
		}		
		else {		
			return false;
		}
	}
	
	
	/// <summary>
	/// Disables and then destroys the object, so the panel cannot be shown again after this.
	/// </summary>
	public void Deactivate () {
		myState = State.INACTIVE;		
		transform.localScale = new Vector3 (0f, 0f, 0f);		
		gameObject.SetActive (false);		
		Destroy (gameObject);
	}
	
	public void SetCloseButtonVisible (bool val) {
		if (val) {
			exitButton.SetActive(true);	
		}
		else {
			exitButton.SetActive(false);
		}
	}
	
	public void Initialize () {
		Value = Message.NONE;			
		myState = State.INACTIVE;		
	}
	
	// Use this for initialization
	void Start () {
		ToggleAudio(OptionsManager.isSoundEnabled);
		ToggleVisual(OptionsManager.isGraphicsDetailEnabled);
	}
	
	/// <summary>
	/// Updates both the toggle image and OptionsManager, so passing the current value re-applies it
	/// without changing it.
	/// </summary>
	public void ToggleAudio(bool isEnabled) {
		if(isEnabled) {
			audioButton.ShowToggleOn();
			OptionsManager.SoundOn();
		}
		else {
			audioButton.ShowToggleOff();
			OptionsManager.SoundOff();
		}
	}

	public void ToggleVisual(bool isEnabled) {
		if(isEnabled) {
			visualButton.ShowToggleOn();
			OptionsManager.GraphicsDetailOn();
		}
		else {
			visualButton.ShowToggleOff();
			OptionsManager.GraphicsDetailOff();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (myState == State.ACTIVE) {
			// AUDIO and VISUAL are reset to NONE within the same frame, so only CLOSE stays
			// pending for GetMessage. Initialize leaves myState INACTIVE, so no button responds
			// until ACTIVE is set.
			if(audioButton.GetStatus(true)) {
				Value = Message.AUDIO;
				ToggleAudio(!OptionsManager.isSoundEnabled);
                Value = Message.NONE;
			}
			else if (visualButton.GetStatus(true)) {
				Value = Message.VISUAL;
				ToggleVisual(!OptionsManager.isGraphicsDetailEnabled);
                Value = Message.NONE;
			} 
			else if (exitButton.GetStatus(true)) {
				Value = Message.CLOSE;
			}
		}
	}

}
