/*
 * Drives level 1 battles through typed commands and checks combat by the "[sound] name" lines in
 * Output, by enemy and tower health, and by PlayerPrefs. Each test sets the stats it needs before
 * StartBattle. It places still, high-health dummies where arrows and spells land. Sounds are
 * counted from an Output offset recorded just before the commands under test, so earlier lines do
 * not count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : GameTest
{
	// An enemy that stands still where the spells land.
	static BaseEnemyHealth Dummy(float x)
	{
		// Speed 0 keeps the dummy where it was spawned. MaxHealth 1000 lets it take many hits, and
		// the asserts measure damage as 1000 minus CurrentHealth.
		GameObject dummy = Spawn("SKELETON", x, -2.75f);
		dummy.GetComponent<MeleeEnemyController>().MeleeEnemySpeed = 0;
		dummy.GetComponent<BaseEnemyHealth>().MaxHealth = 1000;
		return dummy.GetComponent<BaseEnemyHealth>();
	}

	/// <summary>
	/// Counts whole lines equal to "[sound] " plus the name, starting at character offset from;
	/// Trim removes a trailing '\r'.
	/// </summary>
	int Count(string sound, int from = 0) => Output.Substring(from).Split('\n').Count(l => l.Trim() == "[sound] " + sound);

	[Fact]
	public void ArrowsLeaveAlongTheAimHitForArrowDamageAndStopWhilePaused()
	{
		PlayerPrefs.SetInt("ArrowDamage", 4);
		StartBattle(1);
		BaseEnemyHealth target = Dummy(0);
		Play("mouse 0 -2.75");
		Vector3 from = GameObject.Find("ShootPosition").transform.position;
		// Polls in 0.05-second steps, for at most 60 steps or 3 seconds, until the first arrow
		// clone exists.
		for (int i = 0; i < 60 && GameObject.Find("Arrow(Clone)") == null; i++) Play("wait 0.05");
		Vector3 arrow = GameObject.Find("Arrow(Clone)").transform.position - from, aim = new Vector3(0, -2.75f, 0) - from;
		// The 2D cross product is near zero only when the arrow lies on the line from
		// ShootPosition to the aim point. For example, offset (-1, -0.5) against aim (-4, -2)
		// gives -1*-2 - (-0.5)*(-4) = 2 - 2 = 0.
		Assert.InRange(arrow.x * aim.y - arrow.y * aim.x, -0.05f, 0.05f);
		Assert.True(arrow.x < 0);
		Play("wait 3");
		Assert.True(target.CurrentHealth < 1000);
		// Each hit subtracts ArrowDamage, so any total loss is a multiple of 4; two hits leave
		// 992.
		Assert.Equal(0, (1000 - target.CurrentHealth) % 4);

		int before = Output.Length;
		// Opening the talent tree pauses the fight, so no arrow sound may follow in the next 3
		// seconds.
		Play("click ButtonTalentTree OnClickButtonTalentTree\nwait 3");
		Assert.Equal(0, Count("ArrowShootAudio", before));
	}

	[Fact]
	public void SpeedShootSetsTheRateOfArrows()
	{
		StartBattle(1);
		int before = Output.Length;
		Play("wait 5");
		int normal = Count("ArrowShootAudio", before);
		// The value is set mid-battle with no reload, and the shot count must double exactly, for
		// example 5 to 10.
		PlayerPrefs.SetFloat("SpeedShoot", 2);
		before = Output.Length;
		Play("wait 5");
		Assert.Equal(normal * 2, Count("ArrowShootAudio", before));
	}

	[Fact]
	public void DeathGivesXpLevelUpCoinsMedalAndPotions()
	{
		// These values, with StartBattle's level 4, make the first kill alone reach level 5, one
		// talent point and Achievement3.
		PlayerPrefs.SetInt("CurrentXP", 9);
		PlayerPrefs.SetInt("CountEnemyDie", 10);
		StartBattle(1);
		BaseEnemyHealth[] enemies = { Spawn("BAT", 0, -3).GetComponent<BaseEnemyHealth>(), Spawn("BAT", 1, -3).GetComponent<BaseEnemyHealth>(), Spawn("BAT", 2, -3).GetComponent<BaseEnemyHealth>() };
		Play("wait 0.1");
		enemies[0].TakeDamage(6);
		// An ice drop of Winter's Freeze lands on the dying bat: no second reward.
		Object.Instantiate(Object.FindObjectOfType<SkillWintersFreeze>().WintersFreezeObj[0], enemies[0].transform.position + Vector3.left * 0.5f, Quaternion.identity);
		Play("wait 0.1");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelCharacter"));
		Assert.Equal(1, PlayerPrefs.GetInt("PointsTalent"));
		Assert.Equal("XP: 0/15( Level 5 )", Text("TextXP"));
		Assert.NotNull(GameObject.Find("PanelLevelUp"));
		Assert.Equal("5", Text("TextCoin"));
		Assert.Equal(5, PlayerPrefs.GetInt("Coin"));
		Assert.NotEqual("", PlayerPrefs.GetString("Achievement3"));

		enemies[1].TakeDamage(6);
		Play("wait 1");
		Assert.Null(GameObject.Find("Potion(Clone)"));
		enemies[2].TakeDamage(6);
		Play("wait 1");
		Assert.NotNull(GameObject.Find("Potion(Clone)"));
		// Each of the two later kills adds one XP after the level-up reset: 0/15 becomes 2/15.
		Assert.Equal("XP: 2/15( Level 5 )", Text("TextXP"));
	}

	[Fact]
	public void PotionHealsTheTowerByThirtyUpToItsMaximum()
	{
		StartBattle(1);
		TowerHealth tower = Object.FindObjectOfType<TowerHealth>();
		for (int i = 0; i < 6; i++) Spawn("BAT", i - 3, -3);
		Play("wait 0.1");
		// The x < 3 filter keeps the six bats spawned at x -3 to 2 and leaves out enemies from the
		// waves.
		BaseEnemyHealth[] bats = Enemies().Where(e => e.name == "ENEMY_BAT(Clone)" && e.transform.position.x < 3).ToArray();
		foreach (BaseEnemyHealth bat in bats.Take(3)) bat.TakeDamage(6);
		Play("wait 1");
		Vector3 potion = GameObject.Find("Potion(Clone)").transform.position;
		// The default 100 health drops to 45, and the potion's 30 brings it to 75.
		tower.TakeDamage(55);
		Play("press " + potion.x + " " + potion.y);
		Assert.Equal(75, tower.CurrentHealth);
		Assert.Equal("HP: 75/100", Text("TextHealthTower"));
		Assert.Null(GameObject.Find("Potion(Clone)"));

		foreach (BaseEnemyHealth bat in bats.Skip(3)) bat.TakeDamage(6);
		Play("wait 1");
		potion = GameObject.Find("Potion(Clone)").transform.position;
		// A touch picks up the potion like a press does; 75 + 30 would be 105, which is capped at
		// 100.
		Play("touch " + potion.x + " " + potion.y);
		Assert.Equal(100, tower.CurrentHealth);
	}

	[Fact]
	public void EachSpellByKeyDamagesTheEnemiesAndShakesWhereItShould()
	{
		PlayerPrefs.SetInt("TowerHealth", 1000);
		StartBattle(1);
		CameraShakeController shake = Object.FindObjectOfType<CameraShakeController>();
		Play("mouse 2 -2.75");
		// Each entry gives a key, the one sound that key must log, and whether the camera must
		// shake.
		foreach (var (key, sound, shakes) in new[] { ("Q", "FireBallAudio", true), ("W", "SpellFrigidBlastAudio", false), ("E", "AudioSpellPlagueBane", true),
			("R", "SpellWallOfFireAudio", false), ("T", "SpellIceShardAudio", true), ("Y", "AudioSpellFireHell", true), ("U", "SpellGargoyleAudio", true),
			("I", "SpellArmyUndeadAudio", false), ("O", "SpellWintersFreezeAudio", true) })
		{
			foreach (BaseEnemyHealth enemy in Enemies()) Object.Destroy(enemy.gameObject);
			BaseEnemyHealth[] dummies = { Dummy(-3), Dummy(0), Dummy(2), Dummy(4) };
			Play("wait 0.1");
			int health = dummies.Sum(d => d.CurrentHealth), before = Output.Length;
			bool shook = false;
			Play("key " + key);
			// Samples the shake every 0.1 seconds for 6 seconds, because a short shake would end
			// between single checks.
			for (int i = 0; i < 60; i++)
			{
				Play("wait 0.1");
				shook |= shake.shakeDuration > 0;
			}
			Assert.True(Count(sound, before) == 1, key);
			Assert.True(dummies.Sum(d => d.CurrentHealth) < health, key);
			Assert.True(shook == shakes, key);
		}
	}

	[Fact]
	public void SpellButtonFiresAtTheTouchThenDimsUntilItsCoolDownEnds()
	{
		PlayerPrefs.SetInt("FrigitBlast", 1);
		PlayerPrefs.SetString("SkillFridBlast", "Slot2");
		StartBattle(1);
		BaseEnemyHealth dummy = Dummy(2);
		Play("wait 0.5");
		Assert.True(Find<Button>("SkillFridBlast").enabled);
		// The touch at (1.5, -3.25) sets where the spell lands, next to the dummy at x 2; the
		// click then casts it for 10 damage.
		Play("touch 1.5 -3.25\nclick SkillFridBlast OnClickButtonSkillFrigidBlast\nwait 0.5");
		Assert.Equal(1000 - 10, dummy.CurrentHealth);
		Assert.False(Find<Button>("SkillFridBlast").enabled);
		Assert.Equal(UIManager.Instance.colorBlurEffect, Find<Image>("SkillFridBlast").color);
		Play("click SkillFridBlast OnClickButtonSkillFrigidBlast");
		Assert.Contains("[SkillFridBlast is not clickable now]", Output);
		Play("wait 5");
		Assert.True(Find<Button>("SkillFridBlast").enabled);
		Assert.Equal(Color.white, Find<Image>("SkillFridBlast").color);
	}

	[Fact]
	public void SpellsFireOnlyInTheStreetWhileFightingAndOffCoolDown()
	{
		Load("GamePlay");
		Play("mouse 2 -2.75\nkey W\nclick UIManager OnClickButtonSkillPlagueBase");
		Assert.Equal(0, Count("SpellFrigidBlastAudio") + Count("AudioSpellPlagueBane"));
		Assert.Null(GameObject.Find("SkillPlagueBane"));

		StartBattle(1);
		// An aim above the street (y 2) or beyond it (x 8) must not cast.
		Play("mouse 2 2\nkey W\nmouse 8 -2.75\nkey W");
		Assert.Equal(0, Count("SpellFrigidBlastAudio"));
		// The second W comes 1 second after the first, during the cool-down, so the count stays 1.
		Play("mouse 2 -2.75\nkey W\nwait 1\nkey W");
		Assert.Equal(1, Count("SpellFrigidBlastAudio"));
	}
}
