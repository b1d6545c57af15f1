/*
 * Drives a poacher enemy through a per-frame state machine. Appear arms it, it runs to
 * targetMarker, waits, throws its net, then reacts to whether myNet caught the player, and
 * Disappear sends it back left to spawnMarker. Each Update reads the animator's current state
 * first and moves on only once the tagged animation is playing, so triggers are re-sent until the
 * animator catches up. IsAvailable gates Appear and comes back only after five seconds hidden
 * while the game scrolls. The static quest flags are shared by all poachers and cleared in each
 * Start.
 */
using UnityEngine;

public class Poacher : MonoBehaviour {
    public enum State
    {
        INVISIBLE,
        APPEAR,
        IDLE,
        READY_CATCH,
        CATCH,
        CATCH_FAIL,
        CATCH_SUCCESS,
        MAD,
        DISAPPEAR
    };

    /// <summary>
    /// Clamp range in degrees for the eye's aim, where 0 points along +x.
    /// </summary>
    private static float MAX_EYE_ANGLE_UP = 13.17f;
    private static float MAX_EYE_ANGLE_DOWN = -40.0f;

    public GameObject targetMarker;
    public GameObject spawnMarker;
    public PoacherNet myNet;
    public Transform eye;

    public State myState { get; set; }
    public bool IsVisible { get; set; }
    public bool IsAvailable { get; set; }

