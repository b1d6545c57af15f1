using UnityEngine;

/// <summary>
/// Empty trigger handler; contact with the boss has no effect through this component.
/// </summary>
public class BossMelee : MonoBehaviour {

	public Boss parent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		
	}
}
