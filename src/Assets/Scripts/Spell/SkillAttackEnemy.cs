/*
 * Applies a stored damage value to each Enemy or Boss with health above zero that enters its
 * trigger, without any knockback.
 */
using UnityEngine;

public class SkillAttackEnemy : MonoBehaviour {

    public int Damage;

    public const int defaultDamage = 20;

	// Use this for initialization
	void Start () {

        // A missing key reads as 0, so 0 selects the default of 20 and stores it for later runs.
        Damage = PlayerPrefs.GetInt("DamageSkill");

        if (Damage == 0)
        {
            Damage = defaultDamage;

            PlayerPrefs.SetInt("DamageSkill", Damage);
        }

	}
	
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Boss")
        {
            int enemyOldHealth = col.gameObject.GetComponent<BaseEnemyHealth>().CurrentHealth;

            if (enemyOldHealth > 0)
            {
                col.gameObject.GetComponent<BaseEnemyHealth>().TakeDamage(Damage);
            }
        }
    }
}
