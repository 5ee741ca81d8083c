/*
 * Extends the shared enemy death: the controller is switched off so the golem stops moving, and a
 * stone burst with sound plays at 0.9 s, just before the one-second Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BabyGolemHealth : BaseEnemyHealth {
	
	public GameObject FXStoneDieParticles;

	public override void EnemyDie ()
	{
		base.EnemyDie ();
		GetComponent<BabyGolemController>().enabled = false;
		StartCoroutine (CoSpawnEffectStoneEnemyDie ());
		Destroy (gameObject, 1);
	}
	IEnumerator CoSpawnEffectStoneEnemyDie()
	{
		yield return new WaitForSeconds (0.9f);
		AudioManager.Instance.PlayStoneGolemSuck ();
		GameObject EffectStoneEnemyDie = Instantiate (FXStoneDieParticles, Body.position,Body.rotation);
		Destroy (EffectStoneEnemyDie, 1);
	}
}
