/*
 * Killing an egg pays the base rewards and removes it after one second.
 */
using UnityEngine;

public class CrabEggHealth : BaseEnemyHealth
{

	public override void EnemyDie ()
	{
		base.EnemyDie ();
		Destroy (gameObject, 1);
	}

	void PlayEffectEggHatch ()
	{
	}

}
