/*
 * A bomb that rises, then steers toward where the player stood at launch and drops, hurting the
 * player or leaving a poison puddle on the ground. Update moves it through three gravity phases:
 * -2 to rise, 1 while steering, and 12 to fall.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombProjectile : MonoBehaviour
{
    public Rigidbody2D rb;

    public float bulletSpeed = 10f;
    public float maxDistance;
    Vector3 initialPosition;

    Transform player;
    Vector3 PlayerPosition;

    public GameObject poisonprefab;

    public GameObject firingpoint;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // This is read once, so the bomb aims at the player's position at spawn even if the player
        // moves afterwards.
        PlayerPosition = player.transform.position;
        initialPosition = transform.position;
        rb.gravityScale = -2f;
    }

    private void Update()
    {
        // maxDistance is compared with the world y position, not with the distance travelled.
        if (rb.transform.position.y > maxDistance)
        {
            rb.gravityScale = 1f;
        }

        if (rb.gravityScale == 1f && rb.transform.position.x != PlayerPosition.x)
        {   
            // MoveTowards returns the target exactly once it is within one step, so the exact x
            // comparison below can become true.
            transform.position = Vector2.MoveTowards(transform.position, PlayerPosition, bulletSpeed * Time.deltaTime);
        }

        if (rb.transform.position.x == PlayerPosition.x) {
            rb.gravityScale = 12f;
        }

        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Destroy takes effect at the end of the frame, so the damage and puddle code below still
        // runs.
        Destroy(gameObject);
        PlayerHP player = collision.GetComponent<PlayerHP>();
        if (player != null)
        {
            player.Hit(100);
        }

        if (collision.gameObject.tag == "Ground")
        {
            GetComponent<SpriteRenderer>().enabled = false;
            Instantiate(poisonprefab, firingpoint.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
        }
    }
}
