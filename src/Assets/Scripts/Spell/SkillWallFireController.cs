/*
 * Casts a wall-of-fire spell on the street left of this object, at the touch point through
 * RecallWallFire or at the mouse when R is pressed. Both paths share one cooldown timer and snap
 * the target to the street's top edge. Both then start a coroutine that drops thirteen fire clones
 * diagonally, and the skill button follows the same timer each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SkillWallFireController : MonoBehaviour
{
	public float CoolDown;	
	public GameObject FireObject;
	
	/// <summary>
	/// Seconds since the last cast; Start sets it to CoolDown so the spell is ready at once.
	/// </summary>
	float timer = default;
	Vector3 target;
	/// <summary>
	/// Street bounds in world y; a cast is accepted only strictly between them.
	/// </summary>
	const float limitUpStreet = -0.6f;
	const float limitDownStreet = -4.5f;

	void Start() 
	{
		timer = CoolDown;
	}

	void Update() 
	{
		timer += Time.deltaTime;
		RecallWallFireByKey();
		ShowHideSkillFireWall();
	}

	public void RecallWallFire() 
	{
		Vector3 position = GameManager.Instance.touchPosition;

		if (position.x <= transform.position.x && position.y < limitUpStreet && position.y > limitDownStreet && !UIManager.Instance.isPause)
		{
			if (GameManager.Instance.IsFight && !GameManager.Instance.isVictory)
			{
				if (timer > CoolDown && !GameManager.Instance.isTowerFall())
				{
					AudioManager.Instance.PlaySpellWallOfFireAudio();	//	Audio
					timer = default;
					target = position;
					target.z = default;
					// Whatever y was clicked, the wall starts at the top edge and 1.5 left, so a
					// touch at (2, -3) starts it at (0.5, -0.6, 0).
					target.y = limitUpStreet;
					target.x -= 1.5f;
					StartCoroutine(SpawnFireWall());	
				}
			}
		}
	}

	void RecallWallFireByKey() 
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		if (pos.x <= transform.position.x && pos.y < limitUpStreet && pos.y > limitDownStreet && !UIManager.Instance.isPause)
		{
			if (GameManager.Instance.IsFight && !GameManager.Instance.isVictory)
			{
				if (timer > CoolDown && Input.GetKeyDown(KeyCode.R) && !GameManager.Instance.isTowerFall())
				{
					AudioManager.Instance.PlaySpellWallOfFireAudio();	//	Audio
					timer = default;
					target = pos;
					target.z = default;
					target.y = limitUpStreet;
					target.x -= 1.5f;
					StartCoroutine(SpawnFireWall());	
				}
			}
		}
	}

	void ShowHideSkillFireWall() 
	{
		if (timer > CoolDown && !UIManager.Instance.isPause)
		{
			UIManager.Instance.ShowButtonSkillFireWall();
		}
		// When timer equals CoolDown exactly neither branch runs, so the button keeps its previous
		// state.
		if (timer < CoolDown)
		{
			UIManager.Instance.HideButtonSkillFireWall();
		}
	}

	IEnumerator SpawnFireWall() 
	{
		// Each step moves 0.3 down and 0.2 right before spawning, so from (0.5, -0.6) the clones
		// run from (0.7, -0.9) to (3.1, -4.5), 0.1 seconds apart, each lasting 3 seconds.
		for(int i = 0; i < 13f; i++)
		{
			target.y += -0.3f;
			target.x += 0.2f;
			yield return new WaitForSeconds(0.1f);
			GameObject FireObjClone = Instantiate(FireObject, target, transform.rotation);
			Destroy(FireObjClone, 3f);
		}
	}
}
