/*
 * Drives a small golem that slides toward the object named TOWER, attacks it on contact, then
 * flips around and heads for the stone golem boss clone it finds by name. Update moves it, starts
 * CoSetScale again and re-sorts the sprite every frame. OnTriggerEnter2D sets isTower, which
 * CoSetScale reads to flip and retarget. Touching a Boss-tagged collider raises the boss's
 * MaxBabyGolem and hides this golem if it is still alive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BabyGolemController : MonoBehaviour
{
	public float MeleeEnemySpeed;
	public int   Damage;
	private bool isTower;
	public GameObject FX_Hit;
	public GameObject FX_Stone_Particles;
	public GameObject FX_DeathBurst;
	public Transform HitPosition;
	private Transform target;
	private Animator animator;


	void Start ()
	{
		animator   = GetComponent<Animator> ();
		target     = GameObject.Find ("TOWER").transform;
	}

	void Update ()
	{
		Move ();
		StartCoroutine (CoSetScale ());
		SetOrderInLayerEnemy();
	}


	void Move ()
	{
		// Lerp moves a fraction of the remaining gap each frame, so the golem slows near its
		// target: speed 2 at 0.02 s per frame covers 4% of the distance.
		transform.position = Vector3.Lerp (transform.position, target.position, MeleeEnemySpeed * Time.deltaTime);
	}

	IEnumerator CoSetScale ()
	{
		if (isTower) {
			yield return new WaitForSeconds (1);
			transform.localScale = new Vector3 (-2, 2, 1);
			target               = GameObject.Find ("ENEMY_STONEGOLEMBOSS(Clone)").transform;
		} else {
			transform.localScale = new Vector3 (2, 2, 1);
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Tower") {
			isTower = true;
			animator.Play ("Attack");
			StartCoroutine (CoPlayEffectHit ());

		}
		if (col.gameObject.tag == "Boss") {
			GameObject EffectParticles = Instantiate (FX_Stone_Particles, transform.position, transform.rotation);
			Destroy (EffectParticles, 1);
			GameObject EffecthDieBurst = Instantiate (FX_DeathBurst, transform.position, transform.rotation);
			Destroy (EffecthDieBurst, 1);
			AudioManager.Instance.PlayStoneGolemSuck ();
			col.gameObject.GetComponent<StoneGolemBossHealth> ().MaxBabyGolem++;
			if (gameObject.GetComponent<BabyGolemHealth> ().CurrentHealth > 0) {
				gameObject.SetActive (false);
			}
		}
	}

	IEnumerator CoPlayEffectHit ()
	{
		yield return new WaitForSeconds (0.5f);
		GameObject FX_HitClone = Instantiate (FX_Hit, HitPosition.position, HitPosition.rotation);
		Destroy (FX_HitClone, 1);
	}
	void SetOrderInLayerEnemy()
	{
		gameObject.GetComponent<SpriteRenderer>().sortingOrder = (int)Mathf.Abs(transform.position.y * 100);
	}
}
