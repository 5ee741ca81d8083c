/*
 * On death, stops the ranged controller and destroys the object one second later.
 */
using UnityEngine;

public class LongRangeEnemyHealth : BaseEnemyHealth
{  
    public override void EnemyDie()
    {
        base.EnemyDie();
        GetComponent<LongRangeEnemyController>().enabled = false;
        Destroy(gameObject, 1f);

    }

}
