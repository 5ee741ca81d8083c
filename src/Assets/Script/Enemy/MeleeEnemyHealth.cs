/*
 * On death, plays the skeleton death sound, stops the melee controller and destroys the object
 * after one second.
 */
using UnityEngine;

public class MeleeEnemyHealth : BaseEnemyHealth
{
    public override void EnemyDie()
    {
        base.EnemyDie();
        AudioManager.Instance.PlayEnemySkeletonDeathAudio();
        GetComponent<MeleeEnemyController>().enabled = false;
        Destroy(gameObject,1f);
    }
}
