/*
 * Shows a localized message and reports a close request once the close button is pressed.
 */
using UnityEngine;

public class WindowBetaRewards : MonoBehaviour {
	
	public enum Message {
		NONE,
		CLOSE
	}

	public TextMesh message;
	public StringTable.STRING_ID messageId;
	public Button buttonClose;

	private Message Value;

	// Use this for initialization
	void Start () {
		StringTable.Initialize();
		message.text = StringTable.StringById(messageId, 23);
		Value = Message.NONE;
	}
	
	// Update is called once per frame
	void Update () {
		if (buttonClose.GetStatus()) {
			Value = Message.CLOSE;
		}
	}

	/// <summary>
	/// Returns true only when the pending message matches, and resets it to NONE, so each message
	/// can be read once.
	/// </summary>
	public bool GetMessage(Message compare) {
		if (compare == Value) {
			Value = Message.NONE;
			return true;
		}
		else
			return false;
	}
}
