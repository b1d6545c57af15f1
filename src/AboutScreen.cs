using UnityEngine;

/// <summary>
/// About screen window; its close button gives the CLOSE message, read once through GetMessage.
/// </summary>
public class AboutScreen : MonoBehaviour {

	public enum Message {
		NONE,
		CLOSE
	}

	public Button closeButton;

	public Message Value { get; set; }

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
		Value = Message.NONE;
	}

	// Update is called once per frame
	void Update () {
		if (closeButton.GetStatus()) {
			Value = Message.CLOSE;
		}
	}
}
