/*
 * An enemy shot like the boss's, but it flies along its positive local right, expires once farther
 * than maxDistance from its spawn point, and costs the player 100 HP on contact.
 */
using UnityEngine;
using UnityEngine.UI;

public class SamuraiBullet : MonoBehaviour
{
    public Rigidbody2D rb;

    public float bulletSpeed = 30f;
    public float maxDistance = 5f;
    Vector3 initialPosition;

    // Start is called before the first frame update
    void Start()
    {
        initialPosition = transform.position;
    }

    void FixedUpdate()
    {
        rb.velocity = transform.right * bulletSpeed;

        if (Vector3.Distance(transform.position, initialPosition) > maxDistance)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        { 
            PlayerHP player = collision.GetComponent<PlayerHP>();
            if (player != null)
            {
                player.Hit(100);
            }
        }

        // Player shots tagged StoneBullet, FireBullet or WaterBullet pass through without removing
        // this shot.
        if (collision.gameObject.tag != "StoneBullet" && collision.gameObject.tag != "FireBullet" && collision.gameObject.tag != "WaterBullet")
        {
            Destroy(gameObject);
        }
    }
}
