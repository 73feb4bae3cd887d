/*
 * Stores health for enemies and the boss. Hit lowers HP and refreshes the healthbar, and once HP
 * goes below zero it starts a delayed removal. For the Boss tag that removal is a plain 3 s wait,
 * matching BossShoot's own death delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHP : MonoBehaviour
{
    public float MaxHP = 100000f;
    public float HP;

    public EnemyHealthbar healthbar;

    public AudioSource aud;
    public Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        HP = MaxHP;
        healthbar.SetHealth(HP, MaxHP);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Hit(float damage)
    {
        HP -= damage;
        healthbar.SetHealth(HP, MaxHP);
        // Only negative HP counts as dead, so a hit that leaves exactly 0 does not start removal.
        if (HP < 0)
        {
            if (gameObject.tag == "Boss")
            {
                StartCoroutine(BossDie());
            }
            else
            StartCoroutine(Die());

        }
    }

    IEnumerator Die()
    {
        aud.Play();
        // Moves the body 500 units away on each axis, out of play, while the death sound plays
        // during the 1 s before destruction.
        rb.transform.position = transform.position + new Vector3(-500f, 500f, 500f);
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
    IEnumerator BossDie()
    {
        
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
