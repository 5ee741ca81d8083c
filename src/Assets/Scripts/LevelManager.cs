/*
 * Holds the level data edited in the inspector, where each level is a list of waves of enemy
 * entries, and starts spawning through SpawnerEnemys.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelManager : MonoBehaviour
{
	public List<Level> ListLevel;
	public float TimeSpawnInCurrentLevel;
	private SpawnerEnemys spawnEnemy;

	void Start ()
	{
		spawnEnemy = FindObjectOfType<SpawnerEnemys> ();
	}

	bool IsEmptyEnemy ()
	{
		if (FindObjectOfType<BaseEnemyHealth> () == null) {
			return true;
		}
		return false;
	}

	public void SelectLevel (int _level)
	{
		// Exactly five waves are read, and every entry's coroutine starts at once, so waves do not
		// wait for each other. Each entry's TimeToStartEnemy alone sets when it begins.
		for (int j = 0; j < 5; j++) {
			for (int i = 0; i < ListLevel [_level].ListWave [j].ListEnemy.Count; i++) {
				StartCoroutine (spawnEnemy.SpawnEnemy (ListLevel [_level].ListWave [j].ListEnemy [i].EnemyType, ListLevel [_level].ListWave [j].ListEnemy [i].NumberOfEnemyType, ListLevel [_level].ListWave [j].ListEnemy [i].TimeToStartEnemy, ListLevel [_level].ListWave [j].ListEnemy [i].TimeToDelaySpawnNextEnemy));
			}
		}
	}

	public void CountTimeSpawnAllEnemy (int _level)
	{
		int indexOfLastEnemyInLevel               = ListLevel [_level].ListWave [4].ListEnemy.Count;
		Level.Wave.Enemy LastEnemyInCurrentLevels =      ListLevel [_level].ListWave [4].ListEnemy [indexOfLastEnemyInLevel - 1];
		// Uses the last entry of the fifth wave: 10 enemies, 2 s apart, starting at 30 s, give 50
		// s.
		TimeSpawnInCurrentLevel                   = LastEnemyInCurrentLevels.NumberOfEnemyType * LastEnemyInCurrentLevels.TimeToDelaySpawnNextEnemy + LastEnemyInCurrentLevels.TimeToStartEnemy;
	}

	[Serializable]
	public class Level
	{
		public List<Wave> ListWave;

		[Serializable]
		public class Wave
		{
			public List<Enemy> ListEnemy;

			[Serializable]
			public class Enemy
			{
				public GameObject EnemyType;
				public int        NumberOfEnemyType;
				public float      TimeToStartEnemy;
				public float      TimeToDelaySpawnNextEnemy;
			}
		}  
	}
}
