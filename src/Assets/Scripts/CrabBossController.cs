/*
 * Adds an egg attack to the long-range enemy. Inside attack range, each cooldown fires a normal
 * shot twice and then a skill that throws two eggs, each of which turns into a child enemy.
 */
using UnityEngine;
using System.Collections;

public class CrabBossController : LongRangeEnemyController
{
	public int              CountAttack       ;
	public GameObject       ObjectEgg         ;
	public GameObject       EggChildEnemy     ;
	public Transform        ShootEggPosition1 ;
	public Transform        ShootEggposition2 ;

	public override void ControlShooting ()
	{
		if (Vector3.Distance (transform.position, target) <= radiusAttack) {   
			timer += Time.deltaTime;
			if (timer > CoolDown) {
				timer = 0;
				// CountAttack runs 0, 1, 2: the first two cooldowns attack the tower, and the
				// third resets the count and uses the skill.
				if (CountAttack < 2) {
					CountAttack++;
					PlayAnimationAttackTower ();
					StartCoroutine (SpawnObjectAttackTower ());
				} else {
					CountAttack = 0;
					PlayAnimationSkill ();
					StartCoroutine (SpawnEggCrabEnemy ());
				}
			}
		} else {
			Move ();
		}
	}

	public IEnumerator SpawnEggCrabEnemy ()
	{
		yield return new WaitForSeconds (0.8f);
		GameObject EggClone1 = Instantiate (ObjectEgg, ShootEggPosition1.position, ShootPosition.rotation);
		// Each egg is thrown upward at 7 with a random sideways speed between 1 and 3. After 1.7 s
		// it is replaced by EggChildEnemy at its current position.
		EggClone1.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Random.Range (1f, 3f), 7);
        
		GameObject EggClone2 = Instantiate (ObjectEgg, ShootEggposition2.position, ShootPosition.rotation);
		EggClone2.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Random.Range (1f, 3f), 7);
		yield return new WaitForSeconds (1.7f);
        
		Instantiate (EggChildEnemy, EggClone1.transform.position, transform.rotation);
		Destroy (EggClone1);
		Instantiate (EggChildEnemy, EggClone2.transform.position, transform.rotation);
		Destroy (EggClone2);
	}

}
