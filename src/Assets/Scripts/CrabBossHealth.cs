/*
 * On death it adds the boss sound, stops the controller and removes the boss after one second.
 */
using UnityEngine;

public class CrabBossHealth : BaseEnemyHealth
{
	

	public override void EnemyDie ()
	{
		base.EnemyDie ();
		AudioManager.Instance.PlayAudioBossDeath ();
		GetComponent<CrabBossController>().enabled = false;
		Destroy (gameObject, 1);
	}
}
