/*
 * Shows a medal. Each frame, a non-empty PlayerPrefs value under the object's name unlocks it and
 * turns its image white. On hover, it writes the medal's name and info into the shared texts and
 * colours the name blue when unlocked, red when not.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Achievement : MonoBehaviour, IPointerEnterHandler
{	
	public bool isUnlock;
	public Text TextNameMedals;
	public Text TextInfoMedals;
	public string StringMedalsName;
	public string StringMedalsInfo;

	void Update() 
	{
		UnlockMedals();
	}

	void UnlockMedals() 
	{
		if (PlayerPrefs.GetString(gameObject.name) != string.Empty)
		{
			isUnlock = true;
			gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);		
		} else 
		{		
			isUnlock = false;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) 
	{
		TextNameMedals.text = StringMedalsName;
		TextInfoMedals.text = StringMedalsInfo;
		if (isUnlock)
		{						
			TextNameMedals.color = Color.blue;
			TextInfoMedals.color = Color.white;
		} else 
		{
			TextNameMedals.color = Color.red;
			TextInfoMedals.color = Color.white;
		}
	}	
}
