/*
 * Talent node that spends points. Start loads its level from PlayerPrefs keyed by the object's
 * name, and each frame a level above 0 unlocks it and sets its colour. A click moves one point
 * from "PointsTalent" into this talent, up to level 3, saving both values and updating the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class ClickHandler : MonoBehaviour, IPointerClickHandler
{
	public int LevelSkill;
	public bool isLock;
	public Text textLevel;
	public Color defaultColor;
	public Color blurEffectColor;

	void Start()  
	{
		LevelSkill = LoadLevelSkill(gameObject.name);
	}

	void Update() 
	{
		ShowSkill();
		UnLock();
	}

	void UnLock() 
	{
		// Only unlocks; nothing here sets isLock back to true, so the inspector value matters only
		// while the level is 0.
		if (LevelSkill > 0)
		{
			isLock = false;
			textLevel.text = LevelSkill.ToString() + "/3";
			textLevel.color = Color.yellow;
		}
	}

	void ShowSkill() 
	{
		if (!isLock)
		{
			GetComponent<Image>().color = defaultColor;
		} else 
		{
			GetComponent<Image>().color = blurEffectColor;
		}
	}

	void SavelevelSkill(string _nameObject) 
	{
		PlayerPrefs.SetInt(_nameObject, LevelSkill);
	}

	int LoadLevelSkill (string _nameObject) 
	{
		return PlayerPrefs.GetInt (_nameObject);
	}
	
	public void OnPointerClick(PointerEventData eventData) 
	{
		int pointsTalent = PlayerPrefs.GetInt("PointsTalent");
		// With 2 points at level 2, a click leaves 1 point and level 3; later clicks do nothing.
		if (!isLock && LevelSkill < 3 && pointsTalent > 0)
		{
			AudioManager.Instance.PlayClickAudio();
			pointsTalent--;
			PlayerPrefs.SetInt("PointsTalent", pointsTalent);
			UIManager.Instance.SetTextTalentPoints(pointsTalent);
			LevelSkill++;
			SavelevelSkill(gameObject.name);
			textLevel.text = LevelSkill.ToString() + "/3";
			textLevel.color = Color.yellow;
		}
	}
}
