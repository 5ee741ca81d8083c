/*
 * Shows an enemy's bestiary entry. Each frame, any non-empty PlayerPrefs value stored under this
 * object's name marks the enemy as detected and restores its icon colours. On hover, the entry
 * hides every panel in Enemy, shows EnemyDetected, and fills the three texts from that stored
 * value or from placeholders.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EnemyDetectedControl : MonoBehaviour, IPointerEnterHandler
{
	public bool isDetected;
	public GameObject[] Enemy;
	public GameObject EnemyDetected;
	public Text TextNameEnemy;
	public Text TextEnemyHealth;	
	public Text TextEnemyDamage;

	Color defaultColor;

	void Start() 
	{
		defaultColor = new Color(1, 1, 1, 1);
	}

	void Update() 
	{
		DetectEnemy();
	}

	void DetectEnemy() 
	{
		string UnLock = PlayerPrefs.GetString(gameObject.name);
		if (UnLock != string.Empty)
		{
			gameObject.GetComponent<Image>().color = defaultColor;
			EnemyDetected.GetComponent<Image>().color = defaultColor;
			isDetected = true;
		} else 
		{
			isDetected = false;
		}
	}

	public void OnPointerEnter(PointerEventData eventData) 
	{
		for(int i = 0; i < Enemy.Length; i++)
		{
			Enemy[i].SetActive(false);
		}
		EnemyDetected.SetActive(true);
		if (isDetected)
		{
			// The stored value must hold name, health and damage separated by single spaces, so
			// "Orc 100 5" splits into indexes 0 to 2.
			string[] EnemyDetailInfo = PlayerPrefs.GetString(gameObject.name).Split(' ');
			TextNameEnemy.text = EnemyDetailInfo[0];
			TextEnemyHealth.text = EnemyDetailInfo[1];
			TextEnemyDamage.text = EnemyDetailInfo[2];
		} else 
		{
			TextNameEnemy.text = "Data Not Available";
			TextEnemyHealth.text = "???";
			TextEnemyDamage.text = "???";
		}
	}
}
