using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 33: waves and enemies (CannonSpawn myInit/Spawn/SpawnPattern, CivilianSpawn, SpawnCheck, ObjectPool,
/// Enemy.OnHit/AttackPlayer/HurtPlayer, civilian and spitter, PoisonSpit, TriggerDeadZone).</summary>
public class WaveTests : GameTest
{
	[Fact]
	public void LevelDataSendsAWaveThatAttacksThePlayerAndDies()
	{
		Control.state = GameState.KENDO;
		Control.sceneId = 1;
		Control.life = 5;
		Scene();
		var zombie = EnemyPrefab<Enemy>("EnemyZombie", Enemy.ZombieType.ENEMYZOMBIE);
		EnemyPrefab<Civilian>("EnemyCivilian", Enemy.ZombieType.CIVILIAN).coin = 0;
		var spitter = EnemyPrefab<EnemySpitter>("EnemySpitter", Enemy.ZombieType.ENEMYSPITTER);
		spitter.spitTime = spitter.spitCount = 100;
		spitter.spitCharge = 0.1f;
		spitter.warn01 = spitter.warn02 = spitter.warn03 = new GameObject("warn");
		Prefab("FxPoisonSpit").AddComponent<PoisonSpit>().type = "POISON";
		var screen = Prefab("FxPoisonScreen");
		screen.AddComponent<MeshFilter>();
		screen.AddComponent<MeshRenderer>();
		screen.AddComponent<VALVIVEXSprite>();
		screen.AddComponent<FxPoisonScreen>();
		var spawner = Add<CannonSpawn>();
		spawner.lastWave = 99;
		spawner.spawnPoints = Enumerable.Range(0, 10).Select(i => new GameObject("point") { transform = { position = new Vector3(i - 5, -1, 100) } }.transform).ToArray();
		var deadZone = Add<TriggerDeadZone>();

		// Scene 1, normal mode: three zombies to send, no boss; spawning starts after 2 s, a civilian first.
		spawner.myInit();
		Assert.Equal(3, CannonSpawn.monsterCount);
		Assert.False(CannonSpawn.bossStage);
		Run(2.1f);
		Assert.True(spawner.spawn);
		var civilian = (Civilian)Object.FindObjectOfType(typeof(Civilian));
		Assert.Equal(1, civilian.hp);
		// Pattern "01" every 150 physics steps: one zombie with the data's hp 1.
		Run(3.5f);
		var first = Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().Single(e => e.GetType() == typeof(Enemy));
		Assert.Equal(2, CannonSpawn.monsterCount);
		Assert.Equal(2, CannonSpawn.enemyInScene);
		Assert.Equal(1, first.hp);
		Assert.Equal(Enemy.EnemyState.WALK, first.enemyState);
		// A paused game skips its turn.
		Control.pause = true;
		Run(3f);
		Control.pause = false;
		Assert.Equal(2, CannonSpawn.monsterCount);

		// Hitting the civilian costs a life; the zombie reaching the dead zone hits the player once.
		civilian.OnHit(BallType.NORMAL);
		Assert.Equal(4, Control.life);
		Control.gameState = "WIN";
		deadZone.gameObject.SendMessage("OnTriggerEnter", first.collider);	// ignored out of play
		Assert.Equal(Enemy.EnemyState.WALK, first.enemyState);
		Control.gameState = "PLAY";
		deadZone.gameObject.SendMessage("OnTriggerEnter", first.collider);
		Assert.True(first.hitDeadZone);
		Run(0.5f);
		Assert.Equal(3, Control.life);
		// The attack ends: the zombie falls without paying coins, then sinks back into the pool.
		first.animate.CrossFade("idle", 0.1f);
		Run(0.1f);
		Assert.True(first.dead);
		Assert.Equal(0, Control.coinGet);
		Run(7f);
		Assert.False(first.gameObject.active);
		Assert.Same(first.gameObject, ObjectPool.instance.GetObjectForType("EnemyZombie", true));

		// A spitter sent close by spits at the player.
		spawner.SpawnName("EnemySpitter", new Vector3(0, -0.5f, 115.5f));
		Run(4.5f);
		Assert.Equal(2, Control.life);
		Assert.NotNull(Object.FindObjectOfType(typeof(FxPoisonScreen)));
		// A zombie killed by a ball pays its coin.
		var spit = (EnemySpitter)Object.FindObjectOfType(typeof(EnemySpitter));
		spit.OnHit(BallType.NORMAL);
		Assert.Equal(1, Control.coinGet);
	}

	[Fact]
	public void SpawnCheckFindsZombiesNearAPoint()
	{
		var zombie = new GameObject("EnemyZombie") { tag = "Enemy" };
		zombie.AddComponent<BoxCollider>();
		zombie.AddComponent<Rigidbody>();
		zombie.transform.position = new Vector3(0, 0, 100);
		var near = new GameObject("check") { transform = { position = new Vector3(1, 0, 100) } }.AddComponent<SpawnCheck>();
		var far = new GameObject("check") { transform = { position = new Vector3(5, 0, 100) } }.AddComponent<SpawnCheck>();
		EngineLoop.Frame();
		Assert.False(near.allClear);
		Assert.True(far.allClear);
		Assert.True(near == null && far == null);
	}

	[Fact]
	public void BombsBlastTheirNeighboursWhileOtherKindsRegenerateShieldOrBlock()
	{
		Control.state = GameState.BALL;
		Control.sceneId = 1;
		Control.life = 5;
		Scene();
		Control.tutorialBomb = Control.tutorialRegenerator = Control.tutorialArmor = Control.tutorialInvincible = true;
		EnemyPrefab<Enemy>("EnemyZombie", Enemy.ZombieType.ENEMYZOMBIE);
		EnemyPrefab<EnemyBomb>("EnemyBomb", Enemy.ZombieType.ENEMYBOMB);
		EnemyPrefab<EnemyRegenerator>("EnemyRegenerator", Enemy.ZombieType.ENEMYREGENERATOR);
		EnemyPrefab<EnemyInvincible>("EnemyInvincible", Enemy.ZombieType.ENEMYINVINCIBLE).zombieColor = Enemy.ZombieColor.RED;
		var armor = EnemyPrefab<EnemyZombieArmor>("EnemyArmorZombie", Enemy.ZombieType.ENEMYARMOR);
		var helmet = new GameObject("helmet");
		helmet.transform.parent = armor.transform;
		helmet.AddComponent<BoxCollider>();
		helmet.AddComponent<Rigidbody>();
		armor.shieldRenderrer = helmet.AddComponent<MeshRenderer>();
		armor.shield = helmet.AddComponent<ZombieHelmet>();
		armor.shield.parent = armor.transform;
		Prefab("BlastForce").AddComponent<BlastForce>();
		Prefab("FxBlock");
		Prefab("Fx/FxBomb2");
		var spawner = Add<CannonSpawn>();
		spawner.maxEnemyInScene = 0;	// only the kinds sent by name below
		spawner.myInit();
		CannonSpawn.monsterCount = 20;
		var kinds = new[] { "EnemyBomb", "EnemyZombie", "EnemyRegenerator", "EnemyInvincible", "EnemyArmorZombie" };
		for (int i = 0; i < kinds.Length; i++)
			spawner.SpawnName(kinds[i], new Vector3(i < 2 ? -1 : i * 4, -0.5f, i == 1 ? 99 : 100));	// the zombie 1 m behind the bomb
		Run(1f);
		var all = Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().ToList();
		var zombie = all.Single(e => e.GetType() == typeof(Enemy));
		var regen = all.OfType<EnemyRegenerator>().Single();
		var immortal = all.OfType<EnemyInvincible>().Single();
		var armored = all.OfType<EnemyZombieArmor>().Single();

		// A ball sets the bomb off: it leaves the count at once, its blast kills the zombie beside it; both pay.
		all.OfType<EnemyBomb>().Single().gameObject.SendMessage("OnCollisionEnter", new Collision(Ball("Ball", BallType.NORMAL)));
		Assert.Equal(4, CannonSpawn.enemyInScene);
		Run(0.1f);
		Assert.True(zombie.dead);
		Assert.Equal(2, Control.coinGet);
		// A regenerator that survives a hit is back to full health 5 s later.
		regen.hp = regen.baseHp = 30;
		regen.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball("Ball", BallType.NORMAL)));
		Assert.Equal(20, regen.hp);
		Run(5.1f);
		Assert.Equal(30, regen.hp);
		// An immortal blocks a ball of another colour; thunder gets through.
		immortal.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball("Ball", BallType.NORMAL)));
		Assert.Equal(3, immortal.hp);
		Assert.NotNull(GameObject.Find("FxBlock(Clone)"));
		immortal.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball("Ball", BallType.THUNDER)));
		Assert.True(immortal.dead);
		// The armoured zombie walks shielded by turns; its raised shield stops a ball, a cannon ball goes through.
		for (int i = 0; i < 500 && !armored.useShield; i++)
			EngineLoop.Frame();
		armored.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball("Ball", BallType.NORMAL)));
		Assert.Equal(2, armored.hp);
		armored.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball("Ball_Cannon(Clone)", BallType.CANNON)));
		Assert.True(armored.dead);
		Assert.Null(armored.shield.transform.parent);	// the helmet is knocked off the body
		// A bomb that reaches the player blows up on him.
		spawner.SpawnName("EnemyBomb", new Vector3(0, -0.5f, 115));
		Run(1f);
		Add<TriggerDeadZone>().gameObject.SendMessage("OnTriggerEnter", ((EnemyBomb)Object.FindObjectOfType(typeof(EnemyBomb))).collider);
		Assert.Equal(4, Control.life);
		Assert.Null(Object.FindObjectOfType(typeof(EnemyBomb)));
		NoErrors();
	}

	[Fact]
	public void TheLastWaveOnceAllSentBanksTheCoinsOnce()
	{
		Control.state = GameState.BALL;
		Control.sceneId = 1;
		Scene();
		var spawner = Add<CannonSpawn>();
		spawner.lastWave = 0;	// a level of one wave
		spawner.myInit();
		CannonSpawn.monsterCount = 0;	// every zombie sent
		Control.coinGet = 5;
		int coins = System.Convert.ToInt32(UserData.Instance().data["COIN"]);
		Run(11f);	// spawning starts after 2 s, then three of its 3 s turns
		Assert.Equal(coins + 5, System.Convert.ToInt32(UserData.Instance().data["COIN"]));
	}

	static GameObject Ball(string name, BallType type)
	{
		var ball = new GameObject(name) { tag = "Ball", layer = 11 };
		ball.SetActive(false);
		ball.AddComponent<Ball>().ballType = type;
		return ball;
	}

	static void Scene()
	{
		PlayScene();
		Prefab("Kendo/KendoAttackableSign").AddComponent<KendoSign>();
		EngineLoop.Frame();
		Control.gameState = "PLAY";
	}
}
