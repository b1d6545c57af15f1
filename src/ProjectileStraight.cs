/*
 * Flies in a straight line to dest and destroys itself there or on hitting a boss. Calling
 * SetTarget before Start skips the random destination; calling it after Start replaces that
 * destination.
 */
using UnityEngine;

public class ProjectileStraight : Projectile {

    private int direction;
    private bool hasTarget;

    void Start()
    {
        if (hasTarget == false)
        {
            // Without a target, dest is 20 units along direction with y from -20 to 20; direction
            // defaults to 0, which gives dest x 0.
            dest = new Vector3(distance * direction, Random.Range(-distance, distance), 0);
            SetOrientation();    
        }
    }

    private void SetOrientation()
    {
        Vector3 direction = dest - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    public void SetTarget(Vector3 target)
    {
        hasTarget = true;
        dest = target;
        SetOrientation();
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public void SetDirection(int direction)
    {
        this.direction = direction;
    }

    void Update()
    {
        if (GameManager.Paused == true)
        {
            return;
        }

        // Scroll speed is added so the projectile keeps pace with the scrolling world.
        float speed = this.speed + GameManager.ScrollSpeed;

        // A target point scrolls left with the world until its x reaches -20.
        if (hasTarget == true && dest.x > -distance)
        {
            dest.x -= GameManager.ScrollSpeed * Time.deltaTime;
        }

        transform.position = Vector3.MoveTowards(transform.position, dest, speed * Time.deltaTime);

        // Uses 2D distance, so z is ignored; coming within 0.1 of dest destroys it.
        if(Vector2.Distance(transform.position, dest) <= 0.1f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == GameConstants.TAG_PLAYER)
        {
            if (bounceOnShield == true)
            {
                PlayerCharacter player = other.GetComponent<PlayerCharacter>();
                if(player.ActivePower == PlayerCharacter.PowerUp.SHIELD)
                {
                    // Negates dest through the origin, e.g. (20, 5) becomes (-20, -5).
                    dest = new Vector3(-dest.x, -dest.y, dest.z);
                    SetOrientation();
                }
            }
        } 
        else if (other.tag == GameConstants.TAG_BOSS)
        {
            Boss boss = other.transform.parent.GetComponent<Boss>();
            boss.TakeDamage(damage, this.transform.position);
            Destroy(gameObject);
        }
        else if (other.tag == GameConstants.TAG_BOSS_MELEE)
        {
            Boss boss = other.GetComponent<BossMelee>().parent;
            boss.TakeDamage(damage, this.transform.position);
            Destroy(gameObject);
        }
    }
}
