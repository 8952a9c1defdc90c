/*
 * Runs enemy spawning for one level. myInit loads the level data, picks a boss from the scene id,
 * starts the music and a civilian spawner, and after a delay sets spawn so that FixedUpdate starts
 * calling Spawn. Spawn throttles itself by counting calls, then either closes out the level
 * (adding the collected coins to saved user data and possibly raising the objective level) or asks
 * FastSpawn for a group. FastSpawn rolls whether to spawn, then starts a SpawnPattern coroutine at
 * a random spawn point, and each SpawnName call in it lowers monsterCount. State is shared through
 * static fields here and on Control and UserData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CannonSpawn : YieldDelegateCtrl
{
	/// <summary>
	/// Static handle to this spawner, written in both Awake and myInit.
	/// </summary>
	public static CannonSpawn instance;

	public static GameMode gameMode = GameMode.NORMAL;

	/// <summary>
	/// Percentage gate in FastSpawn: a roll of 0 to 99 above this value skips the spawn, so 80
	/// skips 19 rolls in 100 and 100 never skips.
	/// </summary>
	public float spawnRate = 80;
	/// <summary>
	/// Used two ways: Spawn waits spawnTime*60 calls, while CoSpawn waits spawnTime seconds.
	/// SetDifficulty sets it to 2.5.
	/// </summary>
	public float spawnTime = 2; //second
	public bool spawn;
	/// <summary>
	/// Enemies still to hand out this level. It is loaded from the spawn data's COUNT and lowered
	/// by one per SpawnName. A multi-enemy pattern can push it below zero, because it is checked
	/// only before a pattern starts.
	/// </summary>
	public static int monsterCount;
	/// <summary>
	/// Call counter that Spawn uses for throttling. Reset to 0 each time the interval passes.
	/// </summary>
	protected float spawnCount = 0;

	/// <summary>
	/// FastSpawn reads these in the order zombie, spitter, armor, bomb, invincible, regenerator. A
	/// roll of 0 to 99 below the value picks that type.
	/// </summary>
	protected int zombieChance = 20; //0-100
	protected int runningChance = 20;
	protected int angelChance = 20;
	protected int bigChance = 20;
	protected int armorChance = 20;
	protected int invincibleChance = 20;
	protected int spitterChance = 20;
	protected int regeneratorChance = 20;
	protected int bombChance = 20;
	protected int humanChance = 20;

	/// <summary>
	/// When true, groups are sent only while Control.bossExists is also true.
	/// </summary>
	public static bool bossStage = false;
	public static bool humanSpawn = false;

	public float spawnCheckRadius = 1.5f;
	public int startWave;
	public int lastWave = 1;
	/// <summary>
	/// Spawn and CoSpawn start a group only while the static enemyInScene is below this cap, which
	/// myInit resets to zero. A group that has started is sent out whole.
	/// </summary>
	public int maxEnemyInScene = 20;
	public static int enemyInScene = 0;
	/// <summary>
	/// FastSpawn indexes this from 0 to spawnSize-1, so it must hold at least spawnSize points.
	/// </summary>
	public Transform[] spawnPoints;
	public int spawnSize = 10;

	/// <summary>
	/// Added to this GameObject on the first myInit and reused on later ones.
	/// </summary>
	private CivilianSpawn civilianSpawn;

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void FixedUpdate()
	{
		if (spawn) Spawn();
	}

	public override void Update() { base.Update(); }

	/// <summary>
	/// Sets the spawn tuning to fixed values whatever dif is, and uses dif only to choose a boss.
	/// With spawnRate and zombieChance both at 100, FastSpawn then always sends a group.
	/// </summary>
	public virtual void SetDifficulty(int dif)
	{
		Hashtable dataList = ObjectiveControl.Instance().GetDataSpawn();
		spawnTime = 2.5f;
		spawnRate = 100;
		zombieChance = 100;
		armorChance = 10;
		invincibleChance = 10;
		spitterChance = 10;
		regeneratorChance = 10;
		bombChance = 10;
		// Convert.ToInt32 turns a missing (null) COUNT into 0, so Spawn goes straight to its
		// end-of-level check.
		monsterCount = System.Convert.ToInt32(dataList["COUNT"]);

		string bossPanth = string.Empty;
		// The boss choice repeats every eight scenes: dif 3, 11 and 19 give EnemyBoss_01, dif 7
		// and 15 give EnemyBoss_02, and any other value gives no boss.
		if (dif % 8 == 3)
			bossPanth = "EnemyBoss_01";
		else if (dif % 8 == 7)
			bossPanth = "EnemyBoss_02";
		else
			bossPanth = string.Empty;

		if (bossPanth != string.Empty)
		{
			Control.bossExists = true;
			bossStage = true;

			// The delegate captures bossPanth, and after the delay of 10 it loads the prefab and
			// creates it once.
			AddYieldDelegate(delegate() { Instantiate(Resources.Load(bossPanth)); }, 10);
		}
		else
			bossStage = false;
	}

	public virtual void SetMode(GameMode mode)
	{
		switch (mode)
		{
			case GameMode.NORMAL:
				break;
			case GameMode.HARD:
				break;
			case GameMode.HELL:
				break;
		}
	}

	public virtual void Spawn()
	{
		// Counts calls, not time. With spawnTime 2.5 the limit is 150, so the rest of the method
		// runs on every 151st call: 150 increments, then one pass.
		if (spawnCount < spawnTime * 60)
		{
			spawnCount += 1;
			return;
		}
		spawnCount = 0;

		// The counter is reset before these checks, so a paused or non-PLAY tick still uses up a
		// whole interval.
		if (Control.pause) return;
		if (Control.gameState != "PLAY") return;

		// Once every enemy of the last wave has been handed out, the coins are added to the saved
		// total once and spawning stops.
		if (monsterCount <= 0)
		{
			// If enemies run out while Control.difficulty is still below lastWave, nothing happens
			// here and Spawn keeps idling.
			if (Control.difficulty >= lastWave)
			{
				int userdataCoin = System.Convert.ToInt32(UserData.Instance().data[USERDATAKEY.COIN.ToString()]);
				// coinGet is added to the stored coin count; it is not cleared here, and spawning
				// stops below, so it is added once.
				UserData.Instance().data[USERDATAKEY.COIN.ToString()] = Control.coinGet + userdataCoin;
				// The objective level goes up only when all three objective flags are true. The
				// flags are then cleared for the next set.
				if (System.Convert.ToBoolean((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[0]])
				&& System.Convert.ToBoolean((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[1]])
				&& System.Convert.ToBoolean((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[2]]))
				{
					int userdataObjectiveLvl = System.Convert.ToInt32(UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()]);
					UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()] = userdataObjectiveLvl + 1;
					for (int i = 0; i < 3; ++i)
					{
						(UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[i]] = false;
					}
				}
				// Saves whether or not the objectives were completed, so the coin total is always
				// stored.
				UserData.Instance().Save();
				// In the shown code, only the delayed delegate in myInit sets this back to true.
				spawn = false;
			}
		}
		else if (enemyInScene < maxEnemyInScene && Control.difficulty <= lastWave)
		{
			// In a boss stage, groups keep coming only while the boss exists.
			if (bossStage)
			{
				if (Control.bossExists)
					FastSpawn();
			}
			else
			{
				FastSpawn();
			}
		}
	}

	/// <summary>
	/// This is the coroutine form of Spawn, with the same end-of-level bookkeeping, after which it
	/// ends. The loop ends for good as soon as the game pauses or leaves "PLAY"; it does not resume
	/// by itself.
	/// </summary>
	public virtual IEnumerator CoSpawn()
	{
		while (!Control.pause && Control.gameState == "PLAY")
		{
			if (monsterCount <= 0)
			{
				// Same close-out as Spawn, with yield break taking the place of spawn = false.
				if (Control.difficulty >= lastWave)
				{
					int userdataCoin = System.Convert.ToInt32(UserData.Instance().data[USERDATAKEY.COIN.ToString()]);
					UserData.Instance().data[USERDATAKEY.COIN.ToString()] = Control.coinGet + userdataCoin;
					if (System.Convert.ToBoolean((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[0]])
					&& System.Convert.ToBoolean((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[1]])
					&& System.Convert.ToBoolean((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[2]]))
					{
						int userdataObjectiveLvl = System.Convert.ToInt32(UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()]);
						UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()] = userdataObjectiveLvl + 1;
						for (int i = 0; i < 3; ++i)
						{
							(UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[i]] = false;
						}
					}
					UserData.Instance().Save();
					yield break;
				}
			}
			else if (enemyInScene < maxEnemyInScene && Control.difficulty <= lastWave)
			{
				if (bossStage)
				{
					if (Control.bossExists)
						FastSpawn();
				}
				else
				{
					FastSpawn();
				}
			}
			// Waits after every pass, including passes that spawned nothing or found the cap
			// reached.
			yield return new WaitForSeconds(spawnTime);
		}
	}

	/// <summary>
	/// Makes one decision per call, because every path through the while(true) loop reaches a
	/// break. The chosen name only decides whether a group is sent; which enemies appear comes from
	/// the pattern.
	/// </summary>
	public virtual void FastSpawn()
	{
		string attack = "None";
		int random;
		while (true)
		{
			// Integer Range(0, 100) yields 0 to 99.
			random = UnityEngine.Random.Range(0, 100);
			if (random > spawnRate)
				break;

			random = UnityEngine.Random.Range(0, 100);
			// Each type gets a fresh roll and the first hit wins, so later types are tried only
			// after earlier rolls miss. With zombieChance at 100, no later type is ever reached.
			if (random < zombieChance)
			{
				attack = "EnemyZombie";
				break;
			}

			random = UnityEngine.Random.Range(0, 100);
			if (random < spitterChance)
			{
				attack = "EnemySpitter";
				break;
			}

			random = UnityEngine.Random.Range(0, 100);
			if (random < armorChance)
			{
				attack = "EnemyArmorZombie";
				break;
			}

			random = UnityEngine.Random.Range(0, 100);
			if (random < bombChance)
			{
				attack = "EnemyBomb";
				break;
			}

			random = UnityEngine.Random.Range(0, 100);
			if (random < invincibleChance)
			{
				attack = "EnemyInvincible";
				break;
			}

			random = UnityEngine.Random.Range(0, 100);
			if (random < regeneratorChance)
			{
				attack = "EnemyRegenerator";
				break;
			}

			// Reached only when all six type rolls missed.
			attack = "None";
			break;
		}

		if (attack != "None")
		{
			// Integer Range returns 0 to spawnSize-1, and the float is cast back to int only for
			// use as an index.
			float spawnRdm = UnityEngine.Random.Range(0, spawnSize);
			Vector3 position = spawnPoints[(int)spawnRdm].position;
			// patternData must not be empty: Range(0, 0) returns 0, and index 0 would still be
			// read.
			int patternIndex = UnityEngine.Random.Range(0, UserData.Instance().patternData.Count);

			// The coroutine runs on this component, so its delayed spawns stop if this GameObject
			// is deactivated or the component is destroyed.
			this.StartCoroutine(SpawnPattern(System.Convert.ToInt32(UserData.Instance().patternData[patternIndex]), position));
		}
	}

	/// <summary>
	/// Takes a pooled enemy by prefab name at the given position, initialises its Enemy component
	/// and counts it against monsterCount.
	/// </summary>
	public virtual void SpawnName(string name, Vector3 position)
	{
		Enemy newEnemy;
		GameObject enemyObj;
		enemyObj = ObjectPool.instance.GetObjectForType(name, false, position, Quaternion.identity);
		// The cast assumes every pooled object of this name carries an Enemy component.
		newEnemy = (Enemy)enemyObj.GetComponent("Enemy");
		newEnemy.Init();
		monsterCount--;
	}

	/// <summary>
	/// Ids 0 to 25 each place a fixed group around position, with waits between spawns. Id 99 and
	/// any unlisted id spawn nothing and leave monsterCount unchanged. Offsets are in world units
	/// added to the chosen spawn point.
	/// </summary>
	public virtual IEnumerator SpawnPattern(int id, Vector3 position)
	{
		switch (id)
		{
			case 0:
				// Noise(0.4f, 0, 0.1f) moves each zombie up to 0.4 along x and 0.1 along z, so the
				// three do not stack on the same spot.
				SpawnName("EnemyZombie", position + Noise(0.4f, 0, 0.1f));
				yield return new WaitForSeconds(1);
				SpawnName("EnemyZombie", position + Noise(0.4f, 0, 0.1f));
				yield return new WaitForSeconds(1);
				SpawnName("EnemyZombie", position + Noise(0.4f, 0, 0.1f));
				break;
			case 1:
				SpawnName("EnemyZombie", position + Noise(1, 0, 0.5f));
				break;
			case 2:
				SpawnName("EnemyZombie", position + Noise(2, 0, 0.1f));
				yield return new WaitForSeconds(0.5f);
				SpawnName("EnemyZombie", position + Noise(2, 0, 0.2f));
				yield return new WaitForSeconds(0.5f);
				SpawnName("EnemyZombie", position + Noise(2, 0, 0.2f));
				break;
			case 3:
				SpawnName("EnemyZombie", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position + new Vector3(1, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position + new Vector3(-1, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position + new Vector3(2, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position + new Vector3(-2, 0, 0));
				break;
			case 4:
				SpawnName("EnemyArmorZombie", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(0.5f);
				SpawnName("EnemyZombie", position + new Vector3(1, 0, -1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position + new Vector3(-1, 0, -1));
				break;
			case 5:
				SpawnName("EnemyArmorZombie", position + Noise(0.4f, 0, 0.1f));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position + Noise(0.4f, 0, 0.1f));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position + Noise(0.4f, 0, 0.1f));
				break;
			case 6:
				SpawnName("EnemyArmorZombie", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position + new Vector3(1, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position + new Vector3(-1, 0, 0));
				break;
			case 7:
				SpawnName("EnemyArmorZombie", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position + new Vector3(1, 0, -1));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position + new Vector3(-1, 0, -1));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyBomb", position + new Vector3(0, 0, -1));
				break;
			case 8:
				SpawnName("EnemyBomb", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position + new Vector3(0, 0, 1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position + new Vector3(-1, 0, 0));
				break;
			case 9:
				SpawnName("EnemyBomb", position + new Vector3(-2, 0, 0.5f));
				yield return new WaitForSeconds(0.3f);
				SpawnName("EnemyBomb", position + new Vector3(2, 0, 0.5f));
				break;
			case 10:
				SpawnName("EnemyArmorZombie", position + new Vector3(1, 0, 0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position + new Vector3(-1, 0, 0));
				yield return new WaitForSeconds(3.0f);
				SpawnName("EnemyBomb", position + new Vector3(0, 0, 0));
				break;
			case 11:
				SpawnName("EnemySpitter", position + Noise(1, 0, 0));
				break;
			case 12:
				SpawnName("EnemySpitter", position + new Vector3(-0.5f, 0, 0));
				yield return new WaitForSeconds(3.0f);
				SpawnName("EnemyBomb", position + new Vector3(0.5f, 0, 0));
				break;
			case 13:
				SpawnName("EnemyArmorZombie", position + new Vector3(-0.5f, 0, 0.5f));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position + new Vector3(0.5f, 0, 0.5f));
				yield return new WaitForSeconds(1.0f);
				SpawnName("EnemySpitter", position + new Vector3(0, 0, 0));
				break;
			case 14:
				SpawnName("EnemyZombie", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position + new Vector3(-2, 0, 0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position + new Vector3(2, 0, 0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position + new Vector3(-1, 0, 0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position + new Vector3(2, 0, 0));
				break;
			case 15:
				SpawnName("EnemyArmorZombie", position + new Vector3(-1, 0, 0));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position + new Vector3(1, 0, 0));
				yield return new WaitForSeconds(1.0f);
				SpawnName("EnemyBomb", position + new Vector3(1, 0, 0));
				break;
			case 16:
				SpawnName("EnemyRegenerator", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position + new Vector3(0, 0, 1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position + new Vector3(1, 0, 0));
				break;
			case 17:
				SpawnName("EnemyBomb", position + new Vector3(0, 0, 0.5f));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyRegenerator", position + new Vector3(0, 0, 1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position + new Vector3(-1, 0, 0));
				break;
			case 18:
				SpawnName("EnemyArmorZombie", position + new Vector3(-0.5f, 0, 0.5f));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position + new Vector3(0.5f, 0, 0.5f));
				yield return new WaitForSeconds(1.0f);
				SpawnName("EnemyRegenerator", position + new Vector3(0, 0, 0));
				break;
			case 19:
				SpawnName("EnemySpitter", position + new Vector3(-2, 0, 0.5f));
				yield return new WaitForSeconds(0.3f);
				SpawnName("EnemySpitter", position + new Vector3(2, 0, 0.5f));
				break;
			case 20:
				SpawnName("EnemyBomb", position + new Vector3(-2, 0, 0.5f));
				yield return new WaitForSeconds(0.3f);
				SpawnName("EnemyBomb", position + new Vector3(2, 0, 0.5f));
				break;
			case 21:
				SpawnName("EnemyInvincible", position + new Vector3(1, 0, 0));
				break;
			case 22:
				SpawnName("EnemyArmorZombie", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(1.0f);
				SpawnName("EnemyRegenerator", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(1.0f);
				SpawnName("EnemyZombie", position + new Vector3(0, 0, 0));
				break;
			case 23:
				SpawnName("EnemyInvincible", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(2.0f);
				SpawnName("EnemyInvincible", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(2.0f);
				SpawnName("EnemyInvincible", position + new Vector3(0, 0, 0));
				break;
			case 24:
				SpawnName("EnemyInvincible", position + new Vector3(0, 0, 0));
				yield return new WaitForSeconds(1.0f);
				SpawnName("EnemyBomb", position + new Vector3(1, 0, 1));
				break;
			case 25:
				SpawnName("EnemyArmorZombie", position + Noise(0.4f, 0, 0.1f));
				break;
			case 99:
				break;
		}
	}

	/// <summary>
	/// Picks a uniform offset on each axis within plus or minus the given half-width. A width of 0
	/// gives 0 on that axis, as the y arguments in SpawnPattern do.
	/// </summary>
	public virtual Vector3 Noise(float x, float y, float z)
	{
		Vector3 creNoise = new Vector3();
		creNoise.x = UnityEngine.Random.Range(-x, x);
		creNoise.y = UnityEngine.Random.Range(-y, y);
		creNoise.z = UnityEngine.Random.Range(-z, z);
		return creNoise;
	}

	/// <summary>
	/// Uses the same spread on all three axes, y included.
	/// </summary>
	public virtual Vector3 Noise(float v)
	{
		float noiseX = UnityEngine.Random.Range(-v, v);
		float noiseY = UnityEngine.Random.Range(-v, v);
		float noiseZ = UnityEngine.Random.Range(-v, v);
		return new Vector3(noiseX, noiseY, noiseZ);
	}

	/// <summary>
	/// Per-level start. Mission data and the level are loaded before SetDifficulty reads the spawn
	/// data, and the music choice below depends on the bossStage value SetDifficulty sets.
	/// </summary>
	public virtual void myInit()
	{
		instance = this;
		UserData.Instance().LoadMissionData(Control.sceneId);
		enemyInScene = 0;
		ObjectiveControl.Instance().GetLevel((int)Control.gameMode, Control.sceneId);
		SetDifficulty(Control.sceneId);
		CheckUnlockDifficulty();

		// Seeds the generator from whole seconds since startup; for example, a level started at
		// 12.7 s uses seed 12.
		UnityEngine.Random.seed = (int)Time.time;
		humanSpawn = false;
		// The civilian spawner lives beside this one; each level restarts its loop.
		if (civilianSpawn == null) civilianSpawn = gameObject.AddComponent<CivilianSpawn>();
		// The coroutine is started on the civilian spawner itself, so it runs as part of that
		// component.
		civilianSpawn.StartCoroutine(civilianSpawn.Init(spawnPoints));

		if (bossStage)
		{
			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[33];
			SoundBank.soundBank.audioSource.Play();
		}
		else if (SoundBank.soundBank.audioSource.clip != SoundBank.soundBank.sound[32])
		{
			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[32];
			SoundBank.soundBank.audioSource.Play();
		}

		// After a delay of 2, the cannon is reset to a normal ball, a ball is recreated if none
		// exists, and spawning begins.
		AddYieldDelegate(delegate()
		{
			ControlCannon.instance.SetPowerup(BallType.NORMAL);
			if (ControlCannon.instance.ball == null)
				ControlCannon.instance.ReCreateBall();
			spawn = true;
			Control.handgunMode = false;
		}, 2);
	}

	/// <summary>
	/// Coroutine form of the boss step in SetDifficulty. It marks the boss stage at once and
	/// creates the prefab after 10 seconds; an empty name clears bossStage instead.
	/// </summary>
	public virtual IEnumerator CreateBoss(string str)
	{
		if (str != string.Empty)
		{
			Control.bossExists = true;
			bossStage = true;
			yield return new WaitForSeconds(10.0f);
			Instantiate(Resources.Load(str));
		}
		else
			bossStage = false;
	}

	public virtual void CheckUnlockDifficulty()
	{
		// Applies only from scene 9 up. In NORMAL mode it unlocks difficulty slot 1, in HARD mode
		// slot 2, each only if still locked; other modes unlock nothing.
		if (Control.sceneId > 8)
		{
			if (Control.gameMode == GameMode.NORMAL)
			{
				if (UserData.Instance().difficultyUnLocked[1] == false)
				{
					Control.UnlockDifficulty(1);
				}
			}
			else if (Control.gameMode == GameMode.HARD)
			{
				if (UserData.Instance().difficultyUnLocked[2] == false)
				{
					Control.UnlockDifficulty(2);
				}
			}
		}
	}

	public virtual void Main()
	{
		//do nothing
	}
}
