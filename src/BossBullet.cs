/*
 * A boss shot that flies along its negative local right at bulletSpeed, costs the player 100 HP on
 * contact, and is removed by any trigger except the player's own shots.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour
{
    public Rigidbody2D rb;

    public float bulletSpeed = 30f;

    // Start is called before the first frame update
    void Start()
    {

    }

    void FixedUpdate()
    {
        // Velocity is reset every physics step, so the speed and direction stay fixed.
        rb.velocity = transform.right * bulletSpeed * -1;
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

        if (collision.gameObject.tag != "StoneBullet" && collision.gameObject.tag != "FireBullet" && collision.gameObject.tag != "WaterBullet")
        {
            Destroy(gameObject);
        }
    }
}
