/*
 * The player controller. Each frame it reads input for walking, jumping, dashing, switching and
 * firing powers, and pausing; its collisions handle landing, level exits, pickups, spikes and the
 * ending. The Use flags hold the selected power, while the static fields hold unlocks and HP
 * across scene loads; MenuButtons resets them for a new game, and PlayerHP reads currhp in its
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player_Movement : MonoBehaviour
{
    public int PlayerSpeed = 7, PlayerJumpPower = 7;
    /// <summary>
    /// isFacingRight follows the sign flips of localScale.x; switchpower and the pickups always set
    /// exactly one of UseWp, UseFp and UseSp to true.
    /// </summary>
    public bool FacingRight = false, isFacingRight = true, GroundTouched, UseWp = true, UseFp = false, UseSp = false;
    public int JumpCount = 0;
    float horizontal;
    public Animator anim;

    public float dashingTime;
    public float dashingPower;
    public bool candash;
    public bool isdashing;

    [SerializeField] private TrailRenderer tr;
    [SerializeField] private Rigidbody2D rb;

    public static bool fpenabled;

    public static bool spenabled;

    /// <summary>
    /// HP carried between scenes; it is written just before loading the next or previous scene and
    /// read by PlayerHP when it starts.
    /// </summary>
    public static float currhp = 2000f;

    public Transform SPprefab, FpPrefab, WpPrefab, PowerSwitch;

    public GameObject WpBulletPrefab, FpBulletPrefab, SpBulletPrefab;
    public Transform firingPoint;

    public bool spswitch;

    PlayerHP hp;
    public AudioSource life;

    public GameObject pmenu;


    // Start is called before the first frame update
    void Start()
    {
        pmenu.SetActive(false);
        tr.emitting = false;
        hp = GetComponent<PlayerHP>();

    }

    // Update is called once per frame
    void Update()
    {
        horizontal = Input.GetAxisRaw("Horizontal");
        
        // Returning here while dashing keeps the dash velocity from being overwritten and blocks
        // all other input.
        if (isdashing)
        {
            return;
        }
        // GetAxisRaw yields -1, 0 or 1, so with speed 7 the horizontal velocity is -7, 0 or 7, and
        // the vertical velocity is kept.
        rb.velocity = new Vector2(horizontal * PlayerSpeed, rb.velocity.y);
        // GetKey repeats while Space is held, but clearing GroundTouched allows only one jump
        // until the next Ground or Spikes collision.
        if (Input.GetKey(KeyCode.Space) && GroundTouched == true)
        {
            GroundTouched = false;
            rb.velocity = new Vector2(rb.velocity.x, PlayerJumpPower);
        }
        Animation();
        Flipsprite();
        switchpower();
        shoot();
        if (Input.GetKeyDown(KeyCode.LeftShift) && candash == true)
        {
            StartCoroutine(Dash());
        }

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            TogglePause();
            pmenu.SetActive(true);

        }
    }

    void Flipsprite()
    {
        // Zero input matches neither side, so the sprite keeps its last facing.
        if (isFacingRight && horizontal < 0 || isFacingRight == false && horizontal > 0)
        {
            Vector3 tr = transform.localScale;
            isFacingRight = !isFacingRight;
            tr.x *= -1;
            transform.localScale = tr;
        }
    }

    void OnCollisionEnter2D(Collision2D obiectatins)
    {
        // Spikes count as ground, so the player can jump off them while also taking the damage
        // below.
        if (obiectatins.gameObject.tag == "Ground" || obiectatins.gameObject.tag == "Spikes")
        {
            GroundTouched = true;
        }

        if (obiectatins.gameObject.tag == "EOF")
        {
            currhp = hp.HP;
            // The build order sets the level sequence: EOF goes one index forward, SOF one back.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        if (obiectatins.gameObject.tag == "SOF")
        {
            currhp = hp.HP;
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }

        // The fire pickup both selects fire and unlocks it for later switching; the stone pickup
        // does the same through spenabled.
        if (obiectatins.gameObject.tag == "FirePower")
        {
            UseFp = true;
            UseWp = false;
            UseSp = false;
            fpenabled = true;
            life.Play();
            Destroy(obiectatins.gameObject);
        }
        if (obiectatins.gameObject.tag == "StonePower")
        {
            UseSp = true;
            UseWp = false;
            UseFp = false;
            life.Play();
            Destroy(obiectatins.gameObject);
            spenabled = true;
        }
        if (obiectatins.gameObject.tag == "Health")
        {
            hp.HPup(400);
            life.Play();
            Destroy(obiectatins.gameObject);

        }
        if (obiectatins.gameObject.tag == "Spikes")
        {
            hp.Hit(200);
        }

        if (obiectatins.gameObject.tag == "Princess")
        {
            rb.constraints = RigidbodyConstraints2D.FreezePosition;
            gameObject.GetComponent<Animator>().SetBool("isjumping", false);
            gameObject.GetComponent<Animator>().SetBool("iswalking", false);
        }

    }
    void Animation()
    {
        if (GroundTouched == false)
        {
            gameObject.GetComponent<Animator>().SetBool("isjumping", true);
        }
        if (GroundTouched == true)
        {
            gameObject.GetComponent<Animator>().SetBool("isjumping", false);
        }

        // && binds tighter than ||, so the left arrow sets walking even in the air, while the
        // right arrow also needs GroundTouched.
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow) && GroundTouched == true)
        {
            gameObject.GetComponent<Animator>().SetBool("iswalking", true);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("iswalking", false);
        }

        
    }

    public void knockback()
    {
        anim.Play("Player_Damage");


        // A fixed push up and to the right; the next non-dashing Update replaces the x part with
        // input speed, so mainly the upward 5 lasts.
        rb.velocity = new Vector2(5, 5);
    }


    private IEnumerator Dash()
    {

        // candash starts from its inspector value and is cleared here, so a new dash cannot begin
        // until the 0.8 s cooldown after this one ends.
        candash = false;
        isdashing = true;
        float originalGravity = rb.gravityScale;
        rb.gravityScale = 0f;
        // The sign comes from the mirrored scale: a localScale.x of -1 with a dashingPower of 20
        // gives a velocity of -20.
        rb.velocity = new Vector2(transform.localScale.x * dashingPower, 0f);
        tr.emitting = true;
        yield return new WaitForSeconds(dashingTime);
        tr.emitting = false;
        rb.gravityScale = originalGravity;
        isdashing = false;
        yield return new WaitForSeconds(0.8f);
        candash = true;
    }

    void switchpower()
    {
        
        // C cycles fire to stone when stone is unlocked, otherwise to water; water to fire; and
        // stone to water. Each step removes the old indicator by tag and spawns the new one at
        // PowerSwitch.
        if (Input.GetKeyDown(KeyCode.C))
        {
            if (UseFp == true)
            {
                if(spenabled == false)
                {
                    UseFp = false;
                    UseWp = true;
                    UseSp = false;
                    Destroy(GameObject.FindWithTag("FpSwitch"));
                    Instantiate(WpPrefab, PowerSwitch.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                }else if(spenabled == true)
                {
                    UseFp = false;
                    UseWp = false;
                    UseSp = true;
                    Destroy(GameObject.FindWithTag("FpSwitch"));
                    Destroy(GameObject.FindWithTag("WpSwitch"));
                    Instantiate(SPprefab, PowerSwitch.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                }
               
            }

            else if (UseWp == true)
            {
                UseSp = false;
                UseWp = false;
                UseFp = true;
                Destroy(GameObject.FindWithTag("SpSwitch"));
                Destroy(GameObject.FindWithTag("WpSwitch"));
                // Fire is selected even before the fire pickup; the indicator then shows water,
                // and shoot fires water too.
                if (fpenabled == true)
                {
                 Instantiate(FpPrefab, PowerSwitch.position, Quaternion.Euler(new Vector3(0, 0, 0)));

                }
                else
                {
                    Instantiate(WpPrefab, PowerSwitch.position, Quaternion.Euler(new Vector3(0, 0, 0)));
                }
            }

            else if (UseSp == true)
            {
                UseSp = false;
                UseFp = false;
                UseWp = true;
                Destroy(GameObject.FindWithTag("FpSwitch"));
                Destroy(GameObject.FindWithTag("SpSwitch"));
                Instantiate(WpPrefab, PowerSwitch.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            }
        }
        // Indicators exist only while C is held; in the frame of the press GetKey is also true, so
        // the new indicator survives that frame.
        if(Input.GetKey(KeyCode.C) == false)
        {
            Destroy(GameObject.FindWithTag("WpSwitch"));
            Destroy(GameObject.FindWithTag("SpSwitch"));
            Destroy(GameObject.FindWithTag("FpSwitch"));
        }
    }

    /// <summary>
    /// Pressing X fires the selected power from firingPoint the way the player faces; the fire
    /// slot without the fire pickup fires water, as its indicator shows.
    /// </summary>
    void shoot()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            GameObject bullet = WpBulletPrefab;
            // Stone needs no unlock check, because the StonePower pickup and switchpower set UseSp
            // only together with spenabled.
            if (UseSp == true)
            {
                bullet = SpBulletPrefab;
            }
            else if (UseFp == true && fpenabled == true)
            {
                bullet = FpBulletPrefab;
            }
            // Shots fly along their negative local right, so facing right turns them by 180.
            float side = isFacingRight ? 180f : 0f;
            Instantiate(bullet, firingPoint.position, Quaternion.Euler(new Vector3(0, 0, side)));
        }
    }

    private void TogglePause()
    {
        // This only freezes time; PauseMenu.Resume sets it back to 1.
        Time.timeScale = 0;

    }

}
