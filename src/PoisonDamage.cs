using UnityEngine;

/// <summary>
/// Poison puddle that hurts on entry and removes itself after 5 seconds.
/// </summary>
public class PoisonDamage : MonoBehaviour
{
    public float starttimer;
    public float destroytimer;
    public AudioSource splash;
    // Start is called before the first frame update
    void Start()
    {
        splash.Play();
        // Overrides any Inspector value, so lifetime is always 5 s.
        destroytimer = 5f;
        starttimer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(destroytimer < Time.time - starttimer)
        {
            Destroy(gameObject);
        }
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerHP player = collision.GetComponent<PlayerHP>();
        if (player != null)
        {
            // Triggers only on entry; standing in the puddle does not repeat damage.
            player.Hit(100);
        }
    }
}
