using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 34: bosses (EnemyBoss_01, EnemyBoss_02, EnemyTentacle, BossHp, BossBorn).</summary>
public class BossTests : GameTest
{
	[Fact]
	public void SceneThreeBringsTheGuardingBossWhichFallsToAnOpenHit()
	{
		GuardingBoss();
		Assert.True(CannonSpawn.bossStage);
		Assert.True(Control.bossExists);
		Run(10.1f);
		var boss = (EnemyBoss_01)Object.FindObjectOfType(typeof(EnemyBoss_01));
		Assert.Equal(10, boss.hp);	// BOSS hp of the normal mode
		Assert.NotNull(Object.FindObjectOfType(typeof(BossBorn)));	// the rising smoke
		var bar = (BossHp)Object.FindObjectOfType(typeof(BossHp));
		Assert.Equal(5f, bar.transform.position.y);	// waits above the screen
		// While it walks guarded, a ball is blocked; a thunder hit does nothing to it.
		boss.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball()));
		boss.OnHit(BallType.THUNDER);
		Assert.Equal(10, boss.hp);
		Run(1.6f);
		Assert.Null(Object.FindObjectOfType(typeof(BossBorn)));
		// Its footwork drops the guard now and then: a ball then hits, the bar slides in and empties.
		for (int i = 0; i < 1000 && !boss.animate.IsPlaying("unguard"); i++)
			EngineLoop.Frame();
		NoErrors();
		Assert.Equal(4, Control.life);	// meanwhile its charge from the front line cost a life
		boss.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball()));
		Assert.True(boss.dead);
		Assert.False(Control.bossExists);
		Assert.Equal(0f, bar.gauge.transform.localScale.x);
		Run(1f);
		Assert.Equal(3.7f, bar.transform.position.y, 2);
	}

	[Fact]
	public void TheBigBossOpensOnlyOnceItsTentaclesAreDown()
	{
		var boss = BigBoss();
		Assert.Equal(20, boss.hp);
		var arms = new[] { boss.tentacle01, boss.tentacle02, boss.tentacle03 }.Select(t => t.GetComponent<EnemyTentacle>()).ToArray();
		Assert.True(arms.All(t => t.gameObject.active && t.hp == 1));
		// A ball against the guarded boss is blocked.
		Run(0.1f);
		boss.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball()));
		Assert.Equal(20, boss.hp);
		// A tentacle left alone strikes the player.
		Run(10f);
		Assert.True(Control.life < 5);
		foreach (var arm in arms)
			arm.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball()));
		Assert.True(arms.All(t => t.dead));
		Run(7f);
		Assert.True(boss.showWeakPoint);
		boss.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball()));
		Assert.Equal(10, boss.hp);
		Assert.Equal(0.5f, boss.hpGauge.gauge.transform.localScale.x);
		// Ten seconds later it closes again behind new tentacles.
		Run(10f);
		Assert.False(boss.showWeakPoint);
		Assert.True(boss.tentacle01.active);
	}

	[Fact]
	public void TheBigBossChargesAgainAfterABallBreaksItsCharge()
	{
		var boss = BigBoss();
		for (int i = 0; i < 1000 && !boss.prepareAttack; i++)
			EngineLoop.Frame();
		boss.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball()));
		Assert.False(boss.prepareAttack);
		Run(5f);	// the 4.5 s warning is over
		Assert.Equal(Enemy.EnemyState.WALK, boss.enemyState);
		for (int i = 0; i < 1000 && !boss.prepareAttack; i++)
			EngineLoop.Frame();
		Assert.True(boss.prepareAttack);
	}

	// Scene three with the guarding boss's prefab and the spawner started.
	static void GuardingBoss()
	{
		var prefab = BossScene<EnemyBoss_01>(3, Enemy.ZombieType.BOSS);
		prefab.warn01 = prefab.warn02 = prefab.warn03 = new GameObject("warn");
		prefab.animation_intro = "intro";
		prefab.animation_walk_unguard = "unguard";
		prefab.animation_charge = "charge";
		Spawner();
	}

	// The big boss's scene, 10 s on: the boss up with its three tentacles.
	static EnemyBoss_02 BigBoss()
	{
		var prefab = BossScene<EnemyBoss_02>(7, Enemy.ZombieType.BIGBOSS);
		prefab.warn01 = prefab.warn02 = prefab.warn03 = new GameObject("warn");
		EnemyPrefab<EnemyTentacle>("EnemyTentacle", Enemy.ZombieType.ETC);
		EnemyPrefab<EnemyTentacle>("EnemyTentacle_02", Enemy.ZombieType.ETC);
		Spawner();
		Run(10.1f);
		return EnemyBoss_02.enemyBoss_02;
	}

	// The scene of that number with five lives, and the prefab of the boss it brings.
	static T BossScene<T>(int sceneId, Enemy.ZombieType type) where T : Enemy
	{
		Control.sceneId = sceneId;
		Control.life = 5;
		Scene();
		return EnemyPrefab<T>(typeof(T).Name, type);
	}

	static void Scene()
	{
		Control.state = GameState.BALL;
		PlayScene();
		var smoke = Prefab("FxBossSmoke");
		smoke.AddComponent<MeshFilter>();
		smoke.AddComponent<MeshRenderer>();
		smoke.AddComponent<VALVIVEXSprite>();
		smoke.AddComponent<BossBorn>();
		var hp = new GameObject("BossHp");
		var gauge = new GameObject("gauge");
		gauge.transform.parent = hp.transform;
		Resources.Register("BossHp", hp);
		hp.AddComponent<BossHp>().gauge = gauge;
		EngineLoop.Frame();
		Control.gameState = "PLAY";
	}

	static CannonSpawn Spawner()
	{
		var spawner = Add<CannonSpawn>();
		spawner.lastWave = 99;
		spawner.spawnSize = 1;
		spawner.spawnPoints = new[] { new GameObject("point").transform };
		spawner.spawnPoints[0].position = new Vector3(0, -1, 90);
		EnemyPrefab<Enemy>("EnemyZombie", Enemy.ZombieType.ENEMYZOMBIE);	// the wave goes on beside the boss
		spawner.myInit();
		return spawner;
	}

	static GameObject Ball()
	{
		var ball = new GameObject("Ball") { tag = "Ball" };
		ball.SetActive(false);
		ball.AddComponent<Ball>();
		return ball;
	}
}
