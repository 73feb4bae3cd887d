/*
 * Drives the boss, which fires from two points on a cycle, summons two helpers once below 50000
 * HP, then speeds up, and plays its death sequence below 1 HP. Health is read from the EnemyHP on
 * the same object, and the Spawnenemies and die flags let each threshold act only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossShoot : MonoBehaviour
{
    public AudioSource fire;
    public AudioSource laugh;
    public AudioSource death;
    public GameObject bulletPrefab;
    public Transform FiringPoint1, FiringPoint2, SpawnPoint1, SpawnPoint2;
    public EnemyHP HP;
    public Rigidbody2D rb;
    bool Spawnenemies;
    bool die;
    public float nextfire;
    float firerate;
    public int choosefirepoint;
    bool grounded = true;
    public Animator anim;

    public Transform MushroomPrefab, BirdPrefab;


    // Start is called before the first frame update
    void Start()
    {

        firerate = 3f;
        nextfire = Time.time;
        choosefirepoint = 1;
        // This replaces any inspector value with this object's EnemyHP, so the thresholds read the
        // same health that the player's shots reduce.
        HP = GetComponent<EnemyHP>();
        Spawnenemies = true;
        die = true;


    }

    // Update is called once per frame
    void Update()
    {
        Attack();

        // 50000 is half of EnemyHP's default MaxHP of 100000.
        if(HP.HP < 50000 && Spawnenemies == true)
        {
            Spawnenemies = false;
            Instantiate(MushroomPrefab, SpawnPoint1.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            Instantiate(BirdPrefab, SpawnPoint2.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            // The fire rate drops from 3 to 2 seconds only 10 seconds after the helpers appear.
            StartCoroutine(Spawn());
            laugh.Play();

        }
        if(HP.HP < 1f && die == true)
        {
            anim.Play("BossDie");
            die = false;
            // Pushes the next shot far ahead; for example, a nextfire of 45 s becomes 45000 s.
            nextfire = nextfire * 1000;
            death.Play();
            StartCoroutine(Die());
        }

    }



    void Attack()
    {
        // grounded is never changed in this class, so only the timer gates attacks.
        if (Time.time > nextfire && grounded == true)
        {
            anim.Play("BossAttack1");
            // choosefirepoint 1–3 fires both points; values 4–7 fire only point 2 and 8 wraps to
            // 1.
            if (choosefirepoint < 4)
            {
                Instantiate(bulletPrefab, FiringPoint1.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                Instantiate(bulletPrefab, FiringPoint2.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                choosefirepoint++;
                fire.Play();
            }
            else if (choosefirepoint >= 4)
            {
                Instantiate(bulletPrefab, FiringPoint2.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                choosefirepoint++;
                if (choosefirepoint == 8)
                {
                    choosefirepoint = 1;
                }
                fire.Play();
            }
            nextfire = Time.time + firerate;

        }

        
        

    }

    /// <summary>
    /// Touching the boss body costs the player 200 HP.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collider)
    {
        PlayerHP player = collider.collider.GetComponent<PlayerHP>();
        if (player != null)
        {
            player.Hit(200f);
        }
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(10f);
        firerate = 2f;
    }

    IEnumerator Die()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
