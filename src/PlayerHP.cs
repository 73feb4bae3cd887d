/*
 * Tracks player health. It starts from the static HP carried between scenes, ignores hits for 1 s
 * after each accepted one, loads GameOver when health goes negative, and caps healing at MaxHP.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHP : MonoBehaviour
{
    public float MaxHP = 2000f;
    public float HP;
    public Player_Movement player;

    public float TimeUntilHurt;

    public PlayerHealthBar healthbar;

    public AudioSource playerdamage;

    // Start is called before the first frame update
    void Start()
    {
        HP = Player_Movement.currhp;

        healthbar.SetHealth(HP, MaxHP);
    }

    // Update is called once per frame
    void Update()
    {
        healthbar.SetHealth(HP, MaxHP);
    }

    public void Hit(float damage)
    {
        if (TimeUntilHurt < Time.time)
        {
            playerdamage.Play();
            player.knockback();
            HP -= damage;
            healthbar.SetHealth(HP, MaxHP);
            // Example: a hit at 12.3 s means any further hits before 13.3 s are ignored.
            TimeUntilHurt = Time.time + 1;
            if (HP < 0)
            {
                SceneManager.LoadScene("GameOver");
                Destroy(gameObject);
            }
        }
    }

    public void HPup(float heal)
    {
        // Example: 1800 + 400 exceeds 2000, so HP becomes 2000.
        if(HP + heal < MaxHP)
        {
        HP += heal;
        }
        else
        {
            HP = MaxHP;
        }

        healthbar.SetHealth(HP, MaxHP);
    }
}