    /// <summary>
    /// Has effect only when hidden and available; the APPEAR branch of Update then does the work.
    /// </summary>
    public void Appear()
    {
        if (!IsVisible && IsAvailable)
        {
            myState = State.APPEAR;
            SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER1_APPEAR);
        }
    }

    public void Disappear()
    {
        if (IsVisible)
        {
            myState = State.DISAPPEAR;
        }
    }

    PlayerCharacter player;
    Transform eyeTarget;

    /// <summary>
    /// Static, so any poacher can set these, and any poacher's Start clears them for all.
    /// </summary>
    public static bool QuestCatchFail { get; set; }
    public static bool QuestOutrun { get; set; }
    public static bool QuestPowDashAvoid { get; set; }

	Transform myTransform;
	Animator myAnim;
	AnimatorStateInfo myAInfo;
    /// <summary>
    /// GameTimer value at the last catch failure or return to hiding; both five-second waits are
    /// measured from it.
    /// </summary>
    float timerStart;

	public void PlaySoundEffectLaugh() 
	{
		SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER1_LAUGH, gameObject.audio);
	}
	
	public void PlaySoundEffectMad() 
	{
		SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER1_MAD, gameObject.audio);
	}

    public void PlaySoundEffectCatch()
    {
        SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER1_CATCH, gameObject.audio);
    }
	
    void Start()
    {
        myState = State.INVISIBLE;

		myAnim = (Animator) GetComponent(typeof(Animator));
		
        IsVisible = false;
        IsAvailable = true;

        timerStart = 0f;

        // GameObject.Find matches by name, so an object named TAG_PLAYER with a PlayerCharacter
        // must exist or Start throws.
        player = GameObject.Find(GameConstants.TAG_PLAYER).GetComponent<PlayerCharacter>();
        eyeTarget = player.transform;

        QuestCatchFail = false;
        QuestOutrun = false;
        QuestPowDashAvoid = false;

        myTransform = transform;
    }

    void Update()
    {
		// Read every frame, even when paused; pausing disables the animator so its state stops
		// advancing.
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

        float speed;

        // World position of the camera's bottom-left corner; once the poacher's x passes this left
        // edge it counts as visible, and only the end of DISAPPEAR clears that.
        var vp = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, Camera.main.nearClipPlane));

        if (myTransform.position.x > vp.x)
        {
            IsVisible = true;
        }

        if (IsVisible)
        {
            Vector3 direction = eyeTarget.position - eye.position;
            // Aim angle from the eye to its target, e.g. a target straight below gives -90,
            // clamped to -40, and one straight ahead gives 0, left as is.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

            if (angle > MAX_EYE_ANGLE_UP)
            {
                angle = MAX_EYE_ANGLE_UP;
            }
            else if (angle < MAX_EYE_ANGLE_DOWN)
            {
                angle = MAX_EYE_ANGLE_DOWN;
            }
            
            eye.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }

        switch (myState)
        {
            case State.APPEAR:
				// Keeps firing the run trigger until the run-tagged state is current; only then
				// does movement start and Appear become blocked.
				if(!myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER_RUN ) == true)
	            {
		            myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_RUN );
	            }
	            else if(myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER_RUN ) == true)
				{
                    IsAvailable = false;

                    if ( GameManager.ScrollSpeed == 0 )
                    {
                        speed = 0.005f;
                    }
                    else
                    {
                        speed = GameManager.ScrollSpeed / 1000f;
                    }
                    speed = 1f;

                    // MoveTowards steps at most speed * deltaTime units toward targetMarker per
                    // frame, so it never overshoots.
                    myTransform.position = Vector3.MoveTowards(myTransform.position, this.targetMarker.transform.position, speed * Time.deltaTime);

                    // Level 1 stops farther out (visible at 2 units, idle at 1.8); other levels go
                    // to 1 and 0.1.
                    if (GameManager.Level == 1)
                    {
                        if (Vector3.Distance(myTransform.position, this.targetMarker.transform.position) <= 2f)
                        {
                            IsVisible = true;
                        }

                        if (Vector3.Distance(myTransform.position, this.targetMarker.transform.position) <= 1.8f)
                        {
                            myState = State.IDLE;
                        }
                    }
                    else
                    {
                        if (Vector3.Distance(myTransform.position, this.targetMarker.transform.position) <= 1f)
                        {
                            IsVisible = true;
                        }

                        if (Vector3.Distance(myTransform.position, this.targetMarker.transform.position) <= 0.1f)
                        {
                            myState = State.IDLE;
                        }
                    }
				}
                break;

            case State.IDLE:
		    	// Integer Random.Range excludes the max, giving 1 to 9; 6 to 9 pass, so each idle
		    	// frame has a 4 in 9 chance to start a catch.
		    	if(Random.Range(1,10) > 5)
                {
                
	                myState = State.CATCH;
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_READY_CATCH );
                    // Clears the net result so only a hit during this throw counts.
                    myNet.Status = false;
                }
                break;

            case State.CATCH:
                if (PlayerCharacter.PowDashActive)
                {
                    QuestPowDashAvoid = true;
                }

				// The net result is judged once, when the catch-end animation is reached, whatever
				// the net touched before.
				if (myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER_CATCH_END ))
                {
                    if (myNet.Status)
                    {
                        myState = State.CATCH_SUCCESS;
						myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_SUCCESS );
                        // The eye now follows the net holding the player.
                        eyeTarget = myNet.transform;
                    }
                    else
                    {
                        myState = State.CATCH_FAIL;
						myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_FAIL );
						SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER1_APPEAR);
                        timerStart = GameManager.GameTimer;

                        QuestCatchFail = true;
                    }
                }
                break;

            case State.CATCH_SUCCESS:
				// If the player turns invincible while held, the catch becomes a failure as in the
				// CATCH branch and the eye goes back to the player.
				if(player.IsInvincible())
				{
					myState = State.CATCH_FAIL;
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_FAIL );
					SoundManager.PlaySfx(SoundManager.SfxIndex.POACHER1_APPEAR);
					timerStart = GameManager.GameTimer;
					
					QuestCatchFail = true;
					eyeTarget = player.transform;
					
                }
                break;

            case State.CATCH_FAIL:
				// After the mad animation is playing, waits five GameTimer seconds from the
				// failure, then runs again and re-enters IDLE, so it can throw again.
				if(myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER_MAD ) != true)
                {
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_MAD );
                }
                else if (GameManager.GameTimer - timerStart > 5f)
                {
                    myState = State.IDLE;
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_RUN );
					SoundManager.PlaySfx( SoundManager.SfxIndex.POACHER1_APPEAR, gameObject.audio );
				}
                break;

            case State.DISAPPEAR:
				if(myAInfo.IsTag( GameConstants.ANIM_STRING_POACHER_MAD ) != true)
				{
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_MAD );
				}
                else if (myTransform.position.x > this.spawnMarker.transform.position.x)
                {
                    myTransform.Translate(Vector3.left * Time.deltaTime * GameManager.ScrollSpeed);
                }
                else
                {
                    myState = State.INVISIBLE;
                    IsVisible = false;
                    timerStart = GameManager.GameTimer;
					myAnim.SetTrigger( GameConstants.ANIM_STRING_POACHER_RUN );
                }

                // Set on every DISAPPEAR frame, including the first, before the mad animation has
                // started.
                QuestOutrun = true;
                break;

            case State.INVISIBLE:
                // Both conditions are needed: the timer does not restore availability while
                // scrolling is stopped.
                if ((GameManager.GameTimer - timerStart > 5f) && (GameManager.ScrollSpeed > 0))
                {
                    IsAvailable = true;
                }
                break;
        }
    }
}
