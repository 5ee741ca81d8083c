/*
 * Runs one level session as a singleton reached through Instance. Awake places the tower for the
 * screen shape, and Start loads coins, level and XP from PlayerPrefs. Update then runs, in order:
 * level up, victory check, fight timer, touch cursor, touch-to-world mapping and potion pickup.
 * Enemy deaths feed it by raising Current_XP and CountEnemyDieToDropItems, which LevelUp and the
 * potion drop check consume.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public TalentTreeManager         talentTree;
	public LevelManager              LvManager;
	public int                       LevelCharacter;
	public int[]                     XP_ToLevelUp;
	public int[]                     DropRate;
	public int                       Current_XP;
	public int                       Coin;
	public int                       CountEnemyDieToDropItems;
	public const int                 PotionAddBlood = 30;
	public float[]                   TimeToGetStar;
	public bool                      isVictory;
	public bool                      IsFight;
	public GameObject                Tower;
	public GameObject                Cursor;
	public Vector3                   PositionTowerScreen_16x9;
	public Vector3                   PositionTowerScreen_3x2;
	public Vector3                   touchPosition;
	public static GameManager        instance = null;
	private TowerHealth              healthTower;
	private float                    timer; 
	private GameObject               CursorClone;                                
	public static GameManager Instance {
		get { return instance; }
	}
    
	void Awake ()
	{
		// Only the first GameManager becomes Instance. A later one still runs its own Awake and
		// Update.
		if (instance == null) {
			instance = this;
		}

		// The aspect test is exact: 960x640 gives 1.5 and uses the 3x2 position, while 1920x1080
		// or any other ratio uses the 16x9 one.
		if ((float)Screen.width / Screen.height == 1.5f) {
			Tower.transform.position = PositionTowerScreen_3x2;
		} else {
			Tower.transform.position = PositionTowerScreen_16x9;
		}
	}

	void Start ()
	{
		timer                    = 0;
		healthTower              = Tower.GetComponent<TowerHealth> ();
		Coin                     = PlayerPrefs.GetInt ("Coin");
		UIManager.Instance.SetTextCoin (Coin);
		// On first launch this saves level 1, and the read of LevelCharacter below picks it up.
		SetLevelCharacterFirstStart ();
		Current_XP               = PlayerPrefs.GetInt ("CurrentXP");
		LevelCharacter           = PlayerPrefs.GetInt ("LevelCharacter");
		UIManager.Instance.UpdateSlideXP (Current_XP, XP_ToLevelUp [LevelCharacter], LevelCharacter);
		CountEnemyDieToDropItems = 0;
	}
	
	void Update ()
	{
		LevelUp ();
		Victory ();
		TimeToFight ();
		CurserControl ();
		UpdateTouchPosition ();
		GetItem ();
	}

	void SetLevelCharacterFirstStart ()
	{
		if (PlayerPrefs.GetInt ("LevelCharacter") == 0) {
			LevelCharacter = 1;
			PlayerPrefs.SetInt ("LevelCharacter", LevelCharacter);
			UIManager.Instance.UpdateSlideXP (Current_XP, XP_ToLevelUp [LevelCharacter], LevelCharacter);
		} 
	}
    
	void LevelUp ()
	{
		// XP does not carry over. Reaching the threshold sets XP to 0 and adds one level and one
		// talent point; with XP_ToLevelUp[1] at 5, the fifth kill moves the player to level 2.
		// XP_ToLevelUp needs an entry for each level reached.
		if (Current_XP >= XP_ToLevelUp [LevelCharacter]) {
			AudioManager.Instance.PlayLevelUpAudio ();
			LevelCharacter++;
			PlayerPrefs.SetInt ("LevelCharacter", LevelCharacter);
			Current_XP = 0;
			PlayerPrefs.SetInt ("CurrentXP", Current_XP);
			UIManager.Instance.UpdateSlideXP (Current_XP, XP_ToLevelUp [LevelCharacter], LevelCharacter);
			int PointsTalent = PlayerPrefs.GetInt ("PointsTalent");
			PointsTalent++;
			PlayerPrefs.SetInt ("PointsTalent", PointsTalent);
			UIManager.Instance.SetTextTalentPoints (PointsTalent);
			StartCoroutine (UIManager.Instance.ShowLevelUp ());
		}
	}

	void Victory ()
	{
		// Victory needs a running timescale, no enemy left, the spawner reporting done, no earlier
		// victory, and the fight timer past the total spawn time. It happens once, since isVictory
		// then stays true.
		if (Time.timeScale != 0 && FindObjectOfType<BaseEnemyHealth> () == null && FindObjectOfType<SpawnerEnemys> ().isCompletedSpawn && isVictory == false && timer >= UIManager.Instance.TotalTimeSpawnAllEnemy) {
			UIManager.Instance.isPause = true;
			AudioManager.Instance.PlayAudioVictory ();
			UIManager.Instance.ShowPaneNotificationComplete ();
			int starAmoutGet   = 0;
			isVictory          = true;
			IsFight            = false;
			// Stars come from the fight time: with TimeToGetStar 60, 120, 180, a 90-second fight
			// gets 2 stars and a 200-second one gets 0.
			if (timer < TimeToGetStar [0]) {
				starAmoutGet = 3;
			}           
			if (timer < TimeToGetStar [1] && timer > TimeToGetStar [0]) {
				starAmoutGet = 2;
			}
			if (timer < TimeToGetStar [2] && timer > TimeToGetStar [1]) {
				starAmoutGet = 1;
			}
			int lvl = UIManager.Instance.CurrentLevel + 1;
			// The saved star count per level only ever rises.
			if (starAmoutGet > PlayerPrefs.GetInt ("Level" + lvl.ToString ())) {
				PlayerPrefs.SetInt ("Level" + lvl.ToString (), starAmoutGet);
			}

			// 1800 seconds is the 30 minutes in the achievement text.
			if (timer >= 1800) {
				PlayerPrefs.SetString ("Achievement2", "Survive 30 minutes in Survivals Mode");
			}
			StartCoroutine (UIManager.Instance.ShowPanelVictory (starAmoutGet));
		}
	}

	public void TimeToFight ()
	{
		if (IsFight & UIManager.Instance.isPause == false) {
			timer += Time.deltaTime;
		}
	}

	public void CurserControl ()
	{
		// Update calls UpdateTouchPosition after this method, so the cursor uses the previous
		// frame's touch position.
		if (IsFight == true && Time.timeScale != 0 && UIManager.Instance.isPause == false && Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				CursorClone = Instantiate (Cursor, touchPosition, transform.rotation);
			}

			if (touch.phase == TouchPhase.Moved && CursorClone != null) {
				CursorClone.transform.position = touchPosition;
			}
			if (touch.phase == TouchPhase.Ended) {
				Destroy (CursorClone);
			}
		}

	}

	void UpdateTouchPosition ()
	{
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (UIManager.Instance.IsPointerOverUIObject () == false) {
				// Maps the screen onto a 16 by 10 world area starting at (-7.5, -4.5), so the
				// centre of a 1920x1080 screen gives (0.5, 0.5). Over UI, the old value is kept.
				touchPosition = new Vector3 (-7.5f + 16 * touch.position.x / Screen.width, -4.5f + 10 * touch.position.y / Screen.height, 0);
			}
		}
	}

	void GetItem ()
	{
		// Potions are picked with the first touch, or with the mouse when there is no touch. A
		// zero-direction raycast returns the collider under the point.
		if (isVictory == false && IsFight) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					Vector2 touchPos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
					RaycastHit2D hit = Physics2D.Raycast (touchPos, Vector2.zero);
					if (hit.collider != null && hit.collider.gameObject.tag == "Potion") {
						// Heals by 30 but never past the maximum: at max 100, 65 becomes 95 and 80
						// becomes 100.
						if (healthTower.CurrentHealth < healthTower.MaxHealth - PotionAddBlood) {
							healthTower.CurrentHealth += PotionAddBlood;
							UIManager.Instance.UpdateSliderHealth (healthTower.CurrentHealth, healthTower.MaxHealth);
						}
						else {
							healthTower.CurrentHealth = healthTower.MaxHealth;
							UIManager.Instance.UpdateSliderHealth (healthTower.CurrentHealth, healthTower.MaxHealth);
						}
						healthTower.PlayParticlePlusBlood ();
						AudioManager.Instance.PlayPotionPicupAudio ();
						Destroy (hit.collider.gameObject);
					}                               
				}
			}
			else if (Input.GetMouseButtonDown (0)) {
				Vector2 touchPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				RaycastHit2D hit = Physics2D.Raycast (touchPos, Vector2.zero);
				if (hit.collider != null && hit.collider.gameObject.tag == "Potion") {
					if (healthTower.CurrentHealth < healthTower.MaxHealth - PotionAddBlood) {
						healthTower.CurrentHealth += PotionAddBlood;
						UIManager.Instance.UpdateSliderHealth (healthTower.CurrentHealth, healthTower.MaxHealth);
					}
					else {
						healthTower.CurrentHealth = healthTower.MaxHealth;
						UIManager.Instance.UpdateSliderHealth (healthTower.CurrentHealth, healthTower.MaxHealth);
					}
					healthTower.PlayParticlePlusBlood ();
					AudioManager.Instance.PlayPotionPicupAudio ();
					Destroy (hit.collider.gameObject);
				}
			}  
		}
	}

	/// <summary>
	/// Returns how many kills are needed between potion drops on the current level.
	/// </summary>
	public int DropItemsRate ()
	{
		return 100 - DropRate [UIManager.Instance.CurrentLevel];
	}

	public void BonusCoin (int _coin)
	{
		Coin += _coin;
		PlayerPrefs.SetInt ("Coin", Coin);
		UIManager.Instance.SetTextCoin (Coin);
	}

	public bool isTowerFall ()
	{
		if (healthTower.CurrentHealth <= 0)
			return true;
		return false;
	}

}
