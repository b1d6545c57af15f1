/*
 * Shows a locked-map message with the required level spliced in. It locks the unlock button for
 * maps more than one step ahead and reports close or unlock once through GetMessage.
 */
using UnityEngine;

public class WindowMapLocked : MonoBehaviour {
	
	public enum Message {
		NONE,
		CLOSE,
		UNLOCK
	}
	private Message Value;	
	
	
	public TextMesh message;
	public StringTable.STRING_ID messageId;
	public int reqLevel;
	
	
	public Button buttonClose;
	public Button buttonUnlock;

	public int mapIndex;

	// Use this for initialization
	void Start () {
		
		StringTable.Initialize();
		
		char[] delimiterChars = { '~' };
		
		// The text needs at least one '~'. Parts 0 and 1 surround reqLevel, so "Reach level ~
		// first" with reqLevel 5 reads "Reach level 5 first".
		string[] messageParts = StringTable.StringById(messageId).Split (delimiterChars);
		
		message.text = StringTable.Wrap (messageParts[0] + reqLevel + messageParts[1], 23);
		
		Value = Message.NONE;


		if (mapIndex - 1 > GameManager.mapIndex) {	
			buttonUnlock.Lock (true, false);
		}

		SoundManager.PlaySfx(SoundManager.SfxIndex.HIT);
	}
	
	// Update is called once per frame
	void Update () {
	

		if (buttonClose.GetStatus(true)) {
			Value = Message.CLOSE;	
		}
		else if (buttonUnlock.GetStatus(true)) {
			Value = Message.UNLOCK;	
		}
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
	
	
}
