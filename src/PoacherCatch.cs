/*
 * Hand trigger that records whether the last collider to enter was a player catchable at that
 * moment; Poacher2 reads Status from both hands.
 */
using UnityEngine;

public class PoacherCatch : MonoBehaviour {
	
	private PlayerCharacter player;
	
	public bool Status { get; set; }
	
	void Start () 
	{
		Status = false;
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if(other.gameObject.tag == GameConstants.TAG_PLAYER) 
		{
			player = other.gameObject.GetComponent<PlayerCharacter>();
            if(player.ActivePower == PlayerCharacter.PowerUp.DASH || player.IsInvincible())
			{
				Status = false;
			}
			else
			{
				Status = true;
			}
		}
		else
		{
			// Any non-player collider clears the flag.
			Status = false;
		}
	}
}
