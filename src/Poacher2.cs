/*
 * Runs a second poacher type that waits hidden, pops up when the player is within 12 units if its
 * roll allows, and grabs when the player touches its trigger. Update advances states only once the
 * matching animation tag is current. OnTriggerEnter2D starts the capture, and the two PoacherCatch
 * hands decide success or failure at the capture's end.
 */
using UnityEngine;

public class Poacher2 : MonoBehaviour {

	private enum State
	{
		INVISIBLE,
		APPEAR,
		IDLE,
		CAPTURE,
		FAIL,
		SUCCESS
	};

	protected Animator myAnim;
	protected AnimatorStateInfo myAInfo;
	private State myState;
   
    int chance;
    PlayerCharacter player;

    public static bool QuestCatchFail { get; set; }
    public static bool QuestPowDashAvoid { get; set; }

    AudioSource myAudio;

    public PoacherCatch LeftHand;
    public PoacherCatch RightHand;

	/// <summary>
	/// Returns to hiding and rolls chance from 1 to 99; only 1 to 30 allow appearing, so one roll
	/// per reset decides whether this poacher shows up at all.
	/// </summary>
	public void Reset()
	{
		myState = State.INVISIBLE;
		chance = Random.Range(1, 100);
        QuestCatchFail = false;
	}
	
	void Start(){
		Reset();

		myAnim = (Animator) GetComponent(typeof(Animator));
		player = GameObject.Find(GameConstants.TAG_PLAYER).GetComponent<PlayerCharacter>();
        // Cached so loop can be set on the same source the sound manager is given.
        myAudio = gameObject.audio;
	}
	
	void Update () {
		myAInfo = myAnim.GetCurrentAnimatorStateInfo(0);

		if (GameManager.Paused == true)
		{
			myAnim.enabled = false;
			return;
		}
		else
		{
			myAnim.enabled = true;
		}

		switch(myState)
		{
			case State.APPEAR:
				if(myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER2_IDLE ) == true)
				{
					myState = State.IDLE;
				}
				break;
			case State.IDLE:
				if(!myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER2_IDLE ) == true)
				{
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER2_IDLE );
				}
				break;
			case State.CAPTURE:
                if(PlayerCharacter.PowDashActive)
                {
                    QuestPowDashAvoid = true;
                }
                
				if(myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER2_CAPTURE_END ) == true)
				{
					// Either hand holding the player counts; Status is read once, when the
					// capture-end animation is reached.
					if(LeftHand.Status == true || RightHand.Status == true)
					{
						myState = State.SUCCESS;
						myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER2_SUCCESS );
                        // Looping is switched on before this source is handed to the laugh effect.
                        myAudio.loop = true;
                        SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER2_LAUGH, myAudio);

					}
					else
					{
						myState = State.FAIL;
						myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER2_FAIL );
                        SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER2_FAIL, myAudio);
                        QuestCatchFail = true;
					}
				}
				break;
			case State.FAIL:
				if(myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER2_IDLE ) == true)
				{
					myState = State.IDLE;
				}
				break;
			case State.INVISIBLE:
				if(myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER2_INVISIBLE ) != true)
				{
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER2_INVISIBLE );
				}
				else if(Vector3.Distance( transform.position, player.transform.position ) <= 12f && chance <= 30)
				{
					myState = State.APPEAR;
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER2_APPEAR );
                    SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER2_DOWN, myAudio);
				}
				break;
			case State.SUCCESS:
				// SUCCESS has no exit here; only Reset leaves it.
				break;	
		}
	}

    void OnTriggerEnter2D(Collider2D other)
	{
        if (other.tag == GameConstants.TAG_PLAYER)
        {
            // Player contact starts a capture only from IDLE or APPEAR, so touching it while
            // hidden, capturing or failed does nothing.
            if (myState == State.IDLE || myState == State.APPEAR)
            {
                bool EscapeSequenceInitiated = false;

                // A missing or destroyed player reads as false here, leaving the escape flag false
                // so the capture still starts.
                if (player)
                {
                    EscapeSequenceInitiated = player.EscapeSequenceInitiated;
                }

                if (EscapeSequenceInitiated == false)
                {
                    myState = State.CAPTURE;
                    myAnim.SetTrigger(GameConstants.ANIM_STRING_POACHER2_CAPTURE);
                    SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER2_UP, myAudio);
                }
            }
        }
	}
}
