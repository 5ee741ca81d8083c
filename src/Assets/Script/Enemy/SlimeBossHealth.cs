/*
 * On death, stops the slime controller, saves an achievement string in PlayerPrefs and destroys
 * the object after one second.
 */
using UnityEngine;

public class SlimeBossHealth : BaseEnemyHealth
{
    public override void EnemyDie()
    {
        base.EnemyDie();
        GetComponent<SlimeBossController>().enabled = false;
        PlayerPrefs.SetString("Achievement9","Kill a Momma Slime");
        Destroy(gameObject,1f);
    }
}
