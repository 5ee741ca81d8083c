/*
 * Moves a spawned undead army left every frame and, each time its trigger touches an Enemy or Boss
 * whose health is above zero, deals Damage and knocks that target left for a fifth of a second.
 * The army keeps no lifetime of its own. SkillArmyOfUndead destroys each clone 12 seconds after
 * spawning it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ArmyUnDeadController : MonoBehaviour
{
    public int Damage;

    public float Speed;

    const float addForce = 5.0f;

    const float timeToPlayOff = 0.2f;


    // Update is called once per frame
    void Update()
    {
        Move();

    }

    void Move()
    {
        // Speed is a distance in world units per frame, because it is not multiplied by
        // Time.deltaTime.
        transform.Translate(Vector2.left * Speed);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Boss")
        {
            bool isPlay = false;

            // Health is read before damage so that a target already at 0 or below gets neither
            // damage nor the knockback.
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
        // Pushes the target left at addForce units per second. After the wait the velocity is set
        // to zero, which also cancels any other motion the target had.
        _target.GetComponent<Rigidbody2D>().velocity = new Vector2(-addForce, 0);

        yield return new WaitForSeconds(_timeToPlayOff);

        _target.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    }

}
