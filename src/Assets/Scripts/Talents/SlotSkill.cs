/*
 * Skill slot that takes a dropped skill button only while empty. On Start it restores saved
 * placement: for each skill it reads that skill's PlayerPrefs key and re-parents the button here
 * when the stored value equals this slot's name. DragHandeler writes those values after a drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SlotSkill : MonoBehaviour, IDropHandler 
{
	public GameObject SkillFireBall;
	public GameObject SkillFrigidBlast;
	public GameObject SkillIceShard;
	public GameObject SkillWinterFreeze;
	public GameObject SkillWallOfFire;	
	public GameObject SkillHellFire;	
	public GameObject SkillPlagueBane;
	public GameObject SkillGargoyle;
	public GameObject SkillArmyUndead;	
	
	void Start() 
	{
		// Each key is the name DragHandeler saves under, and the value is the slot name the button
		// was dropped on.
		if (PlayerPrefs.GetString("SkillFireBall") == gameObject.name)
		{
			SkillFireBall.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillFridBlast") == gameObject.name)
		{
			SkillFrigidBlast.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillWinterFreeze") == gameObject.name)
		{
			SkillWinterFreeze.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillWallOfFire") == gameObject.name)
		{
			SkillWallOfFire.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillHellFire") == gameObject.name)
		{
			SkillHellFire.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillPlagueBane") == gameObject.name)
		{
			SkillPlagueBane.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillGargoyle") == gameObject.name)
		{
			SkillGargoyle.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillArmyUndead") == gameObject.name)
		{
			SkillArmyUndead.transform.SetParent(transform);
		}
		if (PlayerPrefs.GetString("SkillIceShard") == gameObject.name)
		{
			SkillIceShard.transform.SetParent(transform);
		}
	}

	/// <summary>
	/// Returns the first child as the slotted skill, or null when the slot has no children.
	/// </summary>
	public GameObject item
 	{
		get{
			if(transform.childCount > 0)
			{
				return transform.GetChild(0).gameObject;
  			}
			
			return null;
		}
 	}

	public void OnDrop(PointerEventData eventData) 
	{
		// An occupied slot ignores the drop, so the button keeps its old parent and end drag snaps
		// it back to its start position.
		if(!item) 
		{
			DragHandeler.ItemBeingDragged.transform.SetParent(transform);			
		}
	}	
}
