/*
 * Steps through a comic's animated pages one at a time. The next and previous buttons appear only
 * once the current page's animator reaches a state tagged IDLE. Pressing next on the last page
 * posts CLOSE in Value instead of turning the page, and a caller polls GetMessage to pick up that
 * message.
 */
using UnityEngine;

public class ComicsManager : MonoBehaviour {

	public enum Message {
		NONE,
		CLOSE
	};

	#region Animator Strings

	private const string ANIM_STRING_IDLE = "IDLE";
	
	#endregion

	public Button buttonNext;
	public Button buttonPrevious;
	public Animator[] pages;

	private int currentPage;

	public Message Value {
		get;
		set;
	}

	/// <summary>
	/// A match resets Value to NONE, so each posted message is reported only once; a second call
	/// returns false until next is pressed again on the last page.
	/// </summary>
	public bool GetMessage(Message compare) {
		if(compare == Value) {
			Value = Message.NONE;
			return true;
		}

		return false;
	}

	private void Start() {
		buttonNext.SetActive(false);
		buttonPrevious.SetActive(false);
		// currentPage defaults to 0, so only the first page is switched on here.
		pages[0].gameObject.SetActive(true);
		Value = Message.NONE;
	}

	private void Update() {
		if(pages[currentPage].GetCurrentAnimatorStateInfo(0).IsTag(ANIM_STRING_IDLE)) {
			if(currentPage > 0) buttonPrevious.SetActive(true);
			if(currentPage < pages.Length) buttonNext.SetActive(true);

			if(buttonNext.GetStatus(true)) {
				SoundManager.PlaySfx(SoundManager.SfxIndex.PAGE);
				if(currentPage < (pages.Length-1)) {
					pages[currentPage].gameObject.SetActive(false);
					currentPage++;
					pages[currentPage].gameObject.SetActive(true);
					// Both buttons hide after a turn and come back once the new page's animator
					// reaches its IDLE-tagged state.
					buttonNext.SetActive(false);
					buttonPrevious.SetActive(false);
				} else {
					Value = Message.CLOSE;
				}
			}

			if(buttonPrevious.GetStatus(true)) {
				SoundManager.PlaySfx(SoundManager.SfxIndex.PAGE);
				if(currentPage > 0) {
					pages[currentPage].gameObject.SetActive(false);
					currentPage--;
					pages[currentPage].gameObject.SetActive(true);
					buttonNext.SetActive(false);
					buttonPrevious.SetActive(false);
				}
			}
		}
	}
}
