/*
 * Turns a touch on the first finger into a button tap and animates the button's state. Update
 * scans input while Listen is set, moving myState to PRESSED when a touch begins on this collider
 * and back to the default or locked state when it ends. A tap counts only if the touch both begins
 * and ends on this collider; it sets Status, which callers poll and clear through GetStatus. Lock
 * and Unlock move between the locked states and defaultState, and can turn the collider off so
 * touches stop hitting it. Each frame Update fires the Animator trigger that matches the current
 * state.
 */
using UnityEngine;

public class Button : MonoBehaviour 
{

	public Button.State defaultState;
	public Button.State myState;
	
	public bool Status { get; set; }
	public bool Listen { get; set; }
	public bool Locked { get; set; }

	private BoxCollider2D myCollider;
	protected Animator myAnimator;
	
	private bool released;
	private Vector2 newTouchPos;
	private Vector2 oldTouchPos;
	private bool marked;
	private Touch touch;

	//There is no possible way to modify the current state of a button other than by
	//setting its state directly. Locked and unlocked asre used to represent possible values
	//of the buttons when it is released or pressed.
	public void Lock(bool shaded, bool listen)
	{
		// Lock does nothing while the button is cooling down, disabled or already locked, so a
		// second Lock call cannot change the shading or Listen value set by the first.
		if(myState != Button.State.COOLDOWN && myState != Button.State.DISABLED 
		   && myState != Button.State.LOCKED_SHADED && myState != Button.State.LOCKED_UNSHADED)
		{
			Locked = true;
			Listen = listen;

			// With the collider off, OverlapPoint in ScanInput can no longer return this button,
			// so taps are ignored even if Listen were turned back on.
			if(!listen)
				collider2D.enabled = false;

			if(shaded)
				myState = Button.State.LOCKED_SHADED;
			else
				myState = Button.State.LOCKED_UNSHADED;
		}
	}

	public void Unlock()
	{
		Locked = false;
		Listen = true;
		collider2D.enabled = true;
		
		// Only the two locked states fall back to defaultState; any other state set while locked
		// is kept.
		if(myState == Button.State.LOCKED_SHADED || myState == Button.State.LOCKED_UNSHADED)
			myState = defaultState;
	}
	
	public void SetActive(bool active) 
	{
		this.gameObject.SetActive(active);
	}
	
	/// <summary>
	/// By default a tap is reported once, because reading it clears Status; passing false lets a
	/// caller check without using it up.
	/// </summary>
	public bool GetStatus(bool reset=true)
	{
		bool status = Status;
		if (reset)
			Status = false;
		return status;
	}
	
	protected void Start()
	{
		myAnimator = this.gameObject.GetComponent<Animator> ();
		// A button locked before Start runs keeps its locked state and its Listen value instead of
		// being reset to defaultState.
		if(myState != Button.State.LOCKED_UNSHADED && myState != Button.State.LOCKED_SHADED)
		{
			myState = defaultState;
			Listen = true;
		}
	}

	protected void Update()
	{

		if(Listen)
			ScanInput();

		AnimatorStateInfo animState = myAnimator.GetCurrentAnimatorStateInfo(0);
		switch(myState)
		{
			case Button.State.IDLE:
				// Idle fires its trigger until the animator reaches an idle-tagged state, then
				// switches the animator off; PRESSED and BOUNCE switch it back on before firing
				// their triggers.
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_IDLE))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_IDLE);
				else
					myAnimator.enabled = false;
				break; //Button.State.IDLE
			
			case Button.State.PRESSED:
				myAnimator.enabled = true;
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_PRESSED))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_PRESSED);
				break; //Button.State.PRESSED

			case Button.State.BOUNCE:
				myAnimator.enabled = true;
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_BOUNCE))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_BOUNCE);
				break; //Button.State.BOUNCE

			case Button.State.LOCKED_SHADED:
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_LOCKED))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_LOCKED);
				break;

			case Button.State.LOCKED_UNSHADED:
				if(!animState.IsTag(GameConstants.ANIM_STRING_BUTTON_IDLE))
					myAnimator.SetTrigger(GameConstants.ANIM_STRING_BUTTON_IDLE);
				else
					myAnimator.enabled = false;
				break;
		}
	}
	
	/// <summary>
	/// A locked button always returns to LOCKED_SHADED here, even if it was locked unshaded.
	/// </summary>
	private void BackToDefaultState()
	{
		if(Locked)
			myState = Button.State.LOCKED_SHADED;
		else
			this.myState = defaultState;
	}

	private void Press()
	{
		// Status stays true until GetStatus clears it, so extra taps before the next poll neither
		// add anything nor play the sound again.
		if (!Status)
		{
			Status = true;
			SoundManager.PlaySfx(SoundManager.SfxIndex.CURSOR);
		}
	}
	
	protected void ScanInput()
	{
		if(Input.touchCount > 0)
		{
			touch = Input.touches[0];
				
			//on touch down
			if(touch.phase == TouchPhase.Began)
			{
				Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
				newTouchPos = new Vector2(touchPos.x, touchPos.y);

				//if it is in the button's area
				if(this.collider2D == Physics2D.OverlapPoint(newTouchPos, 1<<this.gameObject.layer))
				{
					oldTouchPos = newTouchPos;
					marked = true;
					this.myState = Button.State.PRESSED;
				}
				else
				{
					BackToDefaultState();
					marked = false;
				}
			}

			if(touch.phase == TouchPhase.Ended)
			{
				Vector3 touchPos = Camera.main.ScreenToWorldPoint(touch.position);
				newTouchPos = new Vector2(touchPos.x, touchPos.y);

				// Release outside the button, or of a touch begun elsewhere, cancels the press but
				// still restores the default look.
				if(marked && this.collider2D == Physics2D.OverlapPoint(newTouchPos, 1<<this.gameObject.layer))
				{
					Press();
				}
				BackToDefaultState();
				marked = false;   
			}
		}
	}
	
	/// <summary>
	/// Subclasses share these values; the base Update animates only IDLE, PRESSED, BOUNCE and the
	/// two locked states and leaves the animator alone in the others.
	/// </summary>
	public enum State
	{
		IDLE,
		PRESSED,
		BOUNCE,
		COOLDOWN,		// for the power up buttons and others that have a duration
		DISABLED,
		GLOW,
		GLOW_WAIT,
		PRESSED_GLOW,

		LOCKED_SHADED,
		LOCKED_UNSHADED
	}
	
}
