/*
 * Net trigger whose Status is set on player entry: true unless the player is dashing or
 * invincible. Other colliders leave it as is, and Poacher clears and reads it.
 */
using UnityEngine;

public class PoacherNet : MonoBehaviour
{
	PlayerCharacter player;

	public bool Status { get; set; }

	void Start ()
	{
		Status = false;
	}

	void Update ()
	{

	}

	void OnTriggerEnter2D( Collider2D other )
	{
		if( other.gameObject.tag == GameConstants.TAG_PLAYER )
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
	}
}
