/*
 * Ranged boss that reuses the parent's movement and cooldown but alternates attacks: two arrow
 * shots, then one totem summon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShamanBossController : LongRangeEnemyController
{
    public int CountAttack;
    public GameObject[] TotemObject;
    public Transform[] TotemaPosition;

    public override void ControlShooting()
    {
        if(Vector3.Distance(transform.position,target) <= radiusAttack)
        {
            timer += Time.deltaTime;
            if(timer > CoolDown)
            {
                timer = 0;
                // CountAttack goes from 0 to 1 to 2 on arrow shots and resets on the next
                // cooldown, so starting from 0 the order is arrow, arrow, totem, then repeat.
                if(CountAttack < 2)
                {
                    CountAttack++;
                    PlayAnimationAttackTower();
                    StartCoroutine(SpawnObjectAttackTower());
                }
                else
                {
                    CountAttack = 0;
                    PlayAnimationSkill();
                    StartCoroutine(SpawnTotemEnemy());
                }
                

            }
        }
        else
        {
            Move();
        }
    }

    public IEnumerator SpawnTotemEnemy()
    {
        yield return new WaitForSeconds(0.8f);

        // Integer Random.Range excludes the upper bound, so indices stay valid, but both arrays
        // need at least one entry. The totem takes the boss's rotation, not the spawn point's.
        Instantiate(TotemObject[Random.Range(0,TotemObject.Length)],TotemaPosition[Random.Range(0,TotemaPosition.Length)].position,transform.rotation);

    }


}
