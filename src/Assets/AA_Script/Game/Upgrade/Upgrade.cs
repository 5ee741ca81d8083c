/*
 * Runs a shop for four saved upgrade tracks: tower health, arrow damage, shooting speed and skill
 * damage. Each track's level and the stat it raises are kept in PlayerPrefs. Each buy handler
 * reads the coins and the track's level, charges Coins_ToUpgrade at that level's index, raises the
 * stat, saves it and increments the level. With too few coins it opens the bonus-coin UI instead.
 * Update redraws the level indicators from PlayerPrefs every frame, OnClickResetUpgrade refunds
 * every level and restores the default stats, and a separate handler clears talent keys and
 * reloads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Upgrade : MonoBehaviour
{
    /// <summary>
    /// Level indicators for one track, in order; when the track's level is n, Update switches on
    /// the first n of them.
    /// </summary>
    public GameObject[] TowerUnitPlus;
    public GameObject[] LongbowUnitPlus;
    public GameObject[] ArrowUnitPlus;
    public GameObject[] SkillUnitPlus;

    /// <summary>
    /// Price table shared by all four tracks, indexed by a track's current level, so the next
    /// purchase costs Coins_ToUpgrade[level].
    /// </summary>
    public int[] Coins_ToUpgrade;
    /// <summary>
    /// The coin count and the track levels are reread from PlayerPrefs in every handler that uses
    /// them, so these fields only hold the values from the last click.
    /// </summary>
    int CurrentCoin;
     int unitTower, unitArrow, unitSpeed, unitSkillDamage;

    TowerHealth towerHealth;
    Shooting shootArrow;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once here; the tower upgrade and the reset both write to this component, so it
        // must exist in the scene before those buttons are pressed.
        towerHealth = FindObjectOfType<TowerHealth>();
    }

    // Update is called once per frame
    void Update()
    {
        // Each argument pair links an indicator array to the PlayerPrefs key that counts its
        // level.
        UpdateUnit(TowerUnitPlus, "UnitTower");
        UpdateUnit(LongbowUnitPlus, "UnitSpeed");
        UpdateUnit(ArrowUnitPlus, "UnitArrow");
        UpdateUnit(SkillUnitPlus, "UnitSkillDamage");

        // Sees only the levels cached by the most recent click handlers, not values read this
        // frame.
        UnlockAchievement6(unitTower, unitArrow, unitSpeed, unitSkillDamage);
    }

    /// <summary>
    /// Only switches indicators on; it never turns any off, which is why the reset deactivates them
    /// itself. A level of 3 lights elements 0, 1 and 2.
    /// </summary>
    void UpdateUnit(GameObject[] _unitPlus, string _unitName)
    {
        int unit = PlayerPrefs.GetInt(_unitName);

        for (int i = 0; i < unit; i++)
        {
            _unitPlus[i].SetActive(true);
        }
    }

    public void OnClickButtonUpgradeTower()
    {
        CurrentCoin = PlayerPrefs.GetInt("Coin");
        unitTower = PlayerPrefs.GetInt("UnitTower");
        if (CurrentCoin >= Coins_ToUpgrade[unitTower])
        {
            AudioManager.Instance.PlayUpgradeAudio();

            // Each level adds 25 max health, so from the base of 100, three purchases give 175.
            // The tower is also fully healed to the new maximum.
            towerHealth.MaxHealth +=25;
            PlayerPrefs.SetInt("TowerHealth", towerHealth.MaxHealth);
            towerHealth.CurrentHealth = towerHealth.MaxHealth;
            UIManager.Instance.UpdateSliderHealth(towerHealth.CurrentHealth, towerHealth.MaxHealth);

            // The coins are spent only after the stat is saved, and the level increments last, so
            // the price is always read at the level before the purchase.
            CurrentCoin -= Coins_ToUpgrade[unitTower];
            PlayerPrefs.SetInt("Coin", CurrentCoin);
            UIManager.Instance.SetTextCoin(CurrentCoin);

            unitTower++;
            PlayerPrefs.SetInt("UnitTower", unitTower);

        }
        else
        {
            // When there are not enough coins, the player is sent to the bonus-coin offer instead
            // of getting an upgrade.
            UIManager.Instance.OnClickBonusCoin();
            AudioManager.Instance.PlayUiOpenAudio();
        }
    }

    public void OnClickResetUpgrade()
    {
        AudioManager.Instance.PlayResetAudio();

        CurrentCoin = PlayerPrefs.GetInt("Coin");
        unitTower = PlayerPrefs.GetInt("UnitTower");
        // The refund adds back the price of each level bought, using the same table as the
        // purchases. For example, with prices {100, 200, ...} and a tower level of 2, the refund
        // is 100 + 200 = 300 coins.
        for (int i = 0; i < unitTower; i++)
        {
            CurrentCoin += Coins_ToUpgrade[i];
            TowerUnitPlus[i].SetActive(false);
        }
        unitTower = 0;
        PlayerPrefs.SetInt("UnitTower", unitTower);

        // Restores the base tower health to 100, the same base the +25 steps in the tower upgrade
        // build on.
        towerHealth.MaxHealth = 100;
        towerHealth.CurrentHealth = towerHealth.MaxHealth;
        UIManager.Instance.UpdateSliderHealth(towerHealth.CurrentHealth, towerHealth.MaxHealth);
        PlayerPrefs.SetInt("TowerHealth", 100);


        unitArrow = PlayerPrefs.GetInt("UnitArrow");
        for (int i = 0; i < unitArrow; i++)
        {
            CurrentCoin += Coins_ToUpgrade[i];
            ArrowUnitPlus[i].SetActive(false);
        }
        unitArrow = 0;
        PlayerPrefs.SetInt("UnitArrow", unitArrow);
        PlayerPrefs.SetInt("ArrowDamage", ArrowController.defaultDamage);

        unitSpeed = PlayerPrefs.GetInt("UnitSpeed");
        for (int i = 0; i < unitSpeed; i++)
        {
            CurrentCoin += Coins_ToUpgrade[i];
            LongbowUnitPlus[i].SetActive(false);
        }
        unitSpeed = 0;
        PlayerPrefs.SetInt("UnitSpeed", unitSpeed);
        // A shooting speed of 1 is the base that each speed level raises by 0.1.
        PlayerPrefs.SetFloat("SpeedShoot", 1);

        unitSkillDamage = PlayerPrefs.GetInt("UnitSkillDamage");
        for (int i = 0; i < unitSkillDamage; i++)
        {
            CurrentCoin += Coins_ToUpgrade[i];
            SkillUnitPlus[i].SetActive(false);
        }
        unitSkillDamage = 0;
        PlayerPrefs.SetInt("UnitSkillDamage", unitSkillDamage);
        PlayerPrefs.SetInt("FrigidBlastDamage", FrigidBlastAttackEnemy.defaultDamage);
        PlayerPrefs.SetInt("DamageSkill", SkillAttackEnemy.defaultDamage);

        // The coins are saved once, after all four refunds have been added.
        PlayerPrefs.SetInt("Coin", CurrentCoin);
        UIManager.Instance.SetTextCoin(CurrentCoin);
    }

    public void OnClickResetTalent()
    {
        AudioManager.Instance.PlayResetAudio();

        // Clears every talent and skill unlock key, then gives back one talent point per character
        // level.
        PlayerPrefs.DeleteKey("Fire");
        PlayerPrefs.DeleteKey("Ice");
        PlayerPrefs.DeleteKey("Unholy");

        PlayerPrefs.DeleteKey("WallOfFire");
        PlayerPrefs.DeleteKey("Fireball");
        PlayerPrefs.DeleteKey("Blaze");
        PlayerPrefs.DeleteKey("Health");
        PlayerPrefs.DeleteKey("Flamebound");
        PlayerPrefs.DeleteKey("Windfire");
        PlayerPrefs.DeleteKey("Hellfire");
        PlayerPrefs.DeleteKey("Cambusion");
        PlayerPrefs.DeleteKey("Pyromancer");
        PlayerPrefs.DeleteKey("FrigitBlast");
        PlayerPrefs.DeleteKey("Permafrost");
        PlayerPrefs.DeleteKey("Crystallize");
        PlayerPrefs.DeleteKey("Ice_Shard");
        PlayerPrefs.DeleteKey("BitterCold");
        PlayerPrefs.DeleteKey("Icebound");
        PlayerPrefs.DeleteKey("WintersFreeze");
        PlayerPrefs.DeleteKey("Icebreaker");
        PlayerPrefs.DeleteKey("Cryomancer");
        PlayerPrefs.DeleteKey("Plague_Bane");
        PlayerPrefs.DeleteKey("Scourge");
        PlayerPrefs.DeleteKey("Alchemist");
        PlayerPrefs.DeleteKey("SGargoyle");
        PlayerPrefs.DeleteKey("Undying");
        PlayerPrefs.DeleteKey("Plaguebound");
        PlayerPrefs.DeleteKey("ArmyOfUndead");
        PlayerPrefs.DeleteKey("Afflicsion");
        PlayerPrefs.DeleteKey("Necromancer");

        PlayerPrefs.DeleteKey("SkillFridBlast");
        PlayerPrefs.DeleteKey("SkillFireBall");
        PlayerPrefs.DeleteKey("SkillWinterFreeze");
        PlayerPrefs.DeleteKey("SkillHellFire");
        PlayerPrefs.DeleteKey("SkillPlagueBane");
        PlayerPrefs.DeleteKey("SkillGargoyle");
        PlayerPrefs.DeleteKey("SkillArmyUndead");
        PlayerPrefs.DeleteKey("SkillIceShard");
        PlayerPrefs.DeleteKey("SkillWallOfFire");

        int levelCharacter = PlayerPrefs.GetInt("LevelCharacter");
        PlayerPrefs.SetInt("PointsTalent", levelCharacter);

        // Time.timeScale persists across scene loads, so it is set back to 1 here for the reloaded
        // scene.
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    public void OnClickButtonUpgradeArrow()
    {
        CurrentCoin = PlayerPrefs.GetInt("Coin");
        unitArrow = PlayerPrefs.GetInt("UnitArrow");
        if (CurrentCoin >= Coins_ToUpgrade[unitArrow])
        {
            AudioManager.Instance.PlayUpgradeAudio();

            int dmgArrow = PlayerPrefs.GetInt("ArrowDamage");
            // Each arrow level adds 1 damage to the saved value.
            dmgArrow += 1;
            PlayerPrefs.SetInt("ArrowDamage", dmgArrow);

            CurrentCoin -= Coins_ToUpgrade[unitArrow];
            PlayerPrefs.SetInt("Coin", CurrentCoin);
            UIManager.Instance.SetTextCoin(CurrentCoin);

            unitArrow++;
            PlayerPrefs.SetInt("UnitArrow", unitArrow);

        }
        else
        {
            UIManager.Instance.OnClickBonusCoin();
            AudioManager.Instance.PlayUiOpenAudio();
        }
    }

    public void OnClickButtonUpgradeSpeedShoot()
    {
        CurrentCoin = PlayerPrefs.GetInt("Coin");
        unitSpeed = PlayerPrefs.GetInt("UnitSpeed");
        if (CurrentCoin >= Coins_ToUpgrade[unitSpeed])
        {
            AudioManager.Instance.PlayUpgradeAudio();

            float speedShoot = PlayerPrefs.GetFloat("SpeedShoot");
            // Adds 0.1 per level, so from the reset value of 1, three levels give about 1.3.
            speedShoot += 0.1f;
            PlayerPrefs.SetFloat("SpeedShoot", speedShoot);

            CurrentCoin -= Coins_ToUpgrade[unitSpeed];
            PlayerPrefs.SetInt("Coin", CurrentCoin);
            UIManager.Instance.SetTextCoin(CurrentCoin);

            unitSpeed++;
            PlayerPrefs.SetInt("UnitSpeed", unitSpeed);

        }
        else
        {
            UIManager.Instance.OnClickBonusCoin();
            AudioManager.Instance.PlayUiOpenAudio();
        }
    }

    public void OnClickbuttonUpgradeSkillDamage()
    {
        CurrentCoin = PlayerPrefs.GetInt("Coin");
        unitSkillDamage = PlayerPrefs.GetInt("UnitSkillDamage");
        if (CurrentCoin >= Coins_ToUpgrade[unitSkillDamage])
        {
            AudioManager.Instance.PlayUpgradeAudio();

            int frigidBlastDamage = PlayerPrefs.GetInt("FrigidBlastDamage");
            // A single skill level raises both saved skill damages by 2 each.
            frigidBlastDamage += 2;
            PlayerPrefs.SetInt("FrigidBlastDamage", frigidBlastDamage);

            int damageSkill = PlayerPrefs.GetInt("DamageSkill");
            damageSkill += 2;
            PlayerPrefs.SetInt("DamageSkill", damageSkill);

            CurrentCoin -= Coins_ToUpgrade[unitSkillDamage];
            PlayerPrefs.SetInt("Coin", CurrentCoin);
            UIManager.Instance.SetTextCoin(CurrentCoin);

            unitSkillDamage++;
            PlayerPrefs.SetInt("UnitSkillDamage", unitSkillDamage);
        }
        else
        {
            UIManager.Instance.OnClickBonusCoin();
            AudioManager.Instance.PlayUiOpenAudio();
        }
    }

    void UnlockAchievement6(int _unit1, int _unit2, int _unit3, int _unit4)
    {
        // Records the achievement text as soon as any one track's level reaches 9 or more. It is
        // written again on every frame while that holds.
        if (_unit1 >= 9 || _unit2 >= 9 || _unit3 >= 9 || _unit4 >= 9)
        {
            PlayerPrefs.SetString("Achievement6", "Max out  a single Upgrade");
        }
    }

}
