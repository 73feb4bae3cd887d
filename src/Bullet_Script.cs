using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Water projectile: moves along negative local right and is removed past maxDistance from its
/// start or on any trigger contact.
/// </summary>
public class Bullet_Script : MonoBehaviour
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

        // Range is checked in physics steps, so the bullet can overshoot by up to one step of
        // travel.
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
            // 2000 damage is 50 hits against the default 100000 HP.
            enemy.Hit(2000);
        }
        
        Destroy(gameObject);
    }
}
