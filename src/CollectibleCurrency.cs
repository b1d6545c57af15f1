/*
 * Coin pickup that works as a small state machine. A player touching it counts only if the player
 * is not dying or game over, and only while the coin is IDLE. A pickup adds one coin, plays a
 * sound, resets the player's no-collectible counter, raises the quest count and starts DISSIPATE.
 * FixedUpdate then turns the collider off and waits for the invisible-tagged animation before
 * settling in INVISIBLE. OnEnable turns the collider back on and resets the coin to IDLE, so a
 * pooled coin can be used again.
 */
using UnityEngine;

public class CollectibleCurrency : MonoBehaviour {
	
	public enum CoinState
	{
		IDLE,
		DISSIPATE,
		INVISIBLE
	}

	public CoinState myState { get; set;}

	private Animator myAnim;
	private AnimatorStateInfo myAnimState;

	void Start () {
		myState = CoinState.IDLE;
		myAnim = this.gameObject.GetComponent<Animator>();
	}

	void Update () {
				
	}

	/// <summary>
	/// Pooled coins are reactivated rather than recreated, so this is where a collected coin
	/// becomes collectable again.
	/// </summary>
	void OnEnable(){

		this.gameObject.collider2D.enabled = true;
		this.myState = CoinState.IDLE;
	}

	void FixedUpdate()
	{

		myAnimState = myAnim.GetCurrentAnimatorStateInfo (0);

		switch(myState)
		{
			case CoinState.IDLE:
				this.gameObject.collider2D.enabled = true;
				if(!myAnimState.IsTag(GameConstants.ANIM_STRING_COLLECTIBLE_IDLE))
					myAnim.SetTrigger(GameConstants.ANIM_STRING_COLLECTIBLE_IDLE);
				break;
			
			case CoinState.DISSIPATE:
				this.gameObject.collider2D.enabled = false;
				if(myAnimState.IsTag(GameConstants.ANIM_STRING_COLLECTIBLE_INVISIBLE))
				{
					myState = CoinState.INVISIBLE;
				}
				else if(!myAnimState.IsTag(GameConstants.ANIM_STRING_COLLECTIBLE_DISSIPATE))
					myAnim.SetTrigger(GameConstants.ANIM_STRING_COLLECTIBLE_DISSIPATE);
				break;
			
			case CoinState.INVISIBLE:
				this.gameObject.collider2D.enabled = false;
				break;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == GameConstants.TAG_PLAYER
		   && (other.GetComponent<PlayerCharacter>().myState != PlayerCharacter.State.DIE
			&& other.GetComponent<PlayerCharacter>().myState != PlayerCharacter.State.GAMEOVER))
		{
			// The collider stays on until the next FixedUpdate, so this state check keeps a second
			// contact in the same step from counting the coin twice.
			if(this.myState == CoinState.IDLE)
			{
				this.myState = CollectibleCurrency.CoinState.DISSIPATE;
				SoundManager.PlaySfx(SoundManager.SfxIndex.COLLECTIBLE1);
				GameManager.AddCoinPurse(1, false);	
				
				PlayerCharacter.ReachTreeCountNoCollectible = 0;

				GameManager.questGoldenBugsCount++;
			}
		}
	}
}
