/*
 * Holds an enemy's health and everything that follows a kill. TakeDamage scales the HP bar and
 * calls the virtual EnemyDie once health drops to zero or below. EnemyDie pays XP, coins and kill
 * counts into PlayerPrefs and the managers, then starts death effects that end in a potion drop
 * check. The drop counter lives on GameManager and is shared by all enemies.
 */
using UnityEngine;
using System.Collections;

public class BaseEnemyHealth : MonoBehaviour
{
	public int             MaxHealth;
	public int             CurrentHealth;
	public int             GetCoin;
	public Transform       Body;
	public GameObject      FX_DeathBurst;
	public GameObject      Coin_FX_Particale;
	public GameObject      FX_Blood;
	public GameObject      ObjectPotion;
	public GameObject      HPBar;
	public GameObject      HPBackground;
	private Animator       animatorEnemy;

	void Start ()
	{
		animatorEnemy = GetComponent<Animator> ();
		CurrentHealth = MaxHealth;
		HPBar.transform.localScale = new Vector3 (1, 1, 1);
	}

	void Update ()
	{
		SetLayer ();
	}

	public void TakeDamage (int _damage)
	{
		// Damage is ignored once health is gone, so a second hit cannot call EnemyDie again.
		if (CurrentHealth > 0) {
			CurrentHealth -= _damage;
			// The float cast keeps the ratio fractional: 30 of 100 health gives a bar 0.3 wide.
			HPBar.transform.localScale = new Vector3 ((float)CurrentHealth / MaxHealth, 1, 1);
			PlayEffectBlood ();
			// Overkill goes negative, e.g. 10 health taking 25 becomes -15, but the bar is zeroed
			// and hidden right after EnemyDie runs.
			if (CurrentHealth <= 0) {
				EnemyDie ();
				HPBar.transform.localScale = new Vector3 (0, 0, 0);
				HPBar.SetActive (false);
				HPBackground.SetActive (false);
			}
		}
	}

	public virtual void EnemyDie ()
	{
		//Take Experience 
		GameManager.Instance.Current_XP++;
		PlayerPrefs.SetInt ("CurrentXP", GameManager.Instance.Current_XP);
		UIManager.Instance.UpdateSlideXP (GameManager.Instance.Current_XP, GameManager.Instance.XP_ToLevelUp [GameManager.Instance.LevelCharacter], GameManager.Instance.LevelCharacter);
        
		//Take Coin
		int CoinSave = PlayerPrefs.GetInt ("Coin");
		CoinSave += GetCoin;
		PlayerPrefs.SetInt ("Coin", CoinSave);
		UIManager.Instance.SetTextCoin (CoinSave);
		AudioManager.Instance.PlayAudioGetCoin ();
        
		//Check Achivement
		int CountEnemyDie           = PlayerPrefs.GetInt ("CountEnemyDie");
		CountEnemyDie++;
		PlayerPrefs.SetInt ("CountEnemyDie", CountEnemyDie);
		GameManager.Instance.CountEnemyDieToDropItems++;
		if (CountEnemyDie >= 10) {
			PlayerPrefs.SetString ("Achievement3", "Stop a total of 10 enemies");
		}

		if (CountEnemyDie >= 200) {
			PlayerPrefs.SetString ("Achievement5", "Kill 200 enemy");
		}

		//Die 
		animatorEnemy.SetTrigger ("Die");
		StartCoroutine (PlayEffectDie ());

	}

	IEnumerator PlayEffectDie ()
	{
		GameObject CoinClone = Instantiate (Coin_FX_Particale, Body.position, transform.rotation);
		Destroy (CoinClone, 3);
		// The 0.9 s wait fits inside the one-second Destroy used by the subclasses, so the burst
		// and the drop check still run before the object is removed.
		yield return new WaitForSeconds (0.9f);
        
		GameObject DeathBurstClone = Instantiate (FX_DeathBurst, transform.position, transform.rotation);
		Destroy (DeathBurstClone, 1);
		AudioManager.Instance.PlayEnemyBurstAudio ();
		DropItems ();
        
        
	}

	private void PlayEffectBlood ()
	{
		GameObject BloodClone = Instantiate (FX_Blood, Body.position, transform.rotation);
		Destroy (BloodClone, 1);
	}

	private void DropItems ()
	{
        
		// DropItemsRate is the kill count needed: with DropRate 80 for the level, every 20th kill
		// drops a potion and the counter starts over.
		if (GameManager.Instance.CountEnemyDieToDropItems >= GameManager.Instance.DropItemsRate ()) {
			GameManager.Instance.CountEnemyDieToDropItems = 0;
			GameObject PotionClone = Instantiate (ObjectPotion, transform.position, transform.rotation);
			PotionClone.GetComponent<SpriteRenderer> ().sortingOrder = (int)Mathf.Abs (transform.position.y * 100);
			Destroy (PotionClone, 5);
		}
	}

	private void SetLayer ()
	{
		if (CurrentHealth > 0) {
			HPBar.GetComponent<SpriteRenderer> ().sortingOrder = (int)Mathf.Abs (transform.position.y * 100);
			// The background sits one order below the bar so the bar is drawn over it.
			HPBackground.GetComponent<SpriteRenderer> ().sortingOrder = (int)Mathf.Abs (transform.position.y * 100) - 1;
		}
	}
}
