using UnityEngine;

public class WindowComingSoon : MonoBehaviour {

	public enum Message {
		NONE,
		CLOSE
	}

	public Button continueButton;

	public Message Value { get; set; }

	// Use this for initialization
	void Start () {
		Value = Message.NONE;
	}
	
	// Update is called once per frame
	void Update () {
		// Value stays CLOSE until a caller resets it, since no getter consumes it.
		if (continueButton.GetStatus()) {
			Value = Message.CLOSE;
		}
	}
}
