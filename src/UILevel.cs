using UnityEngine;

/// <summary>
/// Level badge with a star sprite, level text and an experience frame that is shown or hidden as a
/// whole.
/// </summary>
public class UILevel : MonoBehaviour {

	public GameObject starObject;

	public GameObject expFrame;

	public TextMesh levelText;

	// exp bar
	public Transform expBar;

	public TextMesh expText;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetSprite(Sprite sp) {
		starObject.GetComponent<SpriteRenderer>().sprite = sp;
	}

	public void HideExp() {
		expFrame.SetActive(false);
	}

	public void ShowExp() {
		expFrame.SetActive(true);
	}
}
