/*
 * A stationary shooter that, while the player is inside vision, plays a sound and an animation and
 * spawns a bomb at firingPoint at most once every 3 seconds. It turns to face the player every
 * frame, and touching it costs the player 200 HP.
 */
using UnityEngine;

public class BombShoot : MonoBehaviour
{
    public Transform firingPoint;
    public GameObject bulletPrefab;
    float fireRate;
    float nextFire;
    bool rightfacing = true;
    Transform player;
    float distance;
    public float vision;

    public Animator anim;
    public AudioSource spit;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        fireRate = 3f;
        // Starting nextFire at the current time lets the first shot go as soon as the player comes
        // into range.
        nextFire = Time.time;

    }

    // Update is called once per frame
    void Update()
    {
        attack();
        Flip();


    }

    void attack()
    {
        distance = Vector2.Distance(player.position, transform.position);
        if (Time.time > nextFire && distance < vision)
        {
            spit.Play();
            anim.Play("MushroomAttack");
            Instantiate(bulletPrefab, firingPoint.position, Quaternion.Euler(new Vector3(0,1,0)));
            // Example: a shot at 10.0 s blocks the next one until after 13.0 s, even if the player
            // stays in range.
            nextFire = Time.time + fireRate;


        }
    }

    void Flip()
    {
        // The sprite is mirrored by negating localScale.x, and rightfacing flips with it so each
        // side change triggers only once.
        if (rightfacing == true && transform.position.x < player.transform.position.x|| rightfacing == false && transform.position.x > player.transform.position.x)
        {
            Vector3 tr = transform.localScale;
            rightfacing = !rightfacing;
            tr.x *= -1;
            transform.localScale = tr;
        }
    }

    private void OnCollisionEnter2D(Collision2D collider)
    {
        PlayerHP player = collider.collider.GetComponent<PlayerHP>();
        if (player != null)
        {
            player.Hit(200f);
        }
    }

    /// <summary>
    /// Draws the vision radius in the editor while the object is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, vision);
    }
}
