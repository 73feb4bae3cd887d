/*
 * Moves the princess toward the player at 6 units per second until they collide. On contact it
 * stops her, spawns a heart prefab above the player, freezes her position, and loads the "GameWon"
 * scene 2 seconds later. Every frame, once no objects tagged Boss, Mushroom or Dragon remain, it
 * destroys the object tagged PrincessDoor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PrincessMovement : MonoBehaviour
{
    private Transform player;
    public bool move;
    public Animator anim;
    public GameObject bighearthpf;
    public Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        move = true;
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if(move == true)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, 6f * Time.deltaTime);
        }

        if(GameObject.FindWithTag("Boss") == null && GameObject.FindWithTag("Mushroom") == null && GameObject.FindWithTag("Dragon") == null)
        {
            Destroy(GameObject.FindWithTag("PrincessDoor"));
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {

        if (coll.gameObject.tag == "Player")
        {
            move = false;
            GetComponent<Animator>().SetBool("move", false);
            // The heart spawns 1 unit right of the player and 4 units above, at z 1.
            Instantiate(bighearthpf, new Vector3(player.position.x + 1, player.position.y + 4, 1), Quaternion.Euler(new Vector3(0, 10, 0)));
            rb.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
            StartCoroutine(Win());
        }
    }

    IEnumerator Win()
    {
        // The 2-second wait lets the heart and the stop show before the scene changes.
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("GameWon");
    }
}
