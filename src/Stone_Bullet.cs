/*
 * The player's stone shot flies along its negative local right, is removed after maxDistance or on
 * any trigger, and deals 5100 to any EnemyHP it touches.
 */
using UnityEngine;

public class Stone_Bullet : MonoBehaviour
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
        rb.velocity = transform.right * bulletSpeed * -1;

        if (Vector3.Distance(transform.position, initialPosition) > maxDistance)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        EnemyHP enemy = collision.GetComponent<EnemyHP>();
        if (enemy != null)
        {
            // Example: against the default MaxHP of 100000, 19 hits leave 3100, and the 20th drops
            // HP to -2000, which starts removal.
            enemy.Hit(5100);
        }

       

        Destroy(gameObject);
    }

}
