/*
 * Every TimeToPlusBlood seconds, heals each "Enemy"-tagged object by one point and rescales its HP
 * bar.
 */
using UnityEngine;

public class TotemBloodController : MonoBehaviour
{
    public float TimeToPlusBlood;
    private float timer;
    private GameObject[] Enemy;

    void Start()
    {
        Enemy = GameObject.FindGameObjectsWithTag("Enemy");
    }

    void Update()
    {
        timer += Time.deltaTime;
        PlusBloodAllEnemy();
    }

    private void PlusBloodAllEnemy()
    {
        if(timer > TimeToPlusBlood)
        {
            timer = 0;
            // The list is fetched again on each tick so newly spawned enemies are included; every
            // tagged object needs a BaseEnemyHealth.
            Enemy = GameObject.FindGameObjectsWithTag("Enemy");
            for(int i = 0; i < Enemy.Length;i++)
            {
                if(Enemy[i] == null)
                    continue;
                BaseEnemyHealth enemyHealth = Enemy[i].GetComponent<BaseEnemyHealth>();
                // Dead enemies and those already at full health are skipped.
                if(enemyHealth.CurrentHealth <= 0 || enemyHealth.CurrentHealth >= enemyHealth.MaxHealth)
                    continue;
                enemyHealth.CurrentHealth += 1;
                // For example, 7 of 10 becomes 8 and the bar scales to 0.8; the float cast keeps
                // the ratio fractional.
                enemyHealth.HPBar.transform.localScale = new Vector3((float)enemyHealth.CurrentHealth / enemyHealth.MaxHealth, 1, 1);
            }
        }
    }
}
