/*
 * Death handling for a stone enemy driven by the melee controller, with a delayed particle burst
 * and sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoneEnemyHealth : BaseEnemyHealth
{
    public GameObject FXStoneDieParticles;
    public override void EnemyDie()
    {
        base.EnemyDie();

        GetComponent<MeleeEnemyController>().enabled = false;
        StartCoroutine(CoSpawnEffectStoneEnemyDie());

        Destroy(gameObject,1f);
    }

    private IEnumerator CoSpawnEffectStoneEnemyDie()
    {
        // The 0.9 second wait must stay below the 1 second Destroy delay, because the coroutine
        // stops when its object is destroyed.
        yield return new WaitForSeconds(0.9f);
        AudioManager.Instance.PlayStoneGolemSuck();
        GameObject EffectStoneEnemyDie = Instantiate(FXStoneDieParticles,Body.position,Body.rotation);
        Destroy(EffectStoneEnemyDie,1f);
    }
}
