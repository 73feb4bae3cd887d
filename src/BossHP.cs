using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Like EnemyHP but with no sound or boss check; death still needs HP below zero and waits 2
/// seconds.
/// </summary>
public class BossHP : MonoBehaviour
{
    public float MaxHP = 100000f;
    public float HP;

    public EnemyHealthbar healthbar;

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
        if (HP < 0)
        {
            StartCoroutine(Die());
        }
    }

    IEnumerator Die()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
