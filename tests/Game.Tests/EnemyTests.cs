/*
 * Checks enemy kinds one at a time in a running level 1 battle: melee and ranged attacks on the
 * tower, health bars, bestiary records and each boss's special move. The constructor gives the
 * tower 1000 health so it outlasts every test. Each spawned enemy shares the field with the
 * level's own waves.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	public EnemyTests()
	{
		PlayerPrefs.SetInt("TowerHealth", 1000);
		StartBattle(1);
	}

	/// <summary>
	/// Returns the first enemy with exactly that object name, or null.
	/// </summary>
	static GameObject Named(string name) => Enemies().Select(e => e.gameObject).FirstOrDefault(g => g.name == name);

	[Fact]
	public void MeleeHitsTheTowerAndTheBestiaryRecordsIt()
	{
		Spawn("SKELETON", 4, -2.75f);
		Play("wait 5");
		TowerHealth tower = Object.FindObjectOfType<TowerHealth>();
		// Each melee hit removes an even amount, and the HP text and slider both follow the
		// tower's health.
		Assert.True(tower.CurrentHealth < 1000 && (1000 - tower.CurrentHealth) % 2 == 0);
		Assert.Equal("HP: " + tower.CurrentHealth + "/1000", Text("TextHealthTower"));
		Assert.Equal(tower.CurrentHealth / 1000f, Find<UnityEngine.UI.Slider>("SliderHealth").value);
		// The entry is keyed by the clone's name and holds the type name, health and damage.
		Assert.Equal("ENEMY_SKELETON 10 2", PlayerPrefs.GetString("ENEMY_SKELETON(Clone)"));
	}

	[Fact]
	public void DamageScalesTheHealthBarAndDeathHidesIt()
	{
		BaseEnemyHealth skeleton = Spawn("SKELETON", -5, -3).GetComponent<BaseEnemyHealth>();
		Play("wait 0.1");
		skeleton.TakeDamage(4);
		Assert.Equal(6, skeleton.CurrentHealth);
		// 6 of 10 health left scales the bar to 0.6.
		Assert.Equal(0.6f, skeleton.HPBar.transform.localScale.x, 3);
		skeleton.TakeDamage(7);
		Assert.False(skeleton.HPBar.activeSelf || skeleton.HPBackground.activeSelf);
		Assert.False(skeleton.GetComponent<MeleeEnemyController>().enabled);
		Assert.Contains("Die", skeleton.GetComponent<Animator>().triggers);
		Play("wait 1.1");
		Assert.True(skeleton == null);
	}

	[Fact]
	public void ArcherStopsAtRangeAndShootsTheTower()
	{
		GameObject archer = Spawn("GOBLINARCHER", -6, -2.75f);
		float x = 0;
		bool shot = false;
		for (int i = 0; i < 70; i++)
		{
			// Kills every wave enemy on each step, so only the archer's arrows can reach the
			// tower.
			KillEnemies(other => other.gameObject == archer);
			Play("wait 0.2");
			shot |= GameObject.Find("EnemyArrow(Clone)") != null;
			// Records the x at step 30, about 6.2 seconds in; 7 - x in 5.5 to 9.1 puts the
			// stopping point between x -2.1 and 1.5.
			if (i == 30) x = archer.transform.position.x;
		}
		Assert.True(shot);
		Assert.True(Object.FindObjectOfType<TowerHealth>().CurrentHealth < 1000);
		Assert.Equal(x, archer.transform.position.x);
		Assert.InRange(7 - x, 5.5f, 9.1f);
	}

	[Fact]
	public void ShamanTotemHealsTheEnemies()
	{
		BaseEnemyHealth skeleton = Spawn("SKELETON", -8, -3).GetComponent<BaseEnemyHealth>();
		Spawn("SHAMANBOSS", -2, -2.75f);
		Play("wait 0.1");
		skeleton.TakeDamage(5);
		WaitUntil(() => GameObject.Find("TotemBlood(Clone)") != null, 15);
		Assert.NotNull(GameObject.Find("TotemBlood(Clone)"));
		int health = skeleton.CurrentHealth;
		Play("wait 2.1");
		// Within 2.1 seconds the totem must restore at least 2 health to the wounded skeleton.
		Assert.True(skeleton.CurrentHealth >= health + 2);
	}

	[Fact]
	public void SlimeBossEggBringsAChild()
	{
		Spawn("SLIME_BOSS", -2, -2.75f);
		WaitUntil(() => Named("ENEMY_SLIME(Clone)") != null, 15);
		Assert.NotNull(Named("ENEMY_SLIME(Clone)"));
		Assert.Contains("ENEMY_SLIME ", PlayerPrefs.GetString("ENEMY_SLIME(Clone)"));
	}

	[Fact]
	public void CrabBossEggsHatchCrabs()
	{
		Spawn("CRABBOSS", -2, -2.75f);
		WaitUntil(() => Named("CRAB_EGG(Clone)") != null, 15);
		Assert.Equal(2, Enemies().Count(e => e.name == "CRAB_EGG(Clone)"));
		Play("wait 3.5");
		Assert.Equal(0, Enemies().Count(e => e.name == "CRAB_EGG(Clone)"));
		Assert.Equal(2, Enemies().Count(e => e.name == "ENEMY_CRAB(Clone)"));
	}

	[Fact]
	public void StoneGolemBreaksIntoBabiesThatReturnAndRevivesIt()
	{
		StoneGolemBossHealth golem = Spawn("STONEGOLEMBOSS", 3, -2.75f).GetComponent<StoneGolemBossHealth>();
		Play("wait 0.1");
		// MaxHealth damage takes the golem to zero, which starts the break into babies and the
		// later revival at full health.
		golem.TakeDamage(golem.MaxHealth);
		Play("wait 2.5");
		Assert.Equal(3, Object.FindObjectsOfType<BabyGolemController>().Length);
		Assert.True(golem.WallGround.activeSelf);
		WaitUntil(() => golem.CurrentHealth > 0, 30);
		Assert.Equal(golem.MaxHealth, golem.CurrentHealth);
		Assert.Equal(3, golem.CurrentBabyGolem);
		Assert.True(golem.HPBar.activeSelf);
		Assert.Equal("Revival", golem.GetComponent<Animator>().state);
	}
}
