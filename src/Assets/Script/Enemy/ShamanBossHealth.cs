/*
 * On death, plays the boss death sound, stops the shaman controller and destroys the object after
 * one second.
 */
using UnityEngine;

public class ShamanBossHealth : BaseEnemyHealth
{
     public override void EnemyDie()
    {
        base.EnemyDie();
        AudioManager.Instance.PlayAudioBossDeath();
        GetComponent<ShamanBossController>().enabled = false;
        Destroy(gameObject,1f);
    }
}
