/*
 * Flies toward the player at 5 units per second, replays its sound every 1.7 seconds, and sets a
 * flag once within 0.1 units of the player.
 */
using UnityEngine;

public class Butterfly : MonoBehaviour {
	
	private bool status = false;
	public PlayerCharacter player;
	
	private AudioSource myAudio;
	
	private float audioTimer;

	/// <summary>
	/// Reading clears the flag, but Update sets it again on every frame the butterfly remains
	/// close.
	/// </summary>
	public bool GetStatus () {

		bool stat = status;
		status = false;

		return stat;
	}

	// Use this for initialization
	void Start () {
		myAudio = gameObject.audio;
		SoundManager.PlaySfx(SoundManager.SfxIndex.BUTTERFLY, myAudio);
		audioTimer = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.position = Vector3.MoveTowards(transform.position, player.transform.position, Time.deltaTime * 5f);

		if(Time.time - audioTimer > 1.7f) {
			SoundManager.PlaySfx(SoundManager.SfxIndex.BUTTERFLY, myAudio);
			audioTimer = Time.time;
		}

		if(Vector3.Distance(transform.position, player.transform.position) <= 0.1f) {
		
			status = true;
			
		}
		
	}
}
