/*
 * Flies toward a random point and picks a new one each time it hits a game bound, turning back on
 * that axis. It can bounce off a shielded player and damages a boss on contact without being
 * destroyed.
 */
using UnityEngine;

public class ProjectileBounceAround : Projectile {

    public int hDirection;
    public int vDirection;

    void Start()
    {
        CalculateDest();       
    }

    private void CalculateDest()
    {
        // Adds 5 to 20 units on x and 20 on y, then multiplies each sum by its direction, e.g. at
        // x=2 with a roll of 10 and hDirection -1, dest x is -12; a zero direction puts that
        // coordinate at 0.
        dest = new Vector3((transform.position.x + Random.Range(5f, 20f)) * hDirection, (transform.position.y + distance) * vDirection);
        SetOrientation(); 
    }

    private void SetOrientation()
    {
        if (lookAtTarget == true)
        {
            Vector3 direction = dest - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    void Update()
    {
        if (GameManager.Paused == true)
        {
            return;
        }

        // Moves at speed units per second and rests at dest until a bound hit sets a new one.
        transform.position = Vector3.MoveTowards(transform.position, dest, Time.deltaTime * speed);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == GameConstants.TAG_PLAYER)
        {
            if (bounceOnShield == true)
            {
                PlayerCharacter player = other.GetComponent<PlayerCharacter>();
                if(player.ActivePower == PlayerCharacter.PowerUp.SHIELD)
                {
                    // Negates dest through the origin, e.g. (12, 25) becomes (-12, -25), rather
                    // than mirroring it about the projectile.
                    dest = new Vector3(-dest.x, -dest.y, dest.z);
                    SetOrientation();
                }
            }
        }
        else if(other.tag == GameConstants.TAG_BOSS)
        {
            Boss boss = other.transform.parent.GetComponent<Boss>();
            boss.TakeDamage(damage, this.transform.position);
        }
        else if (other.tag == GameConstants.TAG_BOSS_MELEE)
        {
            Boss boss = other.GetComponent<BossMelee>().parent;
            boss.TakeDamage(damage, this.transform.position);
        }
        else if(other.tag == GameConstants.TAG_GAME_BOUNDS)
        {
            GameBounds gameBounds = other.GetComponent<GameBounds>();
            if (gameBounds)
            {
                // An east bound turns it left and a west bound right; north sends it down and
                // south up; the other axis keeps its sign.
                if (gameBounds.direction == GameBounds.Direction.EAST)
                {
                    hDirection = -1;
                }
                else if (gameBounds.direction == GameBounds.Direction.WEST)
                {
                    hDirection = 1;
                }

                if (gameBounds.direction == GameBounds.Direction.NORTH)
                {
                    vDirection = -1;
                }
                else if (gameBounds.direction == GameBounds.Direction.SOUTH)
                {
                    vDirection = 1;
                }

                CalculateDest();
            }
        }
    }
}
