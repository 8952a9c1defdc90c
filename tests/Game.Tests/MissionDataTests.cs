using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 3: stage, mission and spawn-pattern data read from the plists (mission, objective).</summary>
public class MissionDataTests : GameTest
{
	[Fact]
	public void LevelStartReadsSpawnDataPatternsAndEnemyStats()
	{
		UserData ud = new GameObject("UserData").AddComponent<UserData>();
		var sound = new GameObject("SoundBank");
		var bank = sound.AddComponent<SoundBank>();
		bank.sound = new AudioClip[60];
		bank.audioSource = sound.AddComponent<AudioSource>();
		CannonSpawn spawner = Add<CannonSpawn>();
		Run(0.1f);

		// a level starts as GameSceneControl starts it: scene 0 in NORMAL
		Control.sceneId = 0;
		Control.gameMode = GameMode.NORMAL;
		spawner.myInit();
		Assert.Equal(new ArrayList { 1 }, ud.patternData); // PATTERNDEFAULT "01"
		Assert.Contains("Warning: key not founded. use default", EngineLoop.Log);
		Assert.Equal(3, CannonSpawn.monsterCount);
		Assert.Equal(1, ObjectiveControl.Instance().GetLevelCount());

		// HARD has a single spawn entry: scene 2 falls back to it
		Control.sceneId = 2;
		Control.gameMode = GameMode.HARD;
		spawner.myInit();
		Assert.Contains("Warning: Spawn data not found. use default data", EngineLoop.Log);
		Assert.Equal(4, CannonSpawn.monsterCount);
		Assert.Equal(4, ObjectiveControl.Instance().GetDataSpawn()["COUNT"]);
		NoErrors();

		ObjectiveControl objectives = ObjectiveControl.Instance();
		Assert.Equal(2, objectives.GetZombiesHP(Enemy.ZombieType.ENEMYREGENERATOR));
		Assert.Equal(10, objectives.GetZombiesHP(Enemy.ZombieType.BOSS));
		Assert.Equal(1, objectives.GetZombiesATK(Enemy.ZombieType.ENEMYZOMBIE));
		Assert.Equal(1, objectives.GetZombiesPower(Enemy.ZombieType.ENEMYARMOR));
		Assert.Equal(200, objectives.GetUpGradeCost(BUYUPGRADETYPE.HEART, 2));
		Assert.Equal(400, objectives.GetUpGradeCost(BUYUPGRADETYPE.POWERSLOT, 4));
		Assert.Equal(-1, objectives.GetUpGradeCost(BUYUPGRADETYPE.POWERSLOT, 5)); // past the last level
		Assert.True(((Hashtable)objectives.GetCost(COSTTYPE.UPGRADE)).ContainsKey("AMMO"));

		// a world-map mission: stage 4, mission 0 (its own PATTERN00), then one that does not exist
		ud.LoadMissionData(4, 0);
		Assert.Equal("CHINATOWN", ud.GetTitle());
		Assert.Equal(GameState.BALL, ud.GetWeapon());
		Assert.Equal(new[] { 1, 5, 100, 60 }, new[] { ud.GetDifficulty(), ud.GetEnergy(), ud.GetReward(), ud.GetCooldown() });
		Assert.Contains("Warning: found key", EngineLoop.Log);
		ud.LoadMissionData(4, 1);
		Assert.Equal("----", ud.GetTitle());
		Assert.Equal("mission unavailble", ud.GetDescription());

		ud.ReadPattern("0307120"); // pairs of digits, an odd last one dropped
		Assert.Equal(new ArrayList { 3, 7, 12 }, ud.patternData);
		NoErrors();
	}
}
