using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Engine state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets its own PlayerPrefs file, builds its scene through the start's builders and
// plays it with the start's typed commands.
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	/// <summary>
	/// A fresh PlayerPrefs file per test instance, deleted in Dispose, so no test sees another's
	/// saves.
	/// </summary>
	readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".txt");

	protected GameTest()
	{
		PlayerPrefs.FilePath = prefs;
		Time.timeScale = 1;
		Input.mousePosition = Vector3.zero;
		Engine.Out = output;
		Engine.QuitRequested = false;
		Engine.ExceptionCount = 0;
		// A fixed seed makes random spawns, drops and spell spreads repeat from run to run.
		UnityEngine.Random.InitState(7);
		Scenes.Register();
	}

	protected string Output => output.ToString();

	protected void Load(string scene)
	{
		Engine.LoadScene(scene);
		// One frame after loading so the scene's Awake and Start have run.
		Engine.Frame();
	}

	protected bool Play(string commands)
	{
		foreach (string line in commands.Split('\n'))
			if (!Commands.Execute(line.Trim())) return false;
		return true;
	}

	// From the map to a fight on the level: a player past the tutorial.
	protected void StartBattle(int level, int levelCharacter = 4)
	{
		PlayerPrefs.SetString("FirstStart", "false");
		PlayerPrefs.SetInt("LevelCharacter", levelCharacter);
		Load("GamePlay");
		Play("click Level" + level + " OnClickButtonLevel " + level + "\nclick ButtonBattle OnClickButtonBattle\nwait 2.5\nclick ButtonContinueBeginFight OnClickButtonContinueBeginFight");
	}

	// Plays half a second at a time, doing the step's work first, until done or the time is up.
	protected void WaitUntil(Func<bool> done, float seconds, Action eachStep = null)
	{
		// Checks done before every step, so it may run up to 0.5 s past seconds.
		for (float t = 0; t < seconds && !done(); t += 0.5f)
		{
			eachStep?.Invoke();
			Play("wait 0.5");
		}
	}

	// Kills every living enemy but those spared, the way a spell does: through TakeDamage.
	protected static void KillEnemies(Func<BaseEnemyHealth, bool> spare = null)
	{
		foreach (BaseEnemyHealth enemy in Enemies())
			if (enemy.CurrentHealth > 0 && (spare == null || !spare(enemy))) enemy.TakeDamage(100);
	}

	protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	protected static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;

	protected static BaseEnemyHealth[] Enemies() => UnityEngine.Object.FindObjectsOfType<BaseEnemyHealth>();

	protected static GameObject Spawn(string enemy, float x, float y)
	{
		LevelManager levels = UnityEngine.Object.FindObjectOfType<LevelManager>();
		// Enemy prefabs come from the level wave lists by name "ENEMY_" + enemy; First throws if
		// no wave uses that enemy.
		GameObject prefab = levels.ListLevel.SelectMany(l => l.ListWave).SelectMany(w => w.ListEnemy)
			.Select(e => e.EnemyType).First(p => p.name == "ENEMY_" + enemy);
		return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
	}

	public void Dispose()
	{
		File.Delete(prefs);
		// Any exception the engine caught during the test fails it, and the output is shown.
		Assert.True(Engine.ExceptionCount == 0, Output);
	}
}
