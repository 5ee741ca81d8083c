/*
 * Ranged boss whose attack lobs an egg that hatches into a child enemy; the parent's
 * ControlShooting starts this override.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlimeBossController : LongRangeEnemyController
{
    public GameObject ObjectEgg;
    public GameObject ChildEnemy;
    public GameObject FX_SpawnEnemy;

    public override IEnumerator SpawnObjectAttackTower()
    {
        yield return new WaitForSeconds(0.8f);

        GameObject EggClone = Instantiate(ObjectEgg,ShootPosition.position,ShootPosition.rotation);
        // Integer Random.Range(1, 3) yields 1 or 2, so the egg moves along +x at 1 or 2 units per
        // second with an upward speed of 7.
        EggClone.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(1,3),7);

        yield return new WaitForSeconds(1.5f);

        Instantiate(ChildEnemy,EggClone.transform.position,transform.rotation);
        GameObject FX_SpawnEnemyClone = Instantiate(FX_SpawnEnemy,EggClone.transform.position,transform.rotation);
        Destroy(EggClone);
        Destroy(FX_SpawnEnemyClone,1f);

    }   
}
