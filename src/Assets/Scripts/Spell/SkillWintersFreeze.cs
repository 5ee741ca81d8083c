/*
 * Casts a winter-freeze spell from the button or the O key under one cooldown timer. A cast resets
 * the timer and shows a screen panel. A coroutine then drops twenty random ice objects at random x
 * positions and random intervals, hiding the panel three seconds after the last one. The skill
 * button is shown or hidden from the same timer each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SkillWintersFreeze : MonoBehaviour
{
	public float CoolDown;	
	public GameObject[] WintersFreezeObj;
	public GameObject FX_Explosion;

	float timer = default;
	/// <summary>
	/// Drops spawn at y 7 with x picked between these two bounds.
	/// </summary>
	const float limitSpawnPositionLeft = -5f;
	const float limitSpawnPositionRight = 15f;	

	void Start() 
	{
		// Starting at CoolDown makes the spell usable immediately.
		timer = CoolDown;
	}

	void Update() 
	{
		timer += Time.deltaTime;
		ShowHideSkill();
		RecallWinterFreezeByKey();
	}

	public void RecallWintersFreeze() 
	{
		if (GameManager.Instance.IsFight && !GameManager.Instance.isVictory)
		{		
			if (timer > CoolDown && !UIManager.Instance.isPause && !GameManager.Instance.isTowerFall())
			{
				AudioManager.Instance.PlaySpellWintersFreezeAudio();	//	Audio
				timer = 0;
				StartCoroutine(SpawnWinterFreeze());	
			}
		}
	}

	void RecallWinterFreezeByKey() 
	{	
		if (GameManager.Instance.IsFight && !GameManager.Instance.isVictory)
		{	
			if (Input.GetKeyDown(KeyCode.O) && timer > CoolDown && !UIManager.Instance.isPause && !GameManager.Instance.isTowerFall())
			{
				AudioManager.Instance.PlaySpellWintersFreezeAudio();	//	Audio
				timer = 0;
				StartCoroutine(SpawnWinterFreeze());	
			}
		}
	}

	IEnumerator SpawnWinterFreeze() 
	{
		// The array only holds the twenty clones during the loop; each clone destroys itself after
		// 3 seconds.
		GameObject[] WinterFreezeObjClone = new GameObject[20];
		Vector3 spawnPosition;
		spawnPosition = default;
		spawnPosition.y = 7;
		spawnPosition.z = 0;
		UIManager.Instance.ShowPanelEffectWintersFreeze();
		for(int i = 0; i < WinterFreezeObjClone.Length; i++)
		{
			// Each drop waits 0.1 to 0.5 seconds, so the twenty take about 2 to 10 seconds before
			// the final 3-second wait.
			yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));			
			spawnPosition.x = Random.Range(limitSpawnPositionLeft, limitSpawnPositionRight);
			WinterFreezeObjClone[i] = Instantiate(WintersFreezeObj[Random.Range(0, WintersFreezeObj.Length)], spawnPosition, transform.rotation);
			Destroy(WinterFreezeObjClone[i], 3f);
		}
		yield return new WaitForSeconds(3f);
		UIManager.Instance.HidePanelEffectWintersFreeze();
	}

	void ShowHideSkill() 
	{
		if (timer > CoolDown && !UIManager.Instance.isPause)
		{
			UIManager.Instance.ShowButtonWintersFreeze();
		}
		// At timer exactly equal to CoolDown the button keeps whatever state it had.
		if (timer < CoolDown)
		{
			UIManager.Instance.HideButtonWintersFreeze();
		}
	}
}
