/*
 * Each SpawnEnemy coroutine waits its start delay, then spawns the given number of enemies at the
 * spawner's x with a random y between the limits, pausing after each one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnerEnemys : MonoBehaviour
{
	public float  LimitSpawnDown;
	public float  LimitSpawnUp;
	public bool   isCompletedSpawn;
	public IEnumerator SpawnEnemy (GameObject _enemyType, int _numberOfEnemy, float _timeToStartSpawn, float _timeToDelaySpawn)
	{
		yield return new WaitForSeconds (_timeToStartSpawn);
		for (int i = 0; i < _numberOfEnemy; i++) {
			// The flag is false during each spawn's pause and true after it. All running
			// coroutines share it.
			isCompletedSpawn                   = false;
			Vector3 SpawnPosition              = new Vector3 (transform.position.x, Random.Range (LimitSpawnDown, LimitSpawnUp), transform.position.z);
			Instantiate (_enemyType, SpawnPosition, transform.rotation);
			yield return new WaitForSeconds (_timeToDelaySpawn);
			isCompletedSpawn = true;
		}
	}

}
