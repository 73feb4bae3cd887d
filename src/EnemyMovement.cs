/*
 * A melee enemy that chases the player inside vision and retreats to its start position after one
 * contact hit. It chases again only after the player has left vision. It also turns to face the
 * player every frame and deals 100 damage on collision.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public float speed;
    Transform player;
    float distance;
    public float vision;
    bool playerhit;
    public bool spriteflip;
    public bool rightfacing = true;


    /// <summary>
    /// The home position recorded in Start; every retreat moves back here.
    /// </summary>
    Vector3 initialposition;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        initialposition = transform.position;
        
    }

    // Update is called once per frame
    void Update()
    {
        Flip();
        Attack();
       

    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, vision);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        
        PlayerHP player = collision.collider.GetComponent<PlayerHP>();
        if (player != null)
        {
            // Ends the chase until the player leaves vision, as handled in Attack.
            playerhit = true;
            player.Hit(100);
        }

        
    }

    void Attack()
    {
        distance = Vector2.Distance(player.position, transform.position);
        // The chase and retreat branches exclude each other; at exactly distance == vision with no
        // hit, neither runs and the enemy stands still.
        if (distance < vision && !playerhit)
        {

            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }
        if (distance > vision || playerhit)
        {
            transform.position = Vector2.MoveTowards(transform.position, initialposition, speed * Time.deltaTime);
        }
        // The flag is reset only outside vision, so a player who stays close after a hit is not
        // chased again.
        if(distance > vision && playerhit)
        {
            playerhit = false;
        }
        
    }

    void Flip()
    {
        if ( rightfacing && transform.position.x < player.transform.position.x || !rightfacing && transform.position.x > player.transform.position.x)
        {
            Vector3 tr = transform.localScale;
            rightfacing = !rightfacing;
            tr.x *= -1;
            transform.localScale = tr;
        }
    }

}
