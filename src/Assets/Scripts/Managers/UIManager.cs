/*
 * Drives the game's interface: menu and battle panels, skill buttons, health, XP and coin
 * readouts, staged tutorials, wave notices, victory screens and scene changes. Awake registers the
 * first instance as the shared singleton. Start caches the DragHandeler and TowerHealth components
 * and fades the screen in. Update then polls PlayerPrefs keys such as FirstStart, LevelCharacter
 * and PointsTalent every frame to decide which tutorial hints, badges and wave notices to show.
 * Two controls gate play: the isPause flag stops the player's animator and the wave timer, and
 * Time.timeScale 0 freezes the game while the settings panel or a later-level talent tree is open.
 * Public OnClick methods open or close panels or forward to the skill controllers, and coroutines
 * run the timed fades and pop-ups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene-level UI controller; code in this class reaches the shared copy through the static
/// Instance property.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Used when a fight begins, to select the level to spawn and to read the total spawn time that
    /// paces the five wave notices.
    /// </summary>
    public LevelManager LvManager;

    /// <summary>
    /// Skill controllers; each OnClick skill handler below forwards to exactly one of these with no
    /// further checks.
    /// </summary>
    public ShootingFireBalls FireBall;
    public SpawnerEnemys spawnEnemy;
    public SkillFrigidBlast FrigidBlast;
    public SkillPlagueBaneController PlagueBase;
    public SkillWallFireController FireWall;
    public SkillIceShardController IceShard;
    public SkillHellFireController HellFire;
    public SkillGargoyleController Gargoyle;
    public SkillArmyOfUndead ArmyUndead;
    public SkillWintersFreeze WintersFreeze;
    /// <summary>
    /// Victory stars; ShowPanelVictory hides the first three, then reveals the first _star of them
    /// one per second.
    /// </summary>
    public GameObject[] Star; 
    /// <summary>
    /// Preview stars on the battle panel, set from the saved "Level"+n rating; indexes 0 to 2 are
    /// used.
    /// </summary>
    public GameObject[] StarOfBattle;
    /// <summary>
    /// Index 0 is spawned singly for the first-start tutorial; index 1 is spawned in groups for the
    /// LevelCharacter 2 tutorial.
    /// </summary>
    public GameObject[] EnemyToturial;

    public GameObject Panel_Talent_Tree;
    /// <summary>
    /// Each skill button carries a DragHandeler whose isLock flag decides whether the matching Show
    /// method may re-enable it.
    /// </summary>
    public GameObject ButtonSkillFireBall;
    public GameObject ButtonSkillFrigidBlast;
    public GameObject ButtonSkillPlagueBane;
    public GameObject ButtonSkillFireWall;
    public GameObject ButtonSkillIceShard;
    public GameObject ButtonSkillHellFire;
    public GameObject ButtonSkillGargoyle;
    public GameObject ButtonSkillArmyUndead;
    public GameObject ButtonSkillWintersFreeze;
    public GameObject ButtonSetting;
    public GameObject ButtonRusume;
    public GameObject ButtonSaveAndRetreat;
    public GameObject PanelEffectWintersFreeze;
    public GameObject PanelUpgrade;
    public GameObject PanelSetting;
    public GameObject PanelSelectLevel;
    public GameObject PanelBattle;
    public GameObject PanelVictory;
    public GameObject PanelTallentsTreeSellectLevel;
    public GameObject PanelEffectFadeInFadeOut;
    public GameObject PanelBestiary;
    public GameObject PanelMedals;
    public GameObject PanelBeginFight;
    public GameObject PanelSkill;
    public GameObject PanelToturialTalent;
    public GameObject PanelToturialFireBall;
    public GameObject PanelTotorialIce;
    public GameObject PanelTotorialUnholy;
    public GameObject PanelHideFireTree;
    public GameObject PanelHideUnholyTree;
    public GameObject PanelWorldObjectives;
    public GameObject PanelLevelUp;
    public GameObject PanelNotifWave;
    public GameObject PanelPopUpBonusCoin;
    public GameObject Player;
    public GameObject Background;

    /// <summary>
    /// Tutorial pointers: a click hand is shown first, and the first release or touch while paused
    /// swaps it for the matching drag hand.
    /// </summary>
    public GameObject HandClickTallentTree;
    public GameObject HandClickButtonFireBall;
    public GameObject HandDragButtonFireBall;
    public GameObject HandClickButtonIceFrigidBlast;
    public GameObject HandDragButtonIceFrigidBlast;
    public GameObject HandClickButtonPlagueBase;
    public GameObject HandDragButtonPlagueBase;

    /// <summary>
    /// Flashed on and off by PlayEffectSlotSkill.
    /// </summary>
    public GameObject SlotSkill;
    /// <summary>
    /// Talent point badge; Notification shows it while the saved PointsTalent value is above zero.
    /// </summary>
    public GameObject NotifObj;

    public Slider SliderHealth;
    public Slider SliderXP;

    public Text TextHealthTower;
    public Text TextXP;
    public Text TextCoin;
    public Text TextCoinUpgrade;
    public Text TalentPointsText;
    public Text TextInfoMap;
    public Text TextMapName;
    public Text TextMusicAudio;
    public Text TextSoundAudio;
    public Text TextWorldObject1;
    public Text TextWorldObject2;
    public Text TextWaveInfo;

    public Image ImageMap;

    /// <summary>
    /// defaultColor marks a usable skill button; colorBlurEffect marks a disabled one.
    /// </summary>
    public Color defaultColor;
    public Color colorBlurEffect;

    /// <summary>
    /// Parallel per-level arrays indexed by CurrentLevel, which is the clicked level number minus
    /// one, so each must hold an entry for every level button. SpriteNameMap holds Resources paths
    /// loaded for both the map preview and the scene background.
    /// </summary>
    public string[] TextNameMap;
    public string[] TextInfMap;
    public string[] SpriteNameMap;

    /// <summary>
    /// Objective texts for the battle intro, indexed like the map arrays.
    /// </summary>
    public string[] StringWorldObject1;
    public string[] StringWorldObject2;

    // Public variable
    public int CurrentLevel;
    /// <summary>
    /// Copied from LvManager when a fight begins; ShowEnemyWave divides it by five to time the wave
    /// notices.
    /// </summary>
    public float TotalTimeSpawnAllEnemy;
    /// <summary>
    /// Starts true in Start. While true the player's animator is off, the wave timer does not
    /// advance and the settings button does nothing.
    /// </summary>
    public bool isPause;

    // Private Variables
    private int Level;

    /// <summary>
    /// Filled once in Start, so only DragHandeler components present on active objects at that
    /// moment are toggled; they stay disabled except while the talent tree is open.
    /// </summary>
    DragHandeler[] dragHandeler;
    TowerHealth towerHealth;
    /// <summary>
    /// Seconds of unpaused fight time, summed by ShowEnemyWave.
    /// </summary>
    float timer;
    /// <summary>
    /// One flag per wave notice, so each notice starts once per fight; cleared again when a fight
    /// begins.
    /// </summary>
    bool[] wave;
    /// <summary>
    /// These flags make the LevelCharacter 2 and 3 talent tutorials, and the level 2 enemy spawn on
    /// closing the tree, run at most once per scene load.
    /// </summary>
    bool isToturialSkillIce;
    bool isToturialSkillUnholy;
    bool isSpawnLvOne;

    /// <summary>
    /// Holds the first UIManager to run Awake; later instances never replace it.
    /// </summary>
    public static UIManager instance = null;

    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Only an empty slot is filled, so a second UIManager in the scene leaves the singleton
    /// pointing at the first.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Drag handling stays off until a talent tree opens, and isPause stays true so the player's
    /// animator and the wave timer stay idle until a fight starts.
    /// </summary>
    void Start()
    {
        dragHandeler = FindObjectsOfType<DragHandeler>();
        towerHealth = FindObjectOfType<TowerHealth>();

        OffDragHandeler();
        StartCoroutine(PlayEffectFadeIn());

        isPause = true;
        isToturialSkillIce = false;
        isToturialSkillUnholy = false;
        isSpawnLvOne = false;

        // Initialize array of wave enemy
        wave = new bool[5];
        for (int i = 0; i < 5; i++)
            wave[i] = false;
    }

    /// <summary>
    /// Order matters: EndToturialGame runs after PlayToturialDragSkillFireBall, so once a skill's
    /// unlock key is saved, any hand shown earlier in the same frame is hidden again before
    /// rendering.
    /// </summary>
    void Update()
    {
        UpdateTextSettingAudio("MUSIC", TextMusicAudio);
        UpdateTextSettingAudio("SOUND", TextSoundAudio);
        PlayToturialDragSkillFireBall();
        EndToturialGame();
        PausePlayer();
        ShowEnemyWave();
        Notification();
        TutorialUnlockSkill();
    }

    /// <summary>
    /// Looks up the Animator every frame, so Player must carry one.
    /// </summary>
    void PausePlayer()
    {
        if(isPause)
            Player.GetComponent<Animator>().enabled = false;
        else
            Player.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// An unset key reads as an empty string and is shown as ON. For example, a stored "OFF" under
    /// "MUSIC" gives "MUSIC : OFF", and no stored value gives "MUSIC : ON".
    /// </summary>
    void UpdateTextSettingAudio(string _audioName,Text _textAudio)
    {
        _textAudio.text = _audioName + " : " + PlayerPrefs.GetString(_audioName);
        if (PlayerPrefs.GetString(_audioName) == string.Empty)
            _textAudio.text = _audioName + " : " + "ON";
    }

    // Enable & Disable Drag & Drop Handeler //
    void OnDragHandeler()
    {
        for (int i = 0; i < dragHandeler.Length; i++)
        {
            dragHandeler[i].enabled = true;
        }

    }

    void OffDragHandeler()
    {
        for (int i = 0; i < dragHandeler.Length; i++)
        {
            dragHandeler[i].enabled = false;
        }
    }
    // End //

    // On & Off Panel Talent Tree //
    public void OnClickButtonTalentTree()
    {
        // Opens the in-fight talent tree: it pauses the player, turns on drag and drop for skill
        // icons and stops the fireball button from firing while the tree is open.
        AudioManager.Instance.PlayUiOpenAudio();

        isPause = true;
        Panel_Talent_Tree.SetActive(true);
        ButtonSkillFireBall.GetComponent<Button>().enabled = false;
        OnDragHandeler();

        // Play FireBall Skill Toturial
        if (PlayerPrefs.GetString("FirstStart") == string.Empty)
        {
            // An empty FirstStart means the first tutorial is still running, so the talent-tree
            // hand gives way to the fireball tutorial panel and its click hand.
            HandClickTallentTree.SetActive(false);
            StartCoroutine(BeginPlayToturialGame(PanelToturialFireBall, HandClickButtonFireBall));
        }

        // Play Ice Skill Toturial
        int levelCharacter = PlayerPrefs.GetInt("LevelCharacter");
        // At LevelCharacter 2 both other trees are covered so only the Ice tree can be used. At 3
        // only the Fire tree is covered, leaving Ice and Unholy open.
        if(levelCharacter == 2)
        {
            HandClickTallentTree.SetActive(false);
            PanelHideFireTree.SetActive(true);    // Fire tree
            PanelHideUnholyTree.SetActive(true);  // Unholy tree
            StartCoroutine(BeginPlayToturialGame(PanelTotorialIce, HandClickButtonIceFrigidBlast));
        }

        // Play Unholy Skill Toturial
        if(levelCharacter == 3)
        {
            HandClickTallentTree.SetActive(false);
            PanelHideFireTree.SetActive(true);    // Fire tree
            StartCoroutine(BeginPlayToturialGame(PanelTotorialUnholy, HandClickButtonPlagueBase));
        }

        // Time is frozen only after the first start and above LevelCharacter 3. At levels 1 to 3
        // it keeps running, and the tutorial fades started there wait on scaled time.
        if (PlayerPrefs.GetString("FirstStart") != string.Empty)
        {
            if(levelCharacter > 3)
                Time.timeScale = 0;
        }
    }

    // Tutorial Unlock skill
    public void TutorialUnlockSkill()
    {
        // Polled every frame. At LevelCharacter 2 or 3 it pauses the player and starts the talent
        // tutorial once per scene, guarded by the two tutorial flags.
        int levelCharacter = PlayerPrefs.GetInt("LevelCharacter");

        // Play Ice Skill Toturial
        if (levelCharacter == 2 && !isToturialSkillIce)
        {
            isToturialSkillIce = true;
            isPause = true;
            StartCoroutine(BeginPlayToturialGame(PanelToturialTalent, HandClickTallentTree));
        }

        // Play Unholy Skill Toturial
        if (levelCharacter == 3 && !isToturialSkillUnholy)
        {
            isToturialSkillUnholy = true;
            isPause = true;
            StartCoroutine(BeginPlayToturialGame(PanelToturialTalent, HandClickTallentTree));
        }
    }

    public void OnClickButtonCloseTalentTree()
    {
        // Closing undoes the talent-tree open: it unpauses, disables drag and drop, hides the menu
        // overlay and restores timeScale 1, which may have been set to 0 on opening.
        AudioManager.Instance.PlayUiCloseAudio();

        isPause = false;
        Panel_Talent_Tree.SetActive(false);
        OffDragHandeler();
        PanelTallentsTreeSellectLevel.SetActive(false);
        Time.timeScale = 1;

        // Start First Play Game
        if (PlayerPrefs.GetString("FirstStart") == string.Empty && GameManager.Instance.IsFight)
        {
            // Writing "false" ends the first-start branches, which test for an empty string. It
            // also lets OnClickButtonContinueBeginFight use its normal and level 1 paths, which
            // test for "false". The single tutorial enemy appears only after the tree is closed.
            PlayerPrefs.SetString("FirstStart", "false");
            SpawnEnemyToturial(EnemyToturial[0], 1);
        }

        int levelCharacter = PlayerPrefs.GetInt("LevelCharacter");
        // The level 2 tutorial adds 7 enemies the first time the tree is closed in this scene.
        if (levelCharacter == 2 && !isSpawnLvOne)
        {
            isSpawnLvOne = true;
            SpawnEnemyToturial(EnemyToturial[1], 7);
        }
    }

    private void SpawnEnemyToturial(GameObject _enemyObj, int _numberEnemys)
    {
        // Runs the spawner's coroutine on this component, so it stops if this object is disabled
        // or destroyed.
        StartCoroutine(spawnEnemy.SpawnEnemy(_enemyObj, _numberEnemys, 0f, 4f));
    }

    /// <summary>
    /// Seven blinks, each 0.1 s transparent then 0.1 s opaque, about 1.4 s of scaled time in all,
    /// ending fully visible.
    /// </summary>
    public IEnumerator PlayEffectSlotSkill()
    {
        for(int i = 0; i < 7; i++)
        {
            this.SlotSkill.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            yield return new WaitForSeconds(0.1f);
            this.SlotSkill.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            yield return new WaitForSeconds(0.1f);
        }
    }

    // Active skill Transparent = ON
    public void ShowButtonSkillFireBall()
    {
        // Skipped while the button's DragHandeler reports it locked, so locked skills keep their
        // dimmed look and stay unclickable.
        if(!ButtonSkillFireBall.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillFireBall.GetComponent<Image>().color = defaultColor;
            ButtonSkillFireBall.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonSkillFrigidBlast()
    {
        if(!ButtonSkillFrigidBlast.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillFrigidBlast.GetComponent<Image>().color = defaultColor;
            ButtonSkillFrigidBlast.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonSkillPlagueBane()
    {
        if(!ButtonSkillPlagueBane.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillPlagueBane.GetComponent<Image>().color = defaultColor;
            ButtonSkillPlagueBane.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonSkillFireWall()
    {
        if(!ButtonSkillFireWall.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillFireWall.GetComponent<Image>().color = defaultColor;
            ButtonSkillFireWall.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonSkillIceShard()
    {
        if(!ButtonSkillIceShard.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillIceShard.GetComponent<Image>().color = defaultColor;
            ButtonSkillIceShard.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonSkillHellFire()
    {
        if(!ButtonSkillHellFire.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillHellFire.GetComponent<Image>().color = defaultColor;
            ButtonSkillHellFire.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonSkillGargoyle()
    {
        if(!ButtonSkillGargoyle.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillGargoyle.GetComponent<Image>().color = defaultColor;
            ButtonSkillGargoyle.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonArmyOfUndead()
    {
        if(!ButtonSkillArmyUndead.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillArmyUndead.GetComponent<Image>().color = defaultColor;
            ButtonSkillArmyUndead.GetComponent<Button>().enabled = true;
        }
    }

    public void ShowButtonWintersFreeze()
    {
        if(!ButtonSkillWintersFreeze.GetComponent<DragHandeler>().isLock)
        {
            ButtonSkillWintersFreeze.GetComponent<Image>().color = defaultColor;
            ButtonSkillWintersFreeze.GetComponent<Button>().enabled = true;
        }
    }

    // Active skill Transparent = OFF
    public void HideButtonSkillFireBall()
    {

        // Unlike the Show methods, the Hide methods ignore the lock state and always dim and
        // disable the button.
        ButtonSkillFireBall.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillFireBall.GetComponent<Button>().enabled = false;
    }

    public void HideButtonSkillFrigidBlast()
    {

            ButtonSkillFrigidBlast.GetComponent<Image>().color = colorBlurEffect;
            ButtonSkillFrigidBlast.GetComponent<Button>().enabled = false;
    }

    public void HideButtonSkillPlagueBane()
    {

        ButtonSkillPlagueBane.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillPlagueBane.GetComponent<Button>().enabled = false;
    }

    public void HideButtonSkillFireWall()
    {

        ButtonSkillFireWall.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillFireWall.GetComponent<Button>().enabled = false;
    }

    public void HideButtonSkillIceShard()
    {

        ButtonSkillIceShard.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillIceShard.GetComponent<Button>().enabled = false;
    }

    public void HideButtonSkillHellFire()
    {

        ButtonSkillHellFire.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillHellFire.GetComponent<Button>().enabled = false;
    }

    public void HideButtonSkillGargoyle()
    {

        ButtonSkillGargoyle.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillGargoyle.GetComponent<Button>().enabled = false;
    }

    public void HideButtonArmyOfUndead()
    {

        ButtonSkillArmyUndead.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillArmyUndead.GetComponent<Button>().enabled = false;
    }

    public void HideButtonWintersFreeze()
    {
        
        ButtonSkillWintersFreeze.GetComponent<Image>().color = colorBlurEffect;
        ButtonSkillWintersFreeze.GetComponent<Button>().enabled = false;
    }


    // On Click Skill //
    public void OnClickButtonSkillShootFireBall()
    {
        // Forwards the click with no lock or cooldown check; a button that a Hide method disabled
        // never raises the click.
        FireBall.ShootFireBall();
    }

    public void OnClickButtonSkillFrigidBlast()
    {
        FrigidBlast.ShootFrigidBlast();
    }

    public void OnClickButtonSkillPlagueBase()
    {
        PlagueBase.RecallPlagueBase();
    }

    public void OnClickButtonFireWall()
    {
        FireWall.RecallWallFire();
    }

    public void OnClickButtonIceShard()
    {
        IceShard.RecallIceShard();
    }

    public void OnClickButtonHellFire()
    {
        HellFire.RecallSkillHellFire();
    }

    public void OnClickButtonGragoyle()
    {
        Gargoyle.RecallGargoyle();
    }

    public void OnClickButtonArmyUndead()
    {
        ArmyUndead.RecallArmyOfUndead();
    }
    // End //

    // Turn On Update & Turn Off Effect Panel WintersFreeze //
    public void ShowPanelEffectWintersFreeze()
    {
        // Overlay shown while the Winter's Freeze effect is active.
        PanelEffectWintersFreeze.SetActive(true);
    }
    public void HidePanelEffectWintersFreeze()
    {
        PanelEffectWintersFreeze.SetActive(false);
    }

    public void OnClickButtonSkillWintersFreeze()
    {
        WintersFreeze.RecallWintersFreeze();
    }
    //End

    // Talent Tree Points //
    public void SetTextTalentPoints(int _talentPoints)
    {
        // Updates only the label; the saved PointsTalent value is not changed here.
        TalentPointsText.text = "Talent Point: " + _talentPoints.ToString();
    }
    //End

    // Update Slider Healt Game Play//
    public void UpdateSliderHealth(int _currentHealth,int _maxHealth)
    {
        // The float cast avoids integer division: 30 of 120 gives 0.25, not 0. A _maxHealth of
        // zero gives an infinite or NaN ratio instead of an exception.
        SliderHealth.value = (float)_currentHealth / _maxHealth;
        TextHealthTower.text = "HP: " + _currentHealth.ToString() + "/" + _maxHealth.ToString();
    }

    public void UpdateSlideXP(int _currentXp,int _maxXP,int _lv)
    {
        SliderXP.value = (float)_currentXp / _maxXP;
        // For example, 40, 100 and 3 give "XP: 40/100( Level 3 )".
        TextXP.text = "XP: " + _currentXp.ToString() + "/" + _maxXP.ToString() + "( Level " + _lv.ToString() + " )";
    }
    //End

    //Panel Upgrade On & Off //
    public void OnClickButtonUpgrade()
    {
        AudioManager.Instance.PlayChainAudio();

        PanelUpgrade.GetComponentInChildren<Animator>().Play("UpgradeAnim");
        PanelUpgrade.SetActive(true);
    }

    public void OnClickButtonClosePanelUpgrade()
    {
        AudioManager.Instance.PlayUiCloseAudio();

        PanelUpgrade.SetActive(false);
    }
    //End

    public void SetTextCoin(int _coin)
    {
        // The battle label and the upgrade panel label always show the same amount.
        TextCoin.text = _coin.ToString();
        TextCoinUpgrade.text = _coin.ToString();
    }

    // On & Off Setting Panel //
    public void OnClickButtonSettingGame()
    {
        // Settings open only during an unpaused fight, so the button is ignored while a tutorial
        // or the talent tree holds isPause.
        if(GameManager.Instance.IsFight && !isPause)
        {
            AudioManager.Instance.PlayClickAudio();
            PanelSetting.SetActive(true);
            StartCoroutine(DelayTime());
        }
    }

    /// <summary>
    /// Plays the open animation for 0.3 s of scaled time before freezing the game. If the panel was
    /// closed in that window, time is left running.
    /// </summary>
    public IEnumerator DelayTime()
    {
        PanelSetting.GetComponentInChildren<Animator>().Play("PanelSettingAnim");
        yield return new WaitForSeconds(0.3f);
        if (PanelSetting.activeSelf)
            Time.timeScale = 0;
    }

    /// <summary>
    /// Resume closes the settings panel and unfreezes time.
    /// </summary>
    public void OnClickButtonRusume()
    {
        AudioManager.Instance.PlayClickAudio();

        PanelSetting.SetActive(false);
        Time.timeScale = 1;
    }

    public void OnClickButtonSaveAndRetreat()
    {
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.PlayMenuMusic();

        // Time.timeScale carries across scene loads. LoadScene finishes on a later frame, so
        // resetting it after the call still keeps the reloaded scene from starting frozen.
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    public void OnClickButtonSettingAudio()
    {
        // Child 0 is the main settings page and child 1 the audio page, chosen by hierarchy order,
        // so reordering the children breaks this.
        PanelSetting.transform.GetChild(0).gameObject.SetActive(false);
        PanelSetting.transform.GetChild(1).gameObject.SetActive(true);
    }

    public void OnClickButtonBackPanelSettingAudio()
    {
        // Going back also closes the panel and unfreezes time, then restores the main page so the
        // next opening starts there.
        OnClickButtonRusume();
        PanelSetting.transform.GetChild(0).gameObject.SetActive(true);
        PanelSetting.transform.GetChild(1).gameObject.SetActive(false);
    }
    // End //

    public void OnClickButtonBackToMenu()
    {
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
    }
    //End//

    // On & Of Battle Win Btn Click//
    public void OnClickButtonLevel(int _level)
    {
        // _level is 1-based. For example, _level 3 selects index 2 of every per-level array and
        // reads the star rating saved under "Level3".
        AudioManager.Instance.PlayChainAudio();

        Level = _level - 1;
        CurrentLevel = _level - 1;
        PanelBattle.SetActive(true);
        TextMapName.text = TextNameMap[CurrentLevel];
        TextInfoMap.text = TextInfMap[CurrentLevel];
        // The same Resources path feeds both the preview image and the background sprite; a
        // missing asset gives a null sprite.
        ImageMap.sprite = Resources.Load<Sprite>(SpriteNameMap[CurrentLevel]);
        Background.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(SpriteNameMap[CurrentLevel]);
        PanelBattle.GetComponentInChildren<Animator>().Play("BattleAnim");

        // A saved rating outside 0 to 3 matches no case and leaves the stars as they were from the
        // previous preview.
        switch (PlayerPrefs.GetInt("Level" + _level))
        {
            case 0:
                StarOfBattle[0].SetActive(false);
                StarOfBattle[1].SetActive(false);
                StarOfBattle[2].SetActive(false);
                break;

            case 1:
                StarOfBattle[0].SetActive(true);
                StarOfBattle[1].SetActive(false);
                StarOfBattle[2].SetActive(false);
                break;
            case 2:
                StarOfBattle[0].SetActive(true);
                StarOfBattle[1].SetActive(true);
                StarOfBattle[2].SetActive(false);
                break;

            case 3:
                StarOfBattle[0].SetActive(true);
                StarOfBattle[1].SetActive(true);
                StarOfBattle[2].SetActive(true);
                break;
        }
    }

    public void OnClickButtonCloseBattle()
    {
        AudioManager.Instance.PlayUiCloseAudio();

        PanelBattle.SetActive(false);
    }

    public void OnClickButtonBattle()
    {
        // The objective texts are set at once, while the fade and sword sequence runs over the
        // next two seconds.
        StartCoroutine(PlayEffectBeginFight());
        TextWorldObject1.text = StringWorldObject1[CurrentLevel];
        TextWorldObject2.text = StringWorldObject2[CurrentLevel];
    }

    public void OnClickButtonContinueBeginFight()
    {
        // Starts a fight after the objectives panel: it closes that panel, restores time, resets
        // victory state, tower health and the drop counter, then picks a spawn path from the saved
        // tutorial keys.
        PanelWorldObjectives.GetComponent<Animator>().Play("PanelWorldObjCloseAnim");
        // Shows the ad banner through its static helper.
        AdmobMIRETRA._showBanner();
        Time.timeScale = 1;

        int levelCharacter = PlayerPrefs.GetInt("LevelCharacter");

        // Begin Fight
        FindObjectOfType<SpawnerEnemys>().isCompletedSpawn = false;
        GameManager.Instance.isVictory = false;
        towerHealth.CurrentHealth = towerHealth.MaxHealth;
        AudioManager.Instance.PlayGamePlayMusic();
        GameManager.Instance.CountEnemyDieToDropItems = 0;

        // Normal Play
        if (PlayerPrefs.GetString("FirstStart") == "false" && levelCharacter > 1)
        {
            LvManager.SelectLevel(Level);
            isPause = false;
        }

        // Toturial play first time
        if (levelCharacter == 1 && PlayerPrefs.GetString("FirstStart") == "false")
        {
            // LevelCharacter 1 after the first start spawns only the single tutorial enemy.
            SpawnEnemyToturial(EnemyToturial[0], 1);
            isPause = false;
        }
        if(levelCharacter == 2)
        {
            SpawnEnemyToturial(EnemyToturial[1], 10);
            isPause = false;
        }
        // On the very first start the player gets one talent point and stays paused for the talent
        // tutorial; enemies come only after the tree is closed.
        if (PlayerPrefs.GetString("FirstStart") == string.Empty)
        {
            isPause = true;
            PlayerPrefs.SetInt("PointsTalent", 1);
            Instance.SetTextTalentPoints(1);
            StartCoroutine(BeginPlayToturialGame(PanelToturialTalent, HandClickTallentTree));
        }

        // IsFight is set last, after the spawn path is chosen; ShowEnemyWave and the settings
        // button check it.
        GameManager.Instance.IsFight = true;
        LvManager.CountTimeSpawnAllEnemy(CurrentLevel);
        TotalTimeSpawnAllEnemy = LvManager.TimeSpawnInCurrentLevel;

        // reset array of wave.
        for (int i = 0; i < 5; i++)
            wave[i] = false;
    }

    // Toturial Play Game //
    public IEnumerator BeginPlayToturialGame(GameObject _panelToturial, GameObject _handClick)
    {
        // Darkens the panel in ten steps of 0.1 s scaled time, alpha 0 to 9/15 (0.6), then shows
        // the hand. The panel needs an Image component.
        _panelToturial.SetActive(true);
        for (float i = 0; i < 10; i++)
        {
            _panelToturial.GetComponent<Image>().color = new Color(0, 0, 0, i / 15);
            yield return new WaitForSeconds(0.1f);

        }
        _handClick.SetActive(true);
    }

    /// <summary>
    /// Mouse release and touch start are both handled. While the matching tutorial is running, the
    /// player is paused and the skill's saved key is non-zero, the click hand is swapped for the
    /// drag hand.
    /// </summary>
    private void PlayToturialDragSkillFireBall()
    {
        // PC
        if (PlayerPrefs.GetString("FirstStart") == string.Empty && isPause && Input.GetMouseButtonUp(0) && PlayerPrefs.GetInt("Fireball") != 0)
        {
            HandClickButtonFireBall.SetActive(false);
            HandDragButtonFireBall.SetActive(true);
            HandDragButtonFireBall.GetComponent<Animator>().Play("HandDragAnim");
        }

        // Mobile
        if (Input.touchCount > 0 && PlayerPrefs.GetString("FirstStart") == string.Empty  && isPause)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && PlayerPrefs.GetInt("Fireball") != 0)
            {
                HandClickButtonFireBall.SetActive(false);
                HandDragButtonFireBall.SetActive(true);
                HandDragButtonFireBall.GetComponent<Animator>().Play("HandDragAnim");
            }
        }

        // At LevelCharacter 2 and 3 the same swap applies to the Ice and Unholy hands, keyed on
        // the saved FrigitBlast and Plague_Bane values, without restarting an animation.
        if (PlayerPrefs.GetInt("LevelCharacter") == 2 && isPause && Input.GetMouseButtonUp(0) && PlayerPrefs.GetInt("FrigitBlast") != 0)
        {
            HandClickButtonIceFrigidBlast.SetActive(false);
            HandDragButtonIceFrigidBlast.SetActive(true);
        }

        if (Input.touchCount > 0 && PlayerPrefs.GetInt("LevelCharacter") == 2 && isPause)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && PlayerPrefs.GetInt("FrigitBlast") != 0)
            {
                HandClickButtonIceFrigidBlast.SetActive(false);
                HandDragButtonIceFrigidBlast.SetActive(true);
            }
        }

        if (PlayerPrefs.GetInt("LevelCharacter") == 3 && isPause && Input.GetMouseButtonUp(0) && PlayerPrefs.GetInt("Plague_Bane") != 0)
        {
            HandClickButtonPlagueBase.SetActive(false);
            HandDragButtonPlagueBase.SetActive(true);
        }

        if (Input.touchCount > 0 && PlayerPrefs.GetInt("LevelCharacter") == 3 && isPause)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && PlayerPrefs.GetInt("Plague_Bane") != 0)
            {
                HandClickButtonPlagueBase.SetActive(false);
                HandDragButtonPlagueBase.SetActive(true);
            }
        }
    }

    private void EndToturialGame()
    {
        // Once a tutorial skill's unlock string is saved, every overlay for that tutorial is
        // hidden each frame. The level 2 and 3 branches also uncover the hidden trees.
        if (PlayerPrefs.GetString("FirstStart") == string.Empty && PlayerPrefs.GetString("SkillFireBall") != string.Empty)
        {
            HandClickTallentTree.SetActive(false);
            HandClickButtonFireBall.SetActive(false);
            HandDragButtonFireBall.SetActive(false);
            PanelToturialFireBall.SetActive(false);
            PanelToturialTalent.SetActive(false);
        }

        if(PlayerPrefs.GetInt("LevelCharacter") == 2 && PlayerPrefs.GetString("SkillFridBlast") != string.Empty)
        {
            HandClickTallentTree.SetActive(false);
            HandClickButtonIceFrigidBlast.SetActive(false);
            HandDragButtonIceFrigidBlast.SetActive(false);
            PanelTotorialIce.SetActive(false);
            PanelToturialTalent.SetActive(false);
            PanelHideFireTree.SetActive(false);
            PanelHideUnholyTree.SetActive(false);
        }

        if (PlayerPrefs.GetInt("LevelCharacter") == 3 && PlayerPrefs.GetString("SkillPlagueBane") != string.Empty)
        {
            HandClickTallentTree.SetActive(false);
            HandClickButtonPlagueBase.SetActive(false);
            HandDragButtonPlagueBase.SetActive(false);
            PanelTotorialUnholy.SetActive(false);
            PanelToturialTalent.SetActive(false);
            PanelHideFireTree.SetActive(false);
            PanelHideUnholyTree.SetActive(false);
        }
    }
    //End//


    public void HideHandDrag(GameObject _handDrag)
    {
        // Hides whichever hand object is passed in.
        _handDrag.SetActive(false);
    }

    // Effect Panel World Objective
    public IEnumerator PlayEffectBeginFight()
    {
        // The fade-out runs alongside this sequence, not awaited. Timeline in scaled time: sword
        // at 0.5 s, panels swapped and fade-in at 1.5 s, skills and objectives at 2.0 s.
        StartCoroutine(PlayEffectFadeOut());

        yield return new WaitForSeconds(0.5f);
        PanelBeginFight.SetActive(true);
        PanelBeginFight.GetComponent<Animator>().Play("AnimationSword");
        AudioManager.Instance.PlayAudioSword();
        yield return new WaitForSeconds(1.0f);
        PanelBeginFight.SetActive(false);
        PanelBattle.SetActive(false);
        PanelSelectLevel.SetActive(false);
        StartCoroutine(PlayEffectFadeIn());
        AudioManager.Instance.PlayBattleAudio();

        yield return new WaitForSeconds(0.5f);
        PanelSkill.SetActive(true);
        PanelWorldObjectives.SetActive(true);
        PanelWorldObjectives.GetComponent<Animator>().Play("PanelWorldObjAnim");
    }

    /// <summary>
    /// Alpha steps 1, 0.8, 0.6, 0.4, 0.2, 0 with a 0.1 s wait after each, then the overlay is
    /// deactivated so it stops covering the UI.
    /// </summary>
    public IEnumerator PlayEffectFadeIn()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);

        for (float i = 5; i >= 0; i--)
        {
            effectImage.color = new Color(0, 0, 0, i / 5);
            yield return new WaitForSeconds(0.1f);

        }
        PanelEffectFadeInFadeOut.SetActive(false);
    }

    /// <summary>
    /// Waits before each step, so the screen reaches full black after about 0.6 s. The overlay is
    /// left active and opaque until a later PlayEffectFadeIn clears it.
    /// </summary>
    public IEnumerator PlayEffectFadeOut()
    {
        Image effectImage = PanelEffectFadeInFadeOut.GetComponent<Image>();
        PanelEffectFadeInFadeOut.SetActive(true);

        for (float i = 0; i <= 5; i++)
        {
            yield return new WaitForSeconds(0.1f);
            effectImage.color = new Color(0, 0, 0, i / 5);
        }
    }


    public void OnClickButtonContinue()
    {
        AudioManager.Instance.PlayMenuMusic();
        SceneManager.LoadScene("GamePlay");
        Time.timeScale = 1;
    }

    // Pop-up victory
    public IEnumerator ShowPanelVictory(int _star)
    {
        // The first three stars are cleared first, so a replay never shows stars from the previous
        // victory.
        for(int i=0;i<3;i++)
        {
            Star[i].SetActive(false);
        }

        PanelVictory.SetActive(true);

        // The backdrop darkens to alpha 9/15 over 1 s; each earned star then appears after a
        // further 1 s with a sound. _star must not exceed Star's length.
        for (float i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.1f);
            PanelVictory.GetComponent<Image>().color = new Color(0, 0, 0, i / 15);
        }

        for (int i = 0; i < _star; i++)
        {
            yield return new WaitForSeconds(1f);
            Star[i].SetActive(true);

            AudioManager.Instance.PlayUpgradeAudio();
        }

        yield return new WaitForSeconds(1);
        // The first grandchild of the panel, chosen by hierarchy order, is revealed only after all
        // stars, followed at once by an interstitial ad.
        PanelVictory.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);

        AdmobMIRETRA_Interstitial._showInterstitialImmediately();

    }
    //End

    // On & Off Selllect Panel Level UI //
    public void OnClickButtonTalents()
    {
        // Opens the talent tree from the level select screen along with its menu overlay. It
        // leaves timeScale and the tutorials untouched.
        AudioManager.Instance.PlayUiOpenAudio();

        isPause = true;
        Panel_Talent_Tree.SetActive(true);
        OnDragHandeler();
        PanelTallentsTreeSellectLevel.SetActive(true);
    }

    public void OnClickButtonBestiary()
    {
        AudioManager.Instance.PlayChainAudio();

        PanelBestiary.GetComponent<Animator>().Play("BestiaryAnim");
        PanelBestiary.SetActive(true);
    }

    public void OnClickButtonMedals()
    {
        AudioManager.Instance.PlayChainAudio();

        PanelMedals.GetComponent<Animator>().Play("MedalsAnim");
        PanelMedals.SetActive(true);
    }

    public void OnClickButtonCloseBestuary()
    {
        AudioManager.Instance.PlayUiCloseAudio();

        PanelBestiary.SetActive(false);
    }

    public void OnClickButtonCloseMedals()
    {
        AudioManager.Instance.PlayUiCloseAudio();

        PanelMedals.SetActive(false);
    }
    // End //

    //Coroutine Move Object to Local Pos//
    public static IEnumerator MoveObjectToLocalPos(GameObject _gObject, Vector3 _newLocalPos, Vector3 _newScale, float _timeMove, bool _isActive, bool _isDestroy, float _timeBeforeDestroy = 0)
    {
        // Static, so callers start it on their own component. Local position and scale are lerped
        // by elapsed scaled time over _timeMove, with the fraction clamped to 1. For example, 0.5
        // s at 60 fps ends after about 30 frames.
        if (_gObject == null)
            yield break;

        float timeSinceStart = 0.0f;
        Vector3 startPos = _gObject.transform.localPosition;
        Vector3 startScale = _gObject.transform.localScale;

        while (true)
        {
            // The null check each frame stops the move quietly if the object is destroyed
            // elsewhere during it.
            if (_gObject == null)
                yield break;

            timeSinceStart += Time.deltaTime;
            float fracJourney = timeSinceStart / _timeMove;

            if (fracJourney > 1)
                fracJourney = 1;

            _gObject.transform.localPosition = Vector3.Lerp(startPos, _newLocalPos, fracJourney);
            _gObject.transform.localScale = Vector3.Lerp(startScale, _newScale, fracJourney);

           
            // Once the fraction reaches 1 both values equal their targets, since Unity's Vector3
            // equality tolerates tiny float error. The object is then set active or inactive and
            // destroyed if asked.
            if (_gObject.transform.localPosition == _newLocalPos && _gObject.transform.localScale == _newScale)
            {
                _gObject.SetActive(_isActive);

                if (_isDestroy)
                    Destroy(_gObject);

                yield break;
            }

            yield return null;
        }
        
    }
    //End//

    //Event Setting Audio//
    public void OnClickButtonSettingMusic()
    {
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.SettingMusic();
    }
    public void OnClickButtonSettingSound()
    {
        AudioManager.Instance.PlayClickAudio();
        AudioManager.Instance.SettingSound();
    }
    //End//


    public bool IsPointerOverUIObject()
    {
        // Raycasts at the mouse position through the current EventSystem. It returns true if any
        // hit object carries a Button, and false if nothing is hit.
        bool check=false;
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        pointer.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> raycastResult = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer, raycastResult);
        foreach(var r in raycastResult)
        {
            if(r.gameObject.GetComponent<Button>()!=null)
                check = true;
        }
        return check;
    }

    // Show Panel Level UP //

    public IEnumerator ShowLevelUp()
    {
        // The level-up banner stays up for 3 s of scaled time.
        PanelLevelUp.SetActive(true);
        PanelLevelUp.GetComponentInChildren<Animator>().Play("PanelLevelUp");
        yield return new WaitForSeconds(3);
        PanelLevelUp.SetActive(false);
    }
    //End//

    public IEnumerator ShowPaneNotificationWave(int _waveNumber)
    {
        // The wave banner stays up for 4 s of scaled time.
        TextWaveInfo.text = "Starting Wave "+ _waveNumber;
        PanelNotifWave.SetActive(true);
        PanelNotifWave.GetComponent<Animator>().Play("PanelNotificationWaveAnim");
        yield return new WaitForSeconds(4);
        PanelNotifWave.SetActive(false);
    }

    public void ShowEnemyWave()
    {
        // Splits the level's spawn time into five equal slices and starts one notice per slice.
        // For example, a total of 100 gives 20: wave 1 in (0,20), wave 2 in (20,40), up to wave 5
        // in (80,100). Bounds are strict, so a frame landing exactly on a boundary shows nothing,
        // and a slice skipped by one long frame is never shown. A total of 0 shows no notice.
        if (GameManager.Instance.IsFight && !isPause)
        {
            timer += Time.deltaTime;
            float timerWave = TotalTimeSpawnAllEnemy / 5;

            if (timer > 0 && timer < timerWave && !wave[0])
            {
                StartCoroutine(ShowPaneNotificationWave(1));
                wave[0] = true;
            }

            if (timer > timerWave && timer < timerWave * 2 && !wave[1])
            {
                StartCoroutine(ShowPaneNotificationWave(2));
                wave[1] = true;
            }

            if (timer > 2 * timerWave && timer < timerWave * 3 && !wave[2])
            {
                StartCoroutine(ShowPaneNotificationWave(3));
                wave[2] = true;
            }

            if (timer > 3 * timerWave && timer < timerWave * 4 && !wave[3])
            {
                StartCoroutine(ShowPaneNotificationWave(4));
                wave[3] = true;
            }

            if (timer > 4 * timerWave && timer < TotalTimeSpawnAllEnemy && !wave[4])
            {
                StartCoroutine(ShowPaneNotificationWave(5));
                wave[4] = true;
            }
        }
    }

    public void ShowPaneNotificationComplete()
    {
        // Unlike the wave notices, this method does not hide the banner again.
        TextWaveInfo.text = "Complete!";
        PanelNotifWave.SetActive(true);
        PanelNotifWave.GetComponent<Animator>().Play("PanelNotificationWaveAnim");
    }

    // Notification Talent Point //

    public void Notification()
    {
        // Polled every frame, so the badge follows any change to the saved points value within one
        // frame.
        int point = PlayerPrefs.GetInt("PointsTalent");
        if (point > 0)
        {
            NotifObj.SetActive(true);
        }
        else
        {
            NotifObj.SetActive(false);
        }
    }
//End//

    public void OnClickBonusCoin()
    {
        // The bonus pop-up replaces the upgrade panel, and closing the pop-up brings the upgrade
        // panel back.
        PanelUpgrade.SetActive(false);
        PanelPopUpBonusCoin.SetActive(true);
    }

    public void OnClickButtonClosePopUpBonus()
    {
        AudioManager.Instance.PlayChainAudio();

        PanelUpgrade.SetActive(true);
        PanelPopUpBonusCoin.SetActive(false);
    }

    public void OnClickShowVideoAds()
    {

    }
}
