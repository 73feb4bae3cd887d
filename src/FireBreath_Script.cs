using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fire projectile with double the water shot's range but 250 damage per hit.
/// </summary>
public class FireBreath_Script : MonoBehaviour
{
    public Rigidbody2D rb;

    public float bulletSpeed = 30f;
    public float maxDistance = 10f;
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
            enemy.Hit(250);
        }

        // Destroyed on any trigger, including non-enemies, so it never pierces.
        Destroy(gameObject);
    }
}
