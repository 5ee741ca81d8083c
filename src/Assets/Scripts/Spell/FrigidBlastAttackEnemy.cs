/*
 * Carries the damage of a frigid blast instance. On start it loads its damage from PlayerPrefs.
 * Each Enemy or Boss that enters its trigger while its health is above zero then takes that damage
 * and is shoved left for 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FrigidBlastAttackEnemy : MonoBehaviour
{
    public int Damage;

    public const int defaultDamage = 10;

    const float addForce = 10.0f;

    const float timeToPlayOff = 0.2f;

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 when the key is absent, so 0 means "not stored yet": the default of 10
        // is used and written back. As a result, a stored value of 0 can never take effect.
        Damage = PlayerPrefs.GetInt("FrigidBlastDamage");

        if (Damage == 0)
        {
            Damage = defaultDamage;

            PlayerPrefs.SetInt("FrigidBlastDamage", Damage);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Boss")
        {
            bool isPlay = false;

            // Health is sampled before the hit so that a target already at zero or below is
            // skipped entirely, with no damage and no push.
            int enemyOldHealth = col.gameObject.GetComponent<BaseEnemyHealth>().CurrentHealth;

            if (enemyOldHealth > 0)
            {
                col.gameObject.GetComponent<BaseEnemyHealth>().TakeDamage(Damage);

                isPlay = true;
            }

            if (enemyOldHealth > 0)
            {
                if (isPlay)
                {
                    StartCoroutine(FightOff(col.gameObject, timeToPlayOff));
                }

            }
        }
    }

    IEnumerator FightOff(GameObject _target, float _timeToPlayOff)
    {
        // Sets a speed of 10 to the left for timeToPlayOff seconds, then sets the target's
        // velocity to zero.
        _target.GetComponent<Rigidbody2D>().velocity = new Vector2(-addForce, 0);

        yield return new WaitForSeconds(_timeToPlayOff);

        _target.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }
}
