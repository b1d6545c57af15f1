using UnityEngine;
using UnityEngine.UI;
using System;

public class Boss : MonoBehaviour {

	public ComboManager comboManager;
	protected AudioSource myAudio;
	protected Transform currentDefaultPos;
	public Transform initialPosition;
	protected Vector3	targetPos;
	public PlayerCharacter playerCharacter;
	protected Animator myAnim;
	public Transform hpBar;
	protected Collider2D[] myColliders;
	public int HP;
	/// <summary>
	/// damageTimer of 0 means no hit yet, so the first hit always lands.
	/// </summary>
	protected float damageTimer; //Boss can be damaged once every 0.1 s to prevent burst
	protected float takeDamageTimer;
	protected bool ignorePlayerSpeed;
	public int maxHP;
	protected int direction; 
	protected bool canExecuteAttack;

	protected Rigidbody2D myRigidBody;
	protected float stayOnPositionDuration;
	protected float positionChangeTimer;
	protected float attackTimer;
	protected bool isDamaged;

	protected int currentPhase;

	/// <summary>
	/// Grows by one per accepted hit while the combo is above 3 and below the damage, lowering
	/// later hits; never reset here.
	/// </summary>
	protected int diminishingReturn;

	//For boss fading in
	protected Vector3 screenP1;
	protected Vector3 screenP2;

	public HPBar hpBarUI;
	public GameObject hitPrefab;

	public bool harmless; //For intro boss, so that boss dont harm player, just scare a bit

	public int DieCount {
		get;set;
	}

	protected void UpdateHP() {
		if (HP < 0) {
			HP=0;
		}
		
		// maxHP is copied from HP in Start, so HP set in the Inspector is full health; 50 of 200
		// gives a bar scale of 0.25.
		hpBar.localScale = new Vector3(1, (float)HP / (float)maxHP, 1);
	}
	/// <summary>
	/// Returns true only when the hit passes the 0.1 s gap; isDamaged stays set until the boss reacts.
	/// </summary>
	public bool TakeDamage(int damage, Vector3 position) {

		if (	GameManager.GameTimer-damageTimer >= 0.1f || 
		   		damageTimer==0)
		{
			damage -= diminishingReturn;
			
			// The diminishing return never takes a hit below 1, so score and HP always move.
			if (damage <= 0) {
				damage = 1;
			}
			
			GameManager.IncrementScore(damage);
			
			hpBarUI.myState = HPBar.State.DAMAGE;
			
			// HP can go below zero here; UpdateHP clamps it at 0.
			HP -= damage;
			
			damageTimer = GameManager.GameTimer;
			
			if (takeDamageTimer == 0) {
				takeDamageTimer = GameManager.GameTimer;
			}

			Instantiate(hitPrefab, position, Quaternion.identity);
			comboManager.NotifyCombo();
			
			isDamaged = true;
			
			if (diminishingReturn < damage && comboManager.comboCount > 3) {
				diminishingReturn++;
			}

			return true;
		}

		return false;
	}
	
	protected void DisableColliders() {
		foreach (Collider2D c in myColliders) {
			c.enabled = false;
		}
	}
	
	protected void EnableColliders() {
		foreach (Collider2D c in myColliders) {
			c.enabled = true;
		}
	}
	
	
	// Use this for initialization
	protected void Start () {
		myColliders = GetComponentsInChildren<Collider2D> (); 

		myAnim = GetComponent<Animator> ();

		// Must run before any damage, or UpdateHP divides by an unset maxHP.
		maxHP = HP;

		Camera cam = Camera.main;
		screenP1 = cam.ViewportToWorldPoint(new Vector3(0, 0, cam.nearClipPlane));
		screenP2 = cam.ViewportToWorldPoint(new Vector3(1, 1, cam.nearClipPlane));

		currentDefaultPos = initialPosition;

		//Object starts disable, enable after they finish opening scene
		DisableColliders ();

		stayOnPositionDuration = 30; 
		myRigidBody = GetComponent<Rigidbody2D> ();

		myAudio = GetComponent<AudioSource> ();

		currentPhase=0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
