/*
 * Follows the campaign map and whole battles: unlocks and star display, the first-run tutorial,
 * the wave sequence, victory and defeat, and the in-game settings panel. Long fights are driven by
 * WaitUntil, which kills enemies every half-second. Outcomes that depend on time are checked
 * against the stars saved in the LevelN prefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapAndBattleTests : GameTest
{
	[Fact]
	public void LevelMapShowsSavedStarsAndLocksAndOpensTheBattlePanel()
	{
		// Two stars on level 1 unlock level 2 only. Star is indexed from 0, so a lit Star[1] and a
		// dim Star[2] show two stars of three.
		PlayerPrefs.SetInt("Level1", 2);
		Load("GamePlay");
		Assert.True(Find<Button>("Level2").enabled);
		Assert.False(Find<LevelUnlock>("Level2").Lock.activeSelf);
		Assert.False(Find<Button>("Level3").enabled);
		GameObject[] stars = Find<LevelUnlock>("Level1").Star;
		Assert.Equal(Color.white, stars[1].GetComponent<Image>().color);
		Assert.NotEqual(Color.white, stars[2].GetComponent<Image>().color);

		Play("click Level1 OnClickButtonLevel 1");
		Assert.Equal("Dark Forest", Text("TextMapName"));
		Assert.Equal("Maps/Map1", Find<Image>("ImageMap").sprite.name);
		// The battle panel shows the two saved stars: StarOfBattle2 exists and StarOfBattle3 does
		// not.
		Assert.NotNull(GameObject.Find("StarOfBattle2"));
		Assert.Null(GameObject.Find("StarOfBattle3"));
		Play("click Level3 OnClickButtonLevel 3");
		Assert.Contains("[Level3 is not clickable now]", Output);
	}

	[Fact]
	public void FirstRunTutorialLeadsThroughTheTalentTreeToTheTutorialEnemy()
	{
		// No FirstStart pref is set, so this is a first run and the tutorial leads the battle.
		Load("GamePlay");
		Play("click Level1 OnClickButtonLevel 1\nclick ButtonBattle OnClickButtonBattle\nwait 2");
		Assert.Equal("Defeat the Shaman", Text("TextWorldObject2"));
		Play("click ButtonContinueBeginFight OnClickButtonContinueBeginFight\nwait 1.5");
		Assert.NotNull(GameObject.Find("HandClickTallentTree"));
		Assert.Equal("Talent Point: 1", UIManager.Instance.TalentPointsText.text);

		Play("click ButtonTalentTree OnClickButtonTalentTree\nwait 1.5");
		Assert.NotNull(GameObject.Find("HandClickButtonFireBall"));
		Play("drag SkillFireBall Slot1");
		// The drag is refused until Fireball has been tapped in the tree.
		Assert.Contains("[SkillFireBall cannot be dragged now]", Output);
		Play("tap Fireball\npress 0 0");
		Assert.NotNull(GameObject.Find("HandDragButtonFireBall"));
		Play("drag SkillFireBall Slot1");
		Assert.Equal("Slot1", PlayerPrefs.GetString("SkillFireBall"));
		Assert.Null(GameObject.Find("PanelToturialFireBall"));

		// No enemy comes until the talent tree is closed; then the single tutorial skeleton
		// appears.
		Assert.Empty(Enemies());
		Play("click ButtonCloseTalentTree OnClickButtonCloseTalentTree\nwait 0.1");
		Assert.Equal("false", PlayerPrefs.GetString("FirstStart"));
		Assert.Equal("ENEMY_SKELETON(Clone)", Assert.Single(Enemies()).name);
		Assert.Equal("SkillFireBall", GameObject.Find("Slot1").transform.GetChild(0).name);
	}

	[Fact]
	public void LaterRunsBringTheLevelsFiveWavesWithNotices()
	{
		PlayerPrefs.SetInt("TowerHealth", 1000);
		StartBattle(1);
		var notices = new List<string>();
		var met = new HashSet<string>();
		// Samples once a second for 28 seconds, keeping each new wave notice once and in order.
		for (int i = 0; i < 28; i++)
		{
			Play("wait 1");
			GameObject notice = GameObject.Find("TextWaveInfo");
			if (notice != null && !notices.Contains(notice.GetComponent<Text>().text)) notices.Add(notice.GetComponent<Text>().text);
			foreach (BaseEnemyHealth enemy in Enemies()) met.Add(enemy.name);
		}
		Assert.Equal(new[] { "Starting Wave 1", "Starting Wave 2", "Starting Wave 3", "Starting Wave 4", "Starting Wave 5" }, notices);
		Assert.Contains("ENEMY_SHAMANBOSS(Clone)", met);
		Assert.Equal(26, UIManager.Instance.TotalTimeSpawnAllEnemy);
	}

	[Fact]
	public void VictoryGivesStarsUnlocksTheNextLevelAndShowsAnAd()
	{
		PlayerPrefs.SetInt("TowerHealth", 1000);
		StartBattle(1);
		// Kills every enemy each half-second for up to 40 seconds, until the victory panel shows.
		WaitUntil(() => GameObject.Find("PanelVictory") != null, 40, () => KillEnemies());
		Assert.NotNull(GameObject.Find("PanelVictory"));
		Assert.Equal("Complete!", Text("TextWaveInfo"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level1"));
		Play("wait 5");
		Assert.NotNull(GameObject.Find("VictoryStar3"));
		Assert.Contains("[ad] an interstitial would show", Output);

		Play("click ButtonContinue OnClickButtonContinue\nwait 0.1");
		Assert.True(Find<Button>("Level2").enabled);
		Assert.Equal(Color.white, Find<LevelUnlock>("Level1").Star[2].GetComponent<Image>().color);
	}

	[Fact]
	public void ASlowerVictoryEarnsFewerStars()
	{
		PlayerPrefs.SetInt("TowerHealth", 1000);
		// One star is saved beforehand, so the two earned here replace it.
		PlayerPrefs.SetInt("Level1", 1);
		StartBattle(1);
		float start = Time.time;
		WaitUntil(() => GameObject.Find("PanelVictory") != null, 60,
			() => KillEnemies(e => Time.time - start < 42.5f && e.name == "ENEMY_SHAMANBOSS(Clone)"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level1"));
		Play("wait 5");
		Assert.NotNull(GameObject.Find("VictoryStar2"));
		Assert.Null(GameObject.Find("VictoryStar3"));
	}

	[Fact]
	public void DefeatDropsThePlayerExplodesTheTowerAndReloads()
	{
		StartBattle(1);
		// 100 damage empties the tower's default 100 health.
		Object.FindObjectOfType<TowerHealth>().TakeDamage(100);
		Play("wait 1");
		Assert.Null(GameObject.Find("Player"));
		Assert.NotNull(GameObject.Find("PlayerDie(Clone)"));
		Assert.True(GameManager.Instance.isTowerFall());
		Assert.Contains("[sound] AudioDefeat", Output);
		Assert.NotEqual(Vector3.zero, UnityEngine.Camera.main.transform.position);
		// Searching only after the defeat sound skips the GamePlay line from the first load, so
		// this checks that the reload has not come yet.
		Assert.DoesNotContain("[scene] GamePlay", Output.Substring(Output.IndexOf("AudioDefeat")));
		Play("wait 9");
		Assert.Contains("[scene] GamePlay", Output.Substring(Output.IndexOf("AudioDefeat")));
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Equal("HP: 100/100", Text("TextHealthTower"));
	}

	[Fact]
	public void InGameSettingsPauseResumeAudioRetreatAndMenu()
	{
		StartBattle(1);
		Play("click ButtonSetting OnClickButtonSettingGame\nwait 0.5");
		Assert.Equal(0, Time.timeScale);
		// Output offset taken before the paused wait, cast back to int below.
		float shot = Output.Length;
		Play("wait 3");
		Assert.DoesNotContain("ArrowShootAudio", Output.Substring((int)shot));
		Play("click ButtonRusume OnClickButtonRusume");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("PanelSetting"));

		Play("click ButtonSetting OnClickButtonSettingGame\nwait 0.5\nclick ButtonSettingAudio OnClickButtonSettingAudio\nclick UIManager OnClickButtonSettingSound");
		Assert.Equal("SOUND : OFF", Text("TextSoundAudio"));
		Play("click ButtonBackPanelSettingAudio OnClickButtonBackPanelSettingAudio");
		// Leaving the audio panel also resumes play.
		Assert.Equal(1, Time.timeScale);

		Play("click ButtonSetting OnClickButtonSettingGame\nwait 0.5\nclick ButtonSaveAndRetreat OnClickButtonSaveAndRetreat");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("PanelSelectLevel"));
		Assert.False(GameManager.Instance.IsFight);
		Play("click ButtonBackToMenu OnClickButtonBackToMenu");
		// The menu button is not active here, so the next step reaches it through UIManager.
		Assert.Contains("[no active object named ButtonBackToMenu]", Output);
		Play("click UIManager OnClickButtonBackToMenu");
		Assert.NotNull(Object.FindObjectOfType<MainMenuUIManager>());
	}
}
