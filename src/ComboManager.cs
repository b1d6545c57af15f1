/*
 * Groups calls to NotifyCombo that come close together into a combo and shows it. Each call raises
 * comboCount and restarts comboTimer, and from the second call on it sends the display to APPEAR
 * or INCREMENT. Those states fire their trigger, write the count and fall straight to IDLE. In
 * IDLE, once countTimeout passes without a new call, the count is added to the score, a grade
 * sprite is chosen and the count is reset. The display then stays for uiTimeout before DISAPPEAR.
 * A single call never shows anything; INVISIBLE drops it after countTimeout without scoring.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour {

	public enum State
	{
		INVISIBLE,
		APPEAR,
		IDLE,
		INCREMENT,
		DISAPPEAR
	}
	
	private const string ANIM_STRING_INCREMENT = "INCREMENT";
	private const string ANIM_STRING_INVISIBLE = "INVISIBLE";
	private const string ANIM_STRING_IDLE = "IDLE";
	private const string ANIM_STRING_APPEAR = "APPEAR";
	private const string ANIM_STRING_DISAPPEAR = "DISAPPEAR";
	
	public TextMesh comboCountUI;
	public SpriteRenderer comboGrade;
	public Sprite good;
	public Sprite cool;
	public Sprite great;
	public Sprite super;
	public Sprite awesome;
	public Sprite marvelous;
	
	private Animator myAnim;
	
	public int comboCount;
	private float comboTimer;
	/// <summary>
	/// Both timeouts are measured in GameManager.GameTimer units.
	/// </summary>
	private float countTimeout = 0.75f;
	private float uiTimeout = 2;
	private bool waitUITimeout;
	
	private State myState;
	private AudioSource myAudio;
	
	public void NotifyCombo()
	{
		// A new hit during the lingering display cancels the wait, so IDLE goes back to counting
		// instead of hiding.
		waitUITimeout = false;
		comboCount++;
		
		if(comboCount >= 2)
		{
			SoundManager.PlaySfx(SoundManager.SfxIndex.STAR2, myAudio);
			if(this.myState == ComboManager.State.INVISIBLE)
				this.myState = ComboManager.State.APPEAR;
			else
				this.myState = ComboManager.State.INCREMENT;
		}
		
		comboTimer = GameManager.GameTimer;
	}
	
	// Use this for initialization
	void Start ()
	{
		myAnim = this.GetComponent<Animator>();
		myAudio = this.GetComponent<AudioSource>();
		myState = ComboManager.State.INVISIBLE;
	}
	
	// Update is called once per frame
	void Update ()
	{
		AnimatorStateInfo animState = myAnim.GetCurrentAnimatorStateInfo(0);
		switch(myState)
		{
		    case ComboManager.State.INVISIBLE:
                if(comboCount > 0)
                {
                    // A lone hit that gets no follow-up within countTimeout is dropped without
                    // adding to the score.
                    if(GameManager.GameTimer - this.comboTimer > this.countTimeout)
                        this.comboCount = 0;
                }
			    break;
			
		    case ComboManager.State.APPEAR:
                // The trigger fires only if the animator is not already in the tagged state; the
                // count text is updated either way.
                if(!animState.IsTag(ComboManager.ANIM_STRING_APPEAR))
				    myAnim.SetTrigger(ComboManager.ANIM_STRING_APPEAR);
				this.comboCountUI.text = comboCount.ToString();

				this.myState = ComboManager.State.IDLE;
			    break;
			
		    case ComboManager.State.IDLE:
			    if(this.waitUITimeout)
			    {
				    if(GameManager.GameTimer - this.comboTimer > this.uiTimeout)
					    this.myState = ComboManager.State.DISAPPEAR;
			    }
			    else
			    {
				    if(GameManager.GameTimer - this.comboTimer > this.countTimeout)
				    {
					    // The score gains the whole count: a 7-hit combo adds 7 and shows the cool
					    // sprite.
					    GameManager.IncrementScore(this.comboCount);
					
					    // Grades by count: 5 or less good, 6 to 8 cool, 9 to 10 great, 11 to 13
					    // super, 14 to 15 marvelous, and above 15 awesome.
					    if(this.comboCount <= 5)
						    this.comboGrade.sprite = good;
					    else if(this.comboCount <= 8)
						    this.comboGrade.sprite = cool;
					    else if(this.comboCount <= 10)
						    this.comboGrade.sprite = great;
					    else if(this.comboCount <= 13)
						    this.comboGrade.sprite = super;
					    else if(this.comboCount <= 15)
						    this.comboGrade.sprite = marvelous;
					    else
						    this.comboGrade.sprite = awesome;
					
					    this.comboCount = 0;
					    SoundManager.PlaySfx(SoundManager.SfxIndex.NOTIFY2, myAudio);
					
					    comboTimer = GameManager.GameTimer;
					    this.waitUITimeout = true;
				    }
			    }
			    break;
			
         case ComboManager.State.INCREMENT:
            // Same pattern as APPEAR: one trigger, the new count written, then back to IDLE so the
            // timeout check runs again.
            if (!animState.IsTag(ComboManager.ANIM_STRING_INCREMENT))
                myAnim.SetTrigger(ComboManager.ANIM_STRING_INCREMENT);
				
				this.comboCountUI.text = comboCount.ToString();
				this.myState = ComboManager.State.IDLE;
                break;
			
		    case ComboManager.State.DISAPPEAR:
			    if(!animState.IsTag(ComboManager.ANIM_STRING_DISAPPEAR))
				    myAnim.SetTrigger(ComboManager.ANIM_STRING_DISAPPEAR);

			    // The state becomes INVISIBLE in the same frame the trigger fires, and the grade
			    // sprite is cleared; comboCount is already 0 by this point.
			    this.myState = ComboManager.State.INVISIBLE;
			    this.comboGrade.sprite = null;
			    break;
		}
	}
}
