/*
 * Checks the talent tree, coin upgrades and their resets, and the bestiary and medal screens on
 * the GamePlay map. Talent points and coins are set directly in PlayerPrefs before the taps and
 * clicks. Results are read back from node levels, texts and prefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TalentAndUpgradeTests : GameTest
{
	/// <summary>
	/// Gets the talent node's handler, which holds its level and lock flag.
	/// </summary>
	static ClickHandler Node(string name) => Find<ClickHandler>(name);

	void Tap(string node, int times)
	{
		for (int i = 0; i < times; i++) Play("tap " + node);
	}

	[Fact]
	public void TalentPointsFillNodesUnlockTiersAndSlottedSkillsStay()
	{
		Load("GamePlay");
		Play("click ButtonTalents OnClickButtonTalents\ntap Fireball");
		// With no talent points, a tap changes nothing.
		Assert.Equal(0, Node("Fireball").LevelSkill);

		PlayerPrefs.SetInt("PointsTalent", 30);
		Tap("Fireball", 4);
		// Four taps on a node capped at 3 spend only 3 points, so 30 becomes 27.
		Assert.Equal(3, Node("Fireball").LevelSkill);
		Assert.Equal("3/3", Find<Text>("FireballLevel").text);
		Assert.Equal(27, PlayerPrefs.GetInt("PointsTalent"));
		Assert.Equal("Talent Point: 27", Text("TalentPointsText"));

		Tap("WallOfFire", 1);
		// Wall of Fire starts locked; it opens only once Blaze and Health are both at 3, and
		// Health 2 is not enough.
		Assert.Equal(0, Node("WallOfFire").LevelSkill);
		Tap("Blaze", 3);
		Tap("Health", 2);
		Assert.True(Node("WallOfFire").isLock);
		Tap("Health", 1);
		Assert.False(Node("WallOfFire").isLock);
		Assert.False(Node("WallOfFire").transform.GetChild(0).gameObject.activeSelf);
		Tap("WallOfFire", 3);
		Tap("Flamebound", 1);
		// Hellfire unlocks at the second Flamebound level.
		Assert.True(Node("Hellfire").isLock);
		Tap("Flamebound", 1);
		Assert.False(Node("Hellfire").isLock);
		Tap("Flamebound", 1);
		Tap("Windfire", 3);
		Tap("Hellfire", 3);
		Tap("Cambusion", 3);
		Tap("Pyromancer", 1);
		Assert.Equal("", PlayerPrefs.GetString("Achievement8"));
		// Achievement8 is won at the second Pyromancer level.
		Tap("Pyromancer", 1);
		Assert.NotEqual("", PlayerPrefs.GetString("Achievement8"));

		Play("drag SkillWallOfFire Slot3");
		Assert.Equal("Slot3", PlayerPrefs.GetString("SkillWallOfFire"));
		Play("click ButtonCloseTalentTree OnClickButtonCloseTalentTree\nclick UIManager OnClickButtonSaveAndRetreat\nwait 0.1");
		Assert.Equal("SkillWallOfFire", GameObject.Find("Slot3").transform.GetChild(0).name);
		// 26 is the total of points spent in this test: eight nodes at 3 plus Pyromancer at 2.
		Assert.Equal(26, PlayerPrefs.GetInt("Fire"));
	}

	[Fact]
	public void UpgradesSpendCoinsAndResetsGiveThemBack()
	{
		PlayerPrefs.SetInt("Coin", 100);
		PlayerPrefs.SetInt("ArrowDamage", 3);
		PlayerPrefs.SetInt("FrigidBlastDamage", 10);
		PlayerPrefs.SetInt("DamageSkill", 20);
		PlayerPrefs.SetInt("LevelCharacter", 6);
		PlayerPrefs.SetInt("Fireball", 2);
		Load("GamePlay");
		// Five upgrades in all: the tower twice, then arrow, shoot speed and skill damage.
		Play("click ButtonUpgrade OnClickButtonUpgrade\nclick PanelUpgrade OnClickButtonUpgradeTower\nclick PanelUpgrade OnClickButtonUpgradeArrow");
		Play("click PanelUpgrade OnClickButtonUpgradeSpeedShoot\nclick PanelUpgrade OnClickbuttonUpgradeSkillDamage\nclick PanelUpgrade OnClickButtonUpgradeTower");
		Assert.Equal("HP: 150/150", Text("TextHealthTower"));
		Assert.Equal(150, PlayerPrefs.GetInt("TowerHealth"));
		Assert.Equal(4, PlayerPrefs.GetInt("ArrowDamage"));
		Assert.Equal(1.1f, PlayerPrefs.GetFloat("SpeedShoot"), 3);
		Assert.Equal(12, PlayerPrefs.GetInt("FrigidBlastDamage"));
		Assert.Equal(22, PlayerPrefs.GetInt("DamageSkill"));
		// Four upgrades cost 10 each and one costs 20, which leaves 40 of the 100 coins.
		Assert.Equal(100 - 10 * 4 - 20, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("40", Text("TextCoinUpgrade"));
		Assert.NotNull(GameObject.Find("TowerUnit2"));
		Assert.Null(GameObject.Find("TowerUnit3"));

		PlayerPrefs.SetInt("Coin", 20);
		// With 20 coins the tower upgrade is refused: UnitTower stays 2 and the bonus-coin popup
		// replaces the upgrade panel.
		Play("click PanelUpgrade OnClickButtonUpgradeTower");
		Assert.Equal(2, PlayerPrefs.GetInt("UnitTower"));
		Assert.NotNull(GameObject.Find("PanelPopUpBonusCoin"));
		Assert.Null(GameObject.Find("PanelUpgrade"));
		Play("click UIManager OnClickButtonClosePopUpBonus\nclick PanelUpgrade OnClickResetUpgrade");
		// The reset returns all 60 coins spent and undoes the tower and arrow upgrades.
		Assert.Equal(20 + 10 * 4 + 20, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("HP: 100/100", Text("TextHealthTower"));
		Assert.Equal(3, PlayerPrefs.GetInt("ArrowDamage"));
		Assert.Null(GameObject.Find("TowerUnit1"));

		Play("click PanelUpgrade OnClickResetTalent");
		// With LevelCharacter 6, the talent reset leaves 6 points, clears the nodes and reloads
		// the scene after the reset sound.
		Assert.Equal(6, PlayerPrefs.GetInt("PointsTalent"));
		Assert.Equal(0, PlayerPrefs.GetInt("Fireball"));
		Assert.Contains("[scene] GamePlay", Output.Substring(Output.IndexOf("ResetAudio")));
	}

	[Fact]
	public void BestiaryAndMedalsShowWhatWasMetAndWon()
	{
		PlayerPrefs.SetString("ENEMY_SKELETON(Clone)", "ENEMY_SKELETON 10 2");
		PlayerPrefs.SetString("Achievement3", "Stop a total of 10 enemies");
		Load("GamePlay");
		Play("click ButtonBestiary OnClickButtonBestiary\nhover ENEMY_BAT(Clone)");
		// An enemy never met shows placeholder texts along with its picture.
		Assert.Equal("Data Not Available", Text("TextNameEnemy"));
		Assert.Equal("???", Text("TextEnemyHealth"));
		Assert.NotNull(GameObject.Find("Picture_BAT"));
		Play("hover ENEMY_SKELETON(Clone)");
		Assert.Equal(new[] { "ENEMY_SKELETON", "10", "2" }, new[] { Text("TextNameEnemy"), Text("TextEnemyHealth"), Text("TextEnemyDamage") });
		Assert.Null(GameObject.Find("Picture_BAT"));
		Assert.Equal(Color.white, Find<Image>("ENEMY_SKELETON(Clone)").color);

		Play("click UIManager OnClickButtonCloseBestuary\nclick ButtonMedals OnClickButtonMedals\nhover Achievement5");
		Assert.Equal("Slayer", Text("TextNameMedals"));
		Assert.Equal(Color.red, Find<Text>("TextNameMedals").color);
		// A won medal shows its stored text with the name in blue; Achievement5, which is not won,
		// shows its name in red.
		Play("hover Achievement3");
		Assert.Equal("Stop a total of 10 enemies", Text("TextInfoMedals"));
		Assert.Equal(Color.blue, Find<Text>("TextNameMedals").color);
	}
}
