/*
 * Base for projectiles: shared settings, a 20-unit distance constant and the dest that subclasses
 * move toward.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

    public bool bounceOnShield;
    public bool lookAtTarget;
    public int damage;

    protected const float distance = 20f;
    protected Vector3 dest;
    public float speed = 1f;

	void Start () 
    {	
	}
	
	void Update () 
    {	
	}	
}
