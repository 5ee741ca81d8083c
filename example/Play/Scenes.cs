// The host's part of the two scenes: the objects that Unity would load for MainMenu and
// GamePlay, built in code with every field that the game's scripts read.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		// The names are what Engine loads by; each builder runs when its scene is loaded.
		Engine.RegisterScene("MainMenu", BuildMainMenu);
		Engine.RegisterScene("GamePlay", BuildGamePlay);
	}

	static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f, 1);
	static readonly Color Blur = new Color(1, 1, 1, 0.3f);

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject g = new GameObject(name);
		// With worldPositionStays false, the position set below is relative to the parent rather
		// than to the world.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		// Activation comes last, after the object is placed under its parent.
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Panels start hidden unless the caller passes active: true.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, bool active = false)
	{
		GameObject g = Obj(name, parent, active: active);
		g.AddComponent<Image>();
		return g;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// offsetY shifts the box vertically from the object's origin. The tower, for example, uses
	/// -1.25.
	/// </summary>
	static Collider2D Box(GameObject g, float width, float height, float offsetY = 0)
	{
		Collider2D c = g.AddComponent<Collider2D>();
		c.size = new Vector2(width, height);
		c.offset = new Vector2(0, offsetY);
		return c;
	}

	/// <summary>
	/// This is an empty named object made into a prefab. The scripts only instantiate it and
	/// destroy the copy.
	/// </summary>
	static GameObject Fx(string name) => Engine.MakePrefab(Obj(name));

	static void Camera()
	{
		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShakeController>();
	}

	static void Audio()
	{
		AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
		audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
		audio.SoundSource = audio.gameObject.AddComponent<AudioSource>();
		// Every public AudioClip field gets a clip named after the field, so a new clip field on
		// AudioManager needs no change here.
		foreach (FieldInfo field in typeof(AudioManager).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(audio, new AudioClip { name = field.Name });
	}

	// MainMenu: the menu's panels and the logo, whose intro clip sends its three sound methods.
	static void BuildMainMenu()
	{
		Camera();
		Audio();
		MainMenuUIManager menu = Obj("MainMenuUIManager").AddComponent<MainMenuUIManager>();
		menu.PanelTextMenu = Obj("PanelTextMenu");
		menu.PanelTextMenu.AddComponent<Animator>();
		foreach (string button in new[] { "ButtonCampaign", "ButtonSetting", "ButtonQuit" })
			Label(button, menu.PanelTextMenu, button.Substring(6));
		// This uses Panel's default, so the fade panel starts hidden and has no parent.
		menu.PanelEffectFadeInFadeOut = Panel("PanelEffectFadeInFadeOut", null);
		menu.PanelSetting = Obj("PanelSetting", active: false);
		menu.TextMusicAudio = Label("TextMusicAudio", menu.PanelSetting);
		menu.TextSoundAudio = Label("TextSoundAudio", menu.PanelSetting);
		Label("ButtonClearData", menu.PanelSetting, "Clear Data");
		Label("ButtonBack", menu.PanelSetting, "Back");

		GameObject logo = Obj("Logo", y: 2);
		logo.AddComponent<LogoGame>();
		Animator intro = logo.AddComponent<Animator>();
		// The clip plays once. The three event times, 0.3, 0.6 and 1.0, fall inside its 1.5 s
		// length.
		intro.loop = false;
		intro.clipLength = 1.5f;
		intro.AddEvent(0.3f, "PlayAudioWooshLogo");
		intro.AddEvent(0.6f, "PlayAudioWooshBackground");
		intro.AddEvent(1.0f, "PlayAudioShowTextGame");
	}

	// Enemies: name, script kind, health, damage, speed, cool down, coins.
	static readonly (string name, string kind, int health, int damage, float speed, float coolDown, int coin)[] EnemyTable =
	{
		("BAT", "Melee", 6, 1, 0.35f, 1.5f, 5), ("SKELETON", "Melee", 10, 2, 0.3f, 1.5f, 5), ("SLIME", "Melee", 8, 2, 0.3f, 1.5f, 5),
		("GOBLIN", "Melee", 10, 2, 0.3f, 1.5f, 5), ("CRAB", "Melee", 8, 2, 0.3f, 1.5f, 5), ("SUICIDEGOBLIN", "Melee", 6, 4, 0.4f, 1.5f, 5),
		("ORC", "Melee", 16, 3, 0.25f, 1.5f, 8), ("OGRE", "Stone", 20, 4, 0.2f, 2, 10), ("TROLL", "Stone", 20, 4, 0.2f, 2, 10),
		("MAGE", "LongRange", 8, 2, 0.3f, 3, 6), ("GOBLINCANNON", "LongRange", 12, 3, 0.3f, 3, 8),
		("GOBLINARCHER", "LongRange", 8, 2, 0.3f, 3, 6), ("FIREBOMB", "LongRange", 8, 3, 0.3f, 3, 6),
		("BABYGOLEM", "BabyGolem", 5, 1, 0.5f, 1, 2), ("SLIME_BOSS", "SlimeBoss", 30, 3, 0.2f, 3, 20),
		("CRABBOSS", "CrabBoss", 30, 3, 0.2f, 3, 20), ("SHAMANBOSS", "ShamanBoss", 30, 3, 0.2f, 3, 20),
		("STONEGOLEMBOSS", "StoneGolemBoss", 30, 4, 0.2f, 3, 25),
	};

	/// <summary>
	/// Enemies() fills these before any call to Health reads them. Each GamePlay build overwrites
	/// them.
	/// </summary>
	static GameObject potion, fxBlood, fxDeathBurst, fxCoin, fxHit, fxStone;

	/// <summary>
	/// Every enemy shares the same effect and potion prefabs. The health bar and its background sit
	/// 1 unit above the body.
	/// </summary>
	static T Health<T>(GameObject enemy, int health, int coin) where T : BaseEnemyHealth, new()
	{
		T h = enemy.AddComponent<T>();
		h.MaxHealth = health;
		h.GetCoin = coin;
		h.Body = Obj("Body", enemy).transform;
		h.Body.gameObject.AddComponent<SpriteRenderer>();
		h.HPBackground = Obj("HPBackground", enemy, 0, 1);
		h.HPBackground.AddComponent<SpriteRenderer>();
		h.HPBar = Obj("HPBar", enemy, 0, 1);
		h.HPBar.AddComponent<SpriteRenderer>();
		h.FX_Blood = fxBlood;
		h.FX_DeathBurst = fxDeathBurst;
		h.Coin_FX_Particale = fxCoin;
		h.ObjectPotion = potion;
		return h;
	}

	static GameObject Body(string name, string tag)
	{
		GameObject g = Obj(name);
		g.tag = tag;
		g.AddComponent<Animator>();
		g.AddComponent<SpriteRenderer>();
		Box(g, 1, 1.5f);
		// A gravity scale of 0 keeps walkers on their spawn row. Thrown objects keep their default
		// gravity.
		g.AddComponent<Rigidbody2D>().gravityScale = 0;
		return g;
	}

	static GameObject Thrown(string name)
	{
		GameObject g = Obj(name);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<Rigidbody2D>();
		return Engine.MakePrefab(g);
	}

	// An enemy's arrow or cannon ball, tagged by its name.
	static GameObject Missile(string name, int damage)
	{
		GameObject g = Obj(name);
		// The tag is the object's name, so it is either "CannonBall" or "EnemyArrow".
		g.tag = name;
		g.AddComponent<SpriteRenderer>();
		Box(g, 0.5f, 0.3f);
		EnemyArrowController arrow = g.AddComponent<EnemyArrowController>();
		arrow.Speed = 3;
		arrow.Damage = damage;
		return Engine.MakePrefab(g);
	}

	static Dictionary<string, GameObject> Enemies()
	{
		potion = Obj("Potion");
		potion.tag = "Potion";
		potion.AddComponent<SpriteRenderer>();
		potion.AddComponent<PotionControl>();
		Box(potion, 0.6f, 0.6f);
		Engine.MakePrefab(potion);
		fxBlood = Fx("FX_Blood");
		fxDeathBurst = Fx("FX_DeathBurst");
		fxCoin = Fx("Coin_FX_Particale");
		fxHit = Fx("FX_Hit");
		fxStone = Fx("FX_StoneDieParticles");

		// Entries are keyed by the table's name column. Level strings, the tutorial list and the
		// boss builders all look them up here.
		var prefabs = new Dictionary<string, GameObject>();
		foreach (var e in EnemyTable)
		{
			// Only kinds ending in "Boss" get the "Boss" tag, which is the tag BabyGolemController
			// reacts to.
			bool boss = e.kind.EndsWith("Boss");
			GameObject g = Body("ENEMY_" + e.name, boss ? "Boss" : "Enemy");
			switch (e.kind)
			{
				case "Melee":
				case "Stone":
					// Melee and Stone share one controller and differ only in the health script
					// and its stone particles.
					if (e.kind == "Melee") Health<MeleeEnemyHealth>(g, e.health, e.coin);
					else Health<StoneEnemyHealth>(g, e.health, e.coin).FXStoneDieParticles = fxStone;
					MeleeEnemyController melee = g.AddComponent<MeleeEnemyController>();
					melee.MeleeEnemySpeed = e.speed;
					melee.CoolDown = e.coolDown;
					melee.Damage = e.damage;
					melee.FX_Hit = fxHit;
					melee.HitPosition = Obj("HitPosition", g, 0.5f).transform;
					break;
				case "BabyGolem":
					Health<BabyGolemHealth>(g, e.health, e.coin).FXStoneDieParticles = fxStone;
					BabyGolemController baby = g.AddComponent<BabyGolemController>();
					baby.MeleeEnemySpeed = e.speed;
					baby.Damage = e.damage;
					baby.FX_Hit = fxHit;
					baby.FX_Stone_Particles = fxStone;
					baby.FX_DeathBurst = fxDeathBurst;
					baby.HitPosition = Obj("HitPosition", g, 0.5f).transform;
					break;
				// Plain LongRange enemies and all four bosses land here. Each gets a
				// LongRangeEnemyController or a boss controller returned as one, then the shared
				// fields below.
				default:
					LongRangeEnemyController shooter = AddShooter(g, e.kind, e.health, e.coin, prefabs);
					shooter.Damage = e.damage;
					shooter.MoveSpeed = e.speed;
					shooter.CoolDown = e.coolDown;
					shooter.ShootPosition = Obj("ShootPosition", g, 0.5f, 0.3f).transform;
					// Only GOBLINCANNON fires cannon balls. Every other shooter, bosses included,
					// gets its own EnemyArrow prefab carrying its damage.
					shooter.Arrow = Missile(e.name == "GOBLINCANNON" ? "CannonBall" : "EnemyArrow", e.damage);
					break;
			}
			prefabs[e.name] = Engine.MakePrefab(g);
		}
		return prefabs;
	}

	static LongRangeEnemyController AddShooter(GameObject g, string kind, int health, int coin, Dictionary<string, GameObject> prefabs)
	{
		switch (kind)
		{
			case "SlimeBoss":
				Health<SlimeBossHealth>(g, health, coin);
				SlimeBossController slime = g.AddComponent<SlimeBossController>();
				slime.ObjectEgg = Thrown("SlimeEgg");
				// SLIME must come before SLIME_BOSS in EnemyTable, or this lookup throws
				// KeyNotFoundException. CRAB and BABYGOLEM follow the same rule for their bosses.
				slime.ChildEnemy = prefabs["SLIME"];
				slime.FX_SpawnEnemy = Fx("FX_SpawnEnemy");
				return slime;
			case "CrabBoss":
				Health<CrabBossHealth>(g, health, coin);
				CrabBossController crab = g.AddComponent<CrabBossController>();
				crab.ObjectEgg = Thrown("CrabEggThrown");
				// The egg is an enemy of its own, with 3 health and worth 1 coin. After
				// TimeToEggHatch it yields a CRAB.
				GameObject egg = Body("CRAB_EGG", "Enemy");
				Health<CrabEggHealth>(egg, 3, 1);
				CrabEggController hatch = egg.AddComponent<CrabEggController>();
				hatch.TimeToEggHatch = 3;
				hatch.CrabEnemy = prefabs["CRAB"];
				crab.EggChildEnemy = Engine.MakePrefab(egg);
				crab.ShootEggPosition1 = Obj("ShootEggPosition1", g, 0.3f, 0.5f).transform;
				// The two egg throw points mirror each other at x = ±0.3.
				crab.ShootEggposition2 = Obj("ShootEggPosition2", g, -0.3f, 0.5f).transform;
				return crab;
			case "ShamanBoss":
				Health<ShamanBossHealth>(g, health, coin);
				ShamanBossController shaman = g.AddComponent<ShamanBossController>();
				GameObject totem = Obj("TotemBlood");
				totem.AddComponent<SpriteRenderer>();
				totem.AddComponent<TotemBloodController>().TimeToPlusBlood = 1;
				shaman.TotemObject = new[] { Engine.MakePrefab(totem) };
				shaman.TotemaPosition = new[] { Obj("TotemPosition1", g, 1, 1).transform, Obj("TotemPosition2", g, 1, -1).transform };
				return shaman;
			case "StoneGolemBoss":
				StoneGolemBossHealth golem = Health<StoneGolemBossHealth>(g, health, coin);
				golem.FX_StoneDieParticles = fxStone;
				golem.WallGround = Obj("WallGround", g, active: false);
				golem.GolemBoulder = Thrown("GolemBoulder");
				golem.BabyGolem = prefabs["BABYGOLEM"];
				// Each baby golem that reaches the boss raises this count in BabyGolemController.
				golem.MaxBabyGolem = 3;
				// The golem boss has no controller of its own, only the plain shooter.
				return g.AddComponent<LongRangeEnemyController>();
			default:
				Health<LongRangeEnemyHealth>(g, health, coin);
				return g.AddComponent<LongRangeEnemyController>();
		}
	}

	// A spell's object: a box that carries the damage script T.
	static T Damaging<T>(string name, float size) where T : MonoBehaviour, new()
	{
		GameObject g = Obj(name);
		g.AddComponent<SpriteRenderer>();
		Box(g, size, size);
		return g.AddComponent<T>();
	}

	// Five waves, 6 s apart; each entry is "ENEMY*count", spawned 2 s apart.
	static LevelManager.Level Level(Dictionary<string, GameObject> enemies, string[][] waves)
	{
		// waves needs at least five rows, or waves[i] throws; rows beyond the fifth are ignored.
		var level = new LevelManager.Level { ListWave = new List<LevelManager.Level.Wave>() };
		for (int i = 0; i < 5; i++)
		{
			var wave = new LevelManager.Level.Wave { ListEnemy = new List<LevelManager.Level.Wave.Enemy>() };
			foreach (string entry in waves[i])
			{
				// An entry without "*" throws on group[1], an unknown name throws
				// KeyNotFoundException, and a count that is not a number throws FormatException.
				string[] group = entry.Split('*');
				// "GOBLINARCHER*1" in the third wave (i = 2) gives one archer starting at 12.
				// Every group in a wave shares that start time.
				wave.ListEnemy.Add(new LevelManager.Level.Wave.Enemy { EnemyType = enemies[group[0]], NumberOfEnemyType = int.Parse(group[1]), TimeToStartEnemy = 6 * i, TimeToDelaySpawnNextEnemy = 2 });
			}
			level.ListWave.Add(wave);
		}
		return level;
	}

	// GamePlay: the level map, the battle, the tower and player, the skills, talents, upgrades,
	// bestiary and medals.
	static void BuildGamePlay()
	{
		Camera();
		Audio();
		// The prefab dictionary must exist before the levels and the tutorial list below use it.
		Dictionary<string, GameObject> enemies = Enemies();
		GameObject canvas = Obj("Canvas");

		// Tower and player
		GameObject towerObject = Obj("TOWER");
		towerObject.tag = "Tower";
		foreach (string part in new[] { "TowerTop", "TowerMiddle", "TowerBottom" })
			Obj(part, towerObject).AddComponent<SpriteRenderer>();
		Box(towerObject, 1.5f, 1.5f, -1.25f);
		TowerHealth tower = towerObject.AddComponent<TowerHealth>();
		tower.particlePlusBlood = towerObject.AddComponent<ParticleSystem>();
		tower.FX_Explosion = Fx("FX_Explosion");
		tower.FX_TowerFallIn = Fx("FX_TowerFallIn");
		GameObject playerDie = Obj("PlayerDie");
		playerDie.AddComponent<SpriteRenderer>();
		playerDie.AddComponent<Rigidbody2D>();
		tower.PlayerDieObject = Engine.MakePrefab(playerDie);

		GameObject player = Obj("Player", null, 6.8f, 0.5f);
		tower.PlayerObject = player;
		GameObject bow = Obj("Bow", player);
		player.AddComponent<PlayerController>()._hand = Obj("Hand", player).transform;
		Animator bowAnimator = bow.AddComponent<Animator>();
		bowAnimator.AddEvent(0.5f, "Shoot");
		Shooting shooting = bow.AddComponent<Shooting>();
		// The spawner sits at x = -9 and the player at 6.8, so this shoot point lies 0.6 toward
		// the incoming enemies.
		shooting.ShootPosition = Obj("ShootPosition", bow, -0.6f).transform;
		GameObject arrow = Obj("Arrow");
		arrow.tag = "Arrow";
		arrow.AddComponent<SpriteRenderer>();
		Box(arrow, 0.5f, 0.2f);
		arrow.AddComponent<ArrowController>().Speed = 0.3f;
		shooting.Arrow = Engine.MakePrefab(arrow);
		ShootingFireBalls fireBalls = bow.AddComponent<ShootingFireBalls>();
		fireBalls.CoolDown = 5;
		fireBalls.FireBallDirection = bow.transform;
		GameObject fireBall = Obj("FireBall");
		fireBall.AddComponent<SpriteRenderer>();
		SkillFireBall fireBallScript = fireBall.AddComponent<SkillFireBall>();
		fireBallScript.FireBallSpeed = 0.2f;
		fireBallScript.CFXM_Explosion = Engine.MakePrefab(Damaging<SkillAttackEnemy>("CFXM_Explosion", 2).gameObject);
		fireBalls.FireBallObject = Engine.MakePrefab(fireBall);

		// Managers
		GameManager game = Obj("GameManager").AddComponent<GameManager>();
		UIManager ui = Obj("UIManager").AddComponent<UIManager>();
		LevelManager levels = Obj("LevelManager").AddComponent<LevelManager>();
		SpawnerEnemys spawner = Obj("SpawnerEnemys", null, -9, 0).AddComponent<SpawnerEnemys>();
		// Enemies spawn with y between -3.5 and -2.
		spawner.LimitSpawnDown = -3.5f;
		spawner.LimitSpawnUp = -2f;
		TalentTreeManager talents = Obj("TalentTreeManager").AddComponent<TalentTreeManager>();
		talents.DefaultColor = Color.white;

		game.talentTree = talents;
		game.LvManager = levels;
		game.XP_ToLevelUp = new int[32];
		// Each step adds its index, giving triangular numbers: 0, 1, 3, 6, 10 and so on up to 496
		// at index 31.
		for (int i = 1; i < game.XP_ToLevelUp.Length; i++) game.XP_ToLevelUp[i] = game.XP_ToLevelUp[i - 1] + i;
		game.DropRate = new[] { 97, 97, 96 };
		game.TimeToGetStar = new[] { 40f, 60f, 90f };
		game.Tower = towerObject;
		game.Cursor = Fx("Cursor");
		// Both aspect ratios put the tower at the same spot.
		game.PositionTowerScreen_16x9 = new Vector3(7, -1.5f, 0);
		game.PositionTowerScreen_3x2 = new Vector3(7, -1.5f, 0);

		// Level i lines up with entry i of TextNameMap, TextInfMap, SpriteNameMap and the two
		// objective arrays, and with button "Level" + (i + 1).
		levels.ListLevel = new List<LevelManager.Level>
		{
			Level(enemies, new[] { new[] { "SKELETON*2" }, new[] { "BAT*2" }, new[] { "GOBLINARCHER*1", "GOBLIN*1" }, new[] { "TROLL*1" }, new[] { "SHAMANBOSS*1" } }),
			Level(enemies, new[] { new[] { "SLIME*2" }, new[] { "ORC*1", "MAGE*1" }, new[] { "OGRE*1" }, new[] { "GOBLINCANNON*1" }, new[] { "SLIME_BOSS*1" } }),
			Level(enemies, new[] { new[] { "CRAB*2" }, new[] { "SUICIDEGOBLIN*2" }, new[] { "FIREBOMB*1" }, new[] { "CRABBOSS*1" }, new[] { "STONEGOLEMBOSS*1" } }),
		};

		// The skills' controllers sit at the tower: their x bounds the targets.
		SkillFrigidBlast frigidBlast = Obj("FrigidBlastController", null, 6).AddComponent<SkillFrigidBlast>();
		frigidBlast.CoolDown = 5;
		frigidBlast.FrigidBlastObj = Engine.MakePrefab(Damaging<FrigidBlastAttackEnemy>("FrigidBlast", 2).gameObject);
		SkillPlagueBaneController plagueBane = Obj("PlagueBaneController", null, 6).AddComponent<SkillPlagueBaneController>();
		plagueBane.CoolDown = 5;
		plagueBane.PlagueBaneObj = Engine.MakePrefab(Damaging<SkillAttackEnemy>("PlagueBane", 2).gameObject);
		SkillWallFireController wallFire = Obj("WallFireController", null, 6).AddComponent<SkillWallFireController>();
		wallFire.CoolDown = 8;
		wallFire.FireObject = Engine.MakePrefab(Damaging<SkillAttackEnemy>("FireWall", 1).gameObject);
		SkillIceShardController iceShard = Obj("IceShardController", null, 6).AddComponent<SkillIceShardController>();
		iceShard.CoolDown = 8;
		iceShard.IceShardObj = Engine.MakePrefab(Damaging<SkillAttackEnemy>("IceShard", 2).gameObject);
		iceShard.IceStoneEffectParticle = Fx("IceStoneEffectParticle");
		iceShard.IceShardExplosion = Fx("IceShardExplosion");
		SkillHellFireController hellFire = Obj("HellFireController", null, 6).AddComponent<SkillHellFireController>();
		hellFire.CoolDown = 10;
		hellFire.HellFireObj = Engine.MakePrefab(Damaging<SkillAttackEnemy>("HellFire", 2).gameObject);
		hellFire.HellFireBombObj = Thrown("HellFireBomb");
		// This reuses the tower's explosion prefab. The gargoyle does the same below.
		hellFire.FX_Explosion = tower.FX_Explosion;
		SkillGargoyleController gargoyle = Obj("GargoyleController", null, 6).AddComponent<SkillGargoyleController>();
		gargoyle.CoolDown = 10;
		gargoyle.SpawnGargoylePosition = Obj("SpawnGargoylePosition", null, 9, 1).transform;
		GameObject gargoyleObject = Obj("Gargoyle");
		gargoyleObject.AddComponent<SpriteRenderer>();
		GargoyleController flyer = gargoyleObject.AddComponent<GargoyleController>();
		flyer.Speed = 0.1f;
		flyer.FX_Explosion = tower.FX_Explosion;
		GameObject bomb = Damaging<SkillAttackEnemy>("GargoyleBomb", 1).gameObject;
		// The bomb keeps its default gravity scale, unlike Body's 0.
		bomb.AddComponent<Rigidbody2D>();
		flyer.GargoyleBombObj = Engine.MakePrefab(bomb);
		gargoyle.GargoyleObj = Engine.MakePrefab(gargoyleObject);
		SkillArmyOfUndead armyUndead = Obj("ArmyOfUndeadController", null, 6).AddComponent<SkillArmyOfUndead>();
		armyUndead.CoolDown = 12;
		armyUndead.SpawnPosition = Obj("SpawnArmyPosition", null, 7, -2.75f).transform;
		ArmyUnDeadController army = Damaging<ArmyUnDeadController>("ArmyOfUndead", 1.5f);
		army.Damage = 10;
		army.Speed = 0.05f;
		armyUndead.ArmyOfUndeadObj = Engine.MakePrefab(army.gameObject);
		SkillWintersFreeze wintersFreeze = Obj("WintersFreezeController", null, 6).AddComponent<SkillWintersFreeze>();
		wintersFreeze.CoolDown = 15;
		WintersFreezeController iceDrop = Damaging<WintersFreezeController>("IceDrop", 1);
		iceDrop.Damage = 10;
		iceDrop.Speed = 0.1f;
		iceDrop.FX_Explosion = Fx("FX_IceExplosion");
		wintersFreeze.WintersFreezeObj = new[] { Engine.MakePrefab(iceDrop.gameObject) };

		ui.LvManager = levels;
		ui.spawnEnemy = spawner;
		ui.FireBall = fireBalls;
		ui.FrigidBlast = frigidBlast;
		ui.PlagueBase = plagueBane;
		ui.FireWall = wallFire;
		ui.IceShard = iceShard;
		ui.HellFire = hellFire;
		ui.Gargoyle = gargoyle;
		ui.ArmyUndead = armyUndead;
		ui.WintersFreeze = wintersFreeze;
		// The UI is given the bow, not the Player object.
		ui.Player = bow;
		ui.EnemyToturial = new[] { enemies["SKELETON"], enemies["BAT"] };
		ui.defaultColor = Color.white;
		ui.colorBlurEffect = Blur;
		ui.Background = Obj("Background");
		ui.Background.AddComponent<SpriteRenderer>();

		// HUD
		GameObject hud = Obj("HUD", canvas);
		ui.SliderHealth = Obj("SliderHealth", hud).AddComponent<Slider>();
		ui.TextHealthTower = Label("TextHealthTower", hud);
		ui.SliderXP = Obj("SliderXP", hud).AddComponent<Slider>();
		ui.TextXP = Label("TextXP", hud);
		ui.TextCoin = Label("TextCoin", hud);
		ui.ButtonSetting = Label("ButtonSetting", hud, "Setting").gameObject;
		Label("ButtonTalentTree", hud, "Talent Tree");
		ui.HandClickTallentTree = Panel("HandClickTallentTree", hud);
		ui.NotifObj = Obj("NotifObj", hud, active: false);
		ui.PanelEffectFadeInFadeOut = Panel("PanelEffectFadeInFadeOut", canvas);
		ui.PanelEffectWintersFreeze = Panel("PanelEffectWintersFreeze", canvas);

		// Level map and battle panel
		ui.PanelSelectLevel = Obj("PanelSelectLevel", canvas);
		foreach (string button in new[] { "ButtonTalents", "ButtonUpgrade", "ButtonBestiary", "ButtonMedals" })
			Label(button, ui.PanelSelectLevel, button.Substring(6));
		for (int i = 1; i <= 3; i++)
		{
			GameObject level = Obj("Level" + i, ui.PanelSelectLevel);
			level.AddComponent<Image>();
			// Only Level1 starts playable, with its button enabled, its flag shown and its lock
			// hidden. The other levels start the opposite way.
			level.AddComponent<Button>().enabled = i == 1;
			LevelUnlock unlock = level.AddComponent<LevelUnlock>();
			unlock.Star = new GameObject[3];
			for (int s = 0; s < 3; s++)
			{
				// Stars start hidden and grey.
				unlock.Star[s] = Obj("Star" + (s + 1), level, active: false);
				unlock.Star[s].AddComponent<Image>().color = Grey;
			}
			unlock.Flag = Obj("Flag", level, active: i == 1);
			unlock.Lock = Obj("Lock", level, active: i != 1);
			unlock.Crircle = Obj("Crircle", level);
			unlock.Crircle.AddComponent<Image>();
		}
		ui.PanelBattle = Panel("PanelBattle", canvas);
		ui.PanelBattle.AddComponent<Animator>();
		ui.TextMapName = Label("TextMapName", ui.PanelBattle);
		ui.TextInfoMap = Label("TextInfoMap", ui.PanelBattle);
		ui.ImageMap = Obj("ImageMap", ui.PanelBattle).AddComponent<Image>();
		ui.StarOfBattle = new[] { Panel("StarOfBattle1", ui.PanelBattle, true), Panel("StarOfBattle2", ui.PanelBattle, true), Panel("StarOfBattle3", ui.PanelBattle, true) };
		Label("ButtonBattle", ui.PanelBattle, "Battle");
		ui.TextNameMap = new[] { "Dark Forest", "Slime Swamp", "Rock Canyon" };
		ui.TextInfMap = new[] { "Skeletons and goblins march on the tower, led by a shaman.", "Slimes and ogres, and the Momma Slime behind them.", "Crabs and goblins, and the Rock Elemental." };
		ui.SpriteNameMap = new[] { "Maps/Map1", "Maps/Map2", "Maps/Map3" };
		ui.StringWorldObject1 = new[] { "Defend the tower", "Defend the tower", "Defend the tower" };
		ui.StringWorldObject2 = new[] { "Defeat the Shaman", "Defeat the Momma Slime", "Defeat the Rock Elemental" };

		ui.PanelBeginFight = Obj("PanelBeginFight", canvas, active: false);
		ui.PanelBeginFight.AddComponent<Animator>();
		ui.PanelWorldObjectives = Obj("PanelWorldObjectives", canvas, active: false);
		ui.PanelWorldObjectives.AddComponent<Animator>();
		ui.TextWorldObject1 = Label("TextWorldObject1", ui.PanelWorldObjectives);
		ui.TextWorldObject2 = Label("TextWorldObject2", ui.PanelWorldObjectives);
		Label("ButtonContinueBeginFight", ui.PanelWorldObjectives, "Continue");
		ui.PanelNotifWave = Obj("PanelNotifWave", canvas, active: false);
		ui.PanelNotifWave.AddComponent<Animator>();
		ui.TextWaveInfo = Label("TextWaveInfo", ui.PanelNotifWave);
		ui.PanelLevelUp = Obj("PanelLevelUp", canvas, active: false);
		ui.PanelLevelUp.AddComponent<Animator>();
		Label("TextLevelUp", ui.PanelLevelUp, "Level Up!");
		ui.PanelVictory = Panel("PanelVictory", canvas);
		GameObject board = Obj("VictoryBoard", ui.PanelVictory);
		// The victory Continue button starts hidden.
		Label("ButtonContinue", board, "Continue").gameObject.SetActive(false);
		ui.Star = new[] { Panel("VictoryStar1", board, true), Panel("VictoryStar2", board, true), Panel("VictoryStar3", board, true) };

		// In-game settings: child 0 the menu, child 1 the audio settings
		ui.PanelSetting = Obj("PanelSetting", canvas, active: false);
		ui.PanelSetting.AddComponent<Animator>();
		// Creation order sets the child index, so SettingMenu must be created before SettingAudio.
		GameObject settingMenu = Obj("SettingMenu", ui.PanelSetting);
		ui.ButtonRusume = Label("ButtonRusume", settingMenu, "Resume").gameObject;
		ui.ButtonSaveAndRetreat = Label("ButtonSaveAndRetreat", settingMenu, "Save and Retreat").gameObject;
		Label("ButtonSettingAudio", settingMenu, "Audio");
		Label("ButtonBackToMenu", settingMenu, "Main Menu");
		GameObject settingAudio = Obj("SettingAudio", ui.PanelSetting, active: false);
		ui.TextMusicAudio = Label("TextMusicAudio", settingAudio);
		ui.TextSoundAudio = Label("TextSoundAudio", settingAudio);
		Label("ButtonBackPanelSettingAudio", settingAudio, "Back");

		// Skill bar: the slots that hold the skill buttons
		ui.PanelSkill = Obj("PanelSkill", canvas);
		ui.SlotSkill = Panel("SlotSkill", ui.PanelSkill, true);
		var slots = new List<SlotSkill>();
		// There are nine slots. Every slot is given all nine skill buttons below, once they exist.
		for (int i = 1; i <= 9; i++) slots.Add(Obj("Slot" + i, ui.SlotSkill).AddComponent<SlotSkill>());

		// Talent tree: three trees of nine nodes, and the nine skill buttons
		ui.Panel_Talent_Tree = Obj("Panel_Talent_Tree", canvas, active: false);
		ui.TalentPointsText = Label("TalentPointsText", ui.Panel_Talent_Tree);
		Label("ButtonCloseTalentTree", ui.Panel_Talent_Tree, "Close");
		// Tree reads exactly nine names. Fewer throw IndexOutOfRangeException and extras are
		// ignored.
		talents.FireTree = Tree(ui.Panel_Talent_Tree, "Fireball", "Blaze", "Health", "WallOfFire", "Flamebound", "Windfire", "Hellfire", "Cambusion", "Pyromancer");
		talents.IceTree = Tree(ui.Panel_Talent_Tree, "FrigitBlast", "Permafrost", "Crystallize", "Ice_Shard", "BitterCold", "Icebound", "WintersFreeze", "Icebreaker", "Cryomancer");
		talents.UnholyTree = Tree(ui.Panel_Talent_Tree, "Plague_Bane", "Scourge", "Alchemist", "SGargoyle", "Undying", "Plaguebound", "ArmyOfUndead", "Afflicsion", "Necromancer");
		GameObject book = Obj("SkillBook", ui.Panel_Talent_Tree);
		// One button object serves both the UI and the talent tree.
		ui.ButtonSkillFireBall = talents.SkillFireBall = SkillButton("SkillFireBall", book);
		ui.ButtonSkillFrigidBlast = talents.SkillFrigitBlast = SkillButton("SkillFridBlast", book);
		ui.ButtonSkillIceShard = talents.IceShard = SkillButton("SkillIceShard", book);
		ui.ButtonSkillWintersFreeze = talents.WintersFreeze = SkillButton("SkillWinterFreeze", book);
		ui.ButtonSkillFireWall = talents.SkillFireWall = SkillButton("SkillWallOfFire", book);
		ui.ButtonSkillHellFire = talents.SkillHellFire = SkillButton("SkillHellFire", book);
		ui.ButtonSkillPlagueBane = talents.PlagueBane = SkillButton("SkillPlagueBane", book);
		ui.ButtonSkillGargoyle = talents.Gargoyle = SkillButton("SkillGargoyle", book);
		ui.ButtonSkillArmyUndead = talents.ArmyOfUndead = SkillButton("SkillArmyUndead", book);
		foreach (SlotSkill slot in slots)
		{
			slot.SkillFireBall = ui.ButtonSkillFireBall;
			slot.SkillFrigidBlast = ui.ButtonSkillFrigidBlast;
			slot.SkillIceShard = ui.ButtonSkillIceShard;
			slot.SkillWinterFreeze = ui.ButtonSkillWintersFreeze;
			slot.SkillWallOfFire = ui.ButtonSkillFireWall;
			slot.SkillHellFire = ui.ButtonSkillHellFire;
			slot.SkillPlagueBane = ui.ButtonSkillPlagueBane;
			slot.SkillGargoyle = ui.ButtonSkillGargoyle;
			slot.SkillArmyUndead = ui.ButtonSkillArmyUndead;
		}
		ui.PanelTallentsTreeSellectLevel = Obj("PanelTallentsTreeSellectLevel", canvas, active: false);
		ui.PanelToturialTalent = Panel("PanelToturialTalent", canvas);
		ui.PanelToturialFireBall = Panel("PanelToturialFireBall", canvas);
		ui.PanelTotorialIce = Panel("PanelTotorialIce", canvas);
		ui.PanelTotorialUnholy = Panel("PanelTotorialUnholy", canvas);
		ui.PanelHideFireTree = Obj("PanelHideFireTree", canvas, active: false);
		ui.PanelHideUnholyTree = Obj("PanelHideUnholyTree", canvas, active: false);
		ui.HandClickButtonFireBall = Panel("HandClickButtonFireBall", canvas);
		ui.HandDragButtonFireBall = Panel("HandDragButtonFireBall", canvas);
		ui.HandDragButtonFireBall.AddComponent<Animator>();
		ui.HandClickButtonIceFrigidBlast = Panel("HandClickButtonIceFrigidBlast", canvas);
		ui.HandDragButtonIceFrigidBlast = Panel("HandDragButtonIceFrigidBlast", canvas);
		ui.HandClickButtonPlagueBase = Panel("HandClickButtonPlagueBase", canvas);
		ui.HandDragButtonPlagueBase = Panel("HandDragButtonPlagueBase", canvas);

		// Upgrades: four rows of nine unit marks, and the coins each step costs
		ui.PanelUpgrade = Obj("PanelUpgrade", canvas, active: false);
		ui.PanelUpgrade.AddComponent<Animator>();
		ui.TextCoinUpgrade = Label("TextCoinUpgrade", ui.PanelUpgrade);
		Upgrade upgrade = ui.PanelUpgrade.AddComponent<Upgrade>();
		upgrade.TowerUnitPlus = Units(ui.PanelUpgrade, "TowerUnit");
		upgrade.LongbowUnitPlus = Units(ui.PanelUpgrade, "LongbowUnit");
		upgrade.ArrowUnitPlus = Units(ui.PanelUpgrade, "ArrowUnit");
		upgrade.SkillUnitPlus = Units(ui.PanelUpgrade, "SkillUnit");
		// There are ten costs for nine marks per row. The last, int.MaxValue, is a cost no smaller
		// coin total reaches.
		upgrade.Coins_ToUpgrade = new[] { 10, 20, 30, 40, 50, 60, 70, 80, 90, int.MaxValue };
		ui.PanelPopUpBonusCoin = Obj("PanelPopUpBonusCoin", canvas, active: false);
		Label("TextBonusCoin", ui.PanelPopUpBonusCoin, "Not enough coins: watch a video for bonus coins");

		// Bestiary: an entry for each enemy, read under the name its clones write
		ui.PanelBestiary = Obj("PanelBestiary", canvas, active: false);
		ui.PanelBestiary.AddComponent<Animator>();
		Text enemyName = Label("TextNameEnemy", ui.PanelBestiary);
		Text enemyHealth = Label("TextEnemyHealth", ui.PanelBestiary);
		Text enemyDamage = Label("TextEnemyDamage", ui.PanelBestiary);
		var pictures = new List<GameObject>();
		var entries = new List<EnemyDetectedControl>();
		foreach (var e in EnemyTable)
		{
			// "ENEMY_" + name matches Body's naming, plus the "(Clone)" suffix that Instantiate
			// adds to the spawned copy's name.
			EnemyDetectedControl entry = Obj("ENEMY_" + e.name + "(Clone)", ui.PanelBestiary).AddComponent<EnemyDetectedControl>();
			entry.gameObject.AddComponent<Image>().color = Grey;
			entry.EnemyDetected = Obj("Picture_" + e.name, ui.PanelBestiary, active: false);
			entry.EnemyDetected.AddComponent<Image>().color = Grey;
			entry.TextNameEnemy = enemyName;
			entry.TextEnemyHealth = enemyHealth;
			entry.TextEnemyDamage = enemyDamage;
			pictures.Add(entry.EnemyDetected);
			entries.Add(entry);
		}
		// This runs after the loop so every entry gets all the pictures, in EnemyTable order.
		foreach (EnemyDetectedControl entry in entries) entry.Enemy = pictures.ToArray();

		// Medals
		ui.PanelMedals = Obj("PanelMedals", canvas, active: false);
		ui.PanelMedals.AddComponent<Animator>();
		Text medalName = Label("TextNameMedals", ui.PanelMedals);
		Text medalInfo = Label("TextInfoMedals", ui.PanelMedals);
		string[,] medals =
		{
			{ "Hero", "Win a battle" }, { "Survivor", "Survive 30 minutes in Survivals Mode" }, { "Defender", "Stop a total of 10 enemies" },
			{ "Champion", "Win every level" }, { "Slayer", "Kill 200 enemy" }, { "Smith", "Max out  a single Upgrade" },
			{ "Rock Breaker", "Destroy the Rock Elemental before he or his Rock Babies damage your Tower" },
			{ "Archmage", "Max out of single Spell" }, { "Slime Hunter", "Kill a Momma Slime" },
		};
		// The bound 9 must match the number of rows in medals.
		for (int i = 0; i < 9; i++)
		{
			Achievement medal = Obj("Achievement" + (i + 1), ui.PanelMedals).AddComponent<Achievement>();
			medal.gameObject.AddComponent<Image>().color = Grey;
			medal.TextNameMedals = medalName;
			medal.TextInfoMedals = medalInfo;
			medal.StringMedalsName = medals[i, 0];
			medal.StringMedalsInfo = medals[i, 1];
		}
	}

	static GameObject[] Tree(GameObject panel, params string[] names)
	{
		GameObject[] nodes = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			nodes[i] = Obj(names[i], panel);
			// The first three nodes of each tree start open. Nodes 3 to 8 are locked, show their
			// cover and start at "0/3".
			Obj("LockCover", nodes[i], active: i >= 3);
			nodes[i].AddComponent<Image>();
			ClickHandler node = nodes[i].AddComponent<ClickHandler>();
			node.isLock = i >= 3;
			node.defaultColor = Color.white;
			node.blurEffectColor = Blur;
			node.textLevel = Label(names[i] + "Level", nodes[i], "0/3");
		}
		return nodes;
	}

	static GameObject SkillButton(string name, GameObject parent)
	{
		GameObject button = Obj(name, parent);
		// Skill buttons start locked: blurred, not clickable, and marked locked for dragging.
		button.AddComponent<Image>().color = Blur;
		button.AddComponent<Button>().enabled = false;
		button.AddComponent<CanvasGroup>();
		button.AddComponent<DragHandeler>().isLock = true;
		return button;
	}

	static GameObject[] Units(GameObject panel, string name)
	{
		// For "TowerUnit" this gives the row "TowerUnits" with marks "TowerUnit1" to "TowerUnit9",
		// all hidden.
		GameObject row = Obj(name + "s", panel);
		GameObject[] units = new GameObject[9];
		for (int i = 0; i < 9; i++) units[i] = Panel(name + (i + 1), row);
		return units;
	}
}
