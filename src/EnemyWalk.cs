/*
 * Drives a hopping enemy that leaps when the player enters its vision radius, when it touches the
 * player while grounded, or when struck by a tagged bullet. Every leap clears groundcheck, and
 * only a collision with a "Ground" object sets it back, so the jump logic runs at most once per
 * landing. After a leap, the first grounded frame starts a repeating Attack that spawns bullets
 * from firingPoint. Each frame also turns the sprite by mirroring its x scale and passes the
 * attack flag to the Animator.
 */
using UnityEngine;
using UnityEngine.Scripting;

public class EnemyWalk : MonoBehaviour
{
    [SerializeField]
    private Rigidbody2D rb;
    [SerializeField]
    private int JumpPower;
    [SerializeField]
    private int jumpdistance;
    public bool rightfacing = true;
    private Transform player;
    private float distance;
    public float vision;
    private bool attacktrigger;
    public Transform firingPoint;
    public GameObject bulletPrefab;
    private bool startattack;
    private float fireRate ;
    private float nextFire;
    [SerializeField]
    bool groundcheck = true;
    private bool attackanim;
    /// <summary>
    /// True only during the frame in which Flip mirrored the sprite; the bullet trigger reads it to
    /// choose a direction.
    /// </summary>
    bool flip;
    public AudioSource Jmp;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        fireRate = 0.6f;
        nextFire = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        jump();
        Flip();
        animations();
        // Cleared after animations() has run, so "isattacking" is only true on a frame where
        // Attack had already set the flag.
        attackanim = false;
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, vision);
    }

    void jump()
    {
        if(groundcheck == true)
        {
            // For example, with vision 5 the enemy leaps once the player is under 5 units away,
            // and only while attacktrigger is false.
            distance = Vector2.Distance(player.position, transform.position);
            if(distance < vision && attacktrigger == false)
            {
                Jmp.Play();
                rb.velocity = new Vector2(jumpdistance, JumpPower);
                attacktrigger = true;
                startattack = true;
                groundcheck = false;
            }
            // Once the player leaves the radius after a leap, the horizontal direction is reversed
            // and attacktrigger is reset, so the next sighting leaps the other way.
            if(distance > vision && attacktrigger == true)
            {
                jumpdistance *= -1;
            }
            if (distance > vision && attacktrigger == true)
            {
                attacktrigger = false;
            }
            // The IsInvoking check stops a second repeating schedule from being added on later
            // landings; Attack starts 1 second after landing and then repeats every 3 seconds.
            if(startattack == true && groundcheck == true && !IsInvoking("Attack"))
            {
                InvokeRepeating("Attack", 1f, 3f);
            }

        }

    }

    void Attack()
    {
        attackanim = true;
        // nextFire limits bullets to one per 0.6 seconds, whatever the invoke rate.
        if (Time.time > nextFire)
        {
            // Facing right gives the bullet a 180° z rotation, facing left gives 0°.
            float side = rightfacing ? 180f : 0f;
            Instantiate(bulletPrefab, firingPoint.position, Quaternion.Euler(new Vector3(0, 0, side)));
            nextFire = Time.time + fireRate;
            startattack = false;
        }
    }

    void Flip()
    {
        flip = false;
        // The scale is negated when the facing flag and the player's side match as tested here,
        // and rightfacing is toggled to match.
        if(rightfacing == true && transform.position.x < player.transform.position.x || rightfacing == false && transform.position.x > player.transform.position.x)
        {
            flip = true;
            Vector3 _scale = transform.localScale;

            rightfacing = !rightfacing;
            _scale.x *= -1;
            transform.localScale = _scale;

        }

    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        if(collider.gameObject.tag == "Ground")
        {
            groundcheck = true;
        }

        if (collider.gameObject.tag == "Player" && groundcheck == true)
        {
            Jmp.Play();
            rb.velocity = new Vector2(jumpdistance, JumpPower);
            attacktrigger = true;
            startattack = true;
            groundcheck = false;
        }
        // Damage is dealt to any collider that has a PlayerHP component, whether or not the enemy
        // is grounded.
        PlayerHP ph = collider.collider.GetComponent<PlayerHP>();
        if (ph != null)
        {
            ph.Hit(200);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (groundcheck == true)
        {
            if (collision.gameObject.tag == "StoneBullet" || collision.gameObject.tag == "WaterBullet")
            {
                // When the sprite turned this frame, the leap uses jumpdistance as it is;
                // otherwise it goes the opposite way.
                if(flip == true)
                {
                    Jmp.Play();
                    rb.velocity = new Vector2(jumpdistance, JumpPower);
                    attacktrigger = true;
                    startattack = true;
                    groundcheck = false;
                }
                else
                {
                    Jmp.Play();
                    rb.velocity = new Vector2(jumpdistance * -1, JumpPower);
                    attacktrigger = true;
                    startattack = true;
                    groundcheck = false;
                }
            }

            if (collision.gameObject.tag == "FireBullet")
            {
                if (flip == true)
                {
                    Jmp.Play();
                    // Integer division halves the horizontal speed for fire bullets, for example
                    // 5/2 gives 2.
                    rb.velocity = new Vector2(jumpdistance/2, JumpPower);
                    attacktrigger = true;
                    startattack = true;
                    groundcheck = false;
                }
                else
                {
                    Jmp.Play();
                    rb.velocity = new Vector2(jumpdistance * -1, JumpPower);
                    attacktrigger = true;
                    startattack = true;
                    groundcheck = false;
                }
            }
        }
    }

    void animations()
    {
        if(attackanim == true)
        {
            GetComponent<Animator>().SetBool("isattacking", true);
        }
        if(attackanim == false)
        {
            GetComponent<Animator>().SetBool("isattacking", false);
        }
    }
}
