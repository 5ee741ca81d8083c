/*
 * Lets a skill button be dragged onto a slot. Begin drag records where the button was, stops it
 * blocking raycasts so the slot underneath receives the drop, and hides tutorial hand hints. End
 * drag snaps it back and saves its parent's name under its own name, which SlotSkill reads on
 * Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandeler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public bool isLock;
	/// <summary>
	/// Shared by all instances; set on begin drag and cleared on end drag, and SlotSkill re-parents
	/// it on drop.
	/// </summary>
	public static GameObject ItemBeingDragged;	

	Vector3 startPosition;
	Transform startParent;

	void Update() 
	{
		Lock();
	}

	void Lock() 
	{
		if (isLock)
		{
			// Disabling the component stops drag events, and nothing here re-enables it.
			gameObject.GetComponent<DragHandeler>().enabled = false;
		}
	}

	public void OnBeginDrag(PointerEventData eventData) //	Drag Button Skill
	{
		AudioManager.Instance.PlayPickUp();
		ItemBeingDragged = gameObject;
		startPosition = transform.position;
		startParent = transform.parent;
		GetComponent<CanvasGroup>().blocksRaycasts = false;		
		if (PlayerPrefs.GetString("FirstStart") != "false")
		{
			StartCoroutine(UIManager.Instance.PlayEffectSlotSkill());
			UIManager.Instance.HideHandDrag(UIManager.Instance.HandDragButtonFireBall);
		}
		
		int levelCharacter = PlayerPrefs.GetInt("LevelCharacter");
		
		if (levelCharacter == 2)
		{
			UIManager.Instance.HideHandDrag(UIManager.Instance.HandDragButtonIceFrigidBlast);
		}
		
		if (levelCharacter == 3)
		{
			UIManager.Instance.HideHandDrag(UIManager.Instance.HandDragButtonPlagueBase);
		}
	}

	public void OnDrag(PointerEventData eventData) 
	{
		transform.position = Input.mousePosition;
	}
 
	public virtual void OnEndDrag(PointerEventData eventData) //	Drop Button Skill 
	{
		AudioManager.Instance.PlayUiDropAudio();
		ItemBeingDragged = null;
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		transform.position = startPosition;		
		// A slot's OnDrop has already re-parented the button by now, so the saved name is the slot
		// it landed in.
		PlayerPrefs.SetString(gameObject.name, transform.parent.name);	//	Save
	}
}
