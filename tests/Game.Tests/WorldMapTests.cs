using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest
{
	// The play scene and the title, with the map opened over the title: its popup, missions 3 and 4, refill and back.
	static WorldMapNotification Map(out TitleMenuNotification title, out IngameMenuNotification hud)
	{
		hud = ScoreTests.InGame();
		title = TitleMenuTests.Title();
		EngineLoop.Frame();
		title.gameObject.SetActive(false);
		var scroll = new GameObject("scroll");
		scroll.SetActive(false);
		var popGo = new GameObject("popup");
		popGo.SetActive(false);
		var pop = popGo.AddComponent<WorldMapPopup>();
		pop.scroll = scroll.AddComponent<Scroll>();
		foreach (var n in new[] { "txtDescription", "txtTitle", "txtDifficulty", "txtTimeLeft", "txtWeapon" })
			typeof(WorldMapPopup).GetField(n).SetValue(pop, new GameObject(n).AddComponent<fgSpriteTextMesh>());
		pop.btnButton = Item("startMission");
		pop.button = new[] { Bind("StartMission", "StartTabbed"), Bind("ExitPopup", "ExitPopupTabbed") };
		pop.btnMenu = new VALVIVEXMenuItem[0];
		var go = new GameObject("worldmap");
		go.SetActive(false);
		var map = go.AddComponent<WorldMapNotification>();
		map.popup = pop;
		map.txtEnergy = new GameObject("energy").AddComponent<TextMesh>();
		map.txtGold = new GameObject("gold").AddComponent<TextMesh>();
		map.scroll = scroll.GetComponent<Scroll>();
		map.buttonMenu = new VALVIVEXMenuItem[0];
		map.button = new VALVIVEXButton[0];
		foreach (int id in new[] { 3, 4 })
		{
			var mission = Add<MissionButton>("mission" + id);
			mission.mapId = id;
			mission.onClickNotification = "";
			mission.onReleaseNotification = "Mission" + id;
		}
		var refill = Add<EnergyButton>("energyButton");
		refill.onClickNotification = "";
		refill.onReleaseNotification = "Refill";
		var back = Add<BtnWorldBack>("back");
		back.onClickNotification = "";
		back.onReleaseNotification = "WorldBack";
		go.SetActive(true);
		return map;
	}

	[Fact]
	public void EnergyRegeneratesAMissionStartsARunWithItsCooldownAndBothAreKeptAcrossARestart()
	{
		TitleMenuNotification title;
		IngameMenuNotification hud;
		var map = Map(out title, out hud);
		var stages = ScoreTests.Stages();                // its idle spawner is CannonSpawn.instance
		var stage = new GameObject("stage_04");
		new GameObject("sky").transform.parent = stage.transform;
		Resources.Register("Scene/Scene00/stage_04", stage);
		Resources.Register("EnemyBoss_01", new GameObject("EnemyBoss_01"));
		Resources.Register("Manager/SoccerManager", new GameObject("SoccerManager"));
		var pop = map.popup;
		Assert.False(pop.gameObject.active);

		Run(1.5f);                                       // the map starts: nothing saved, energy 0 gains one as its timer runs out
		Assert.Equal(GameState.WORLDMAP, Control.state);
		Assert.True(map.scroll.enabled);
		Assert.Equal(1, WorldMapNotification.energy);
		Assert.Equal("Energy 1/30: 60", map.txtEnergy.text);

		Tap("Mission3");                               // the popup shows the mission data of stage 3
		Run(0.1f);
		Assert.True(pop.gameObject.active);
		Assert.Equal(3, pop.mapId);
		Assert.Equal("COLLOSIUM", pop.txtTitle.Text);
		Assert.Equal("KENDO", pop.txtWeapon.Text);
		Assert.Equal("NORMAL", pop.txtDifficulty.Text);
		Assert.Equal("KILL ALL ZOMBIES. USE 5 ENERGY. REWARD 100 G", pop.txtDescription.Text);
		Assert.True(pop.btnButton.buttonActive);         // map 3 has no cooldown
		Tap("StartMission");                           // not enough energy: nothing starts
		Assert.Equal(1, WorldMapNotification.energy);
		Assert.True(pop.gameObject.active && map.gameObject.active);
		Tap("ExitPopup");
		Assert.False(pop.gameObject.active);
		Tap("Refill");
		Assert.Equal(30, WorldMapNotification.energy);
		Assert.StartsWith("Energy 30/30", map.txtEnergy.text);

		Tap("Mission4");                               // CHINATOWN, BALL, HARD
		Run(0.1f);
		Tap("StartMission");                           // the run starts: 5 energy spent, the map's cooldown set, both saved
		Assert.Equal(25, PlayerPrefs.GetInt("ENERGYDATA"));
		Assert.Equal(60, WorldMapNotification.mapCooldown[4]);
		Assert.Equal(60, PlayerPrefs.GetInt("COOLDOWN_04"));
		Assert.Equal(4, WorldMapNotification.playMapId);
		Assert.Equal(GameState.BALL, Control.state);
		Assert.NotNull(GameObject.Find("SoccerManager(Clone)"));
		Assert.False(map.gameObject.active || pop.gameObject.active);
		Assert.Equal("PLAY", Control.gameState);
		Assert.Equal(Control.startLife, Control.life);
		Assert.True(hud.isAppear);
		Assert.Equal(GameMode.HARD, Control.gameMode);
		Assert.Equal(4, CannonSpawn.monsterCount);       // the HARD wave data
		Assert.Equal(1, UserData.Instance().GetBallData(BallType.SHOTGUN, BALLUPGRADETYPEKEY.UNLOCK));
		Assert.NotNull(Object.FindObjectOfType(typeof(GUICountdown)));
		Run(5f);                                         // after the countdown the stage slides in
		Assert.Equal("stage_04(Clone)", stages.currentScene.name);
		Assert.Null(GameObject.Find("EnemyBoss_01(Clone)"));
		Run(10f);                                        // then the boss comes
		Assert.NotNull(GameObject.Find("EnemyBoss_01(Clone)"));

		Restart();
		map = Map(out title, out hud);                   // energy and cooldowns come back as saved
		Assert.Equal(25, WorldMapNotification.energy);
		Assert.Equal(new[] { 0, 0, 0, 0, 60, 0, 0, 0 }, WorldMapNotification.mapCooldown);
		Run(0.5f);
		Tap("WorldBack");                              // back: the title shows again over the map
		Run(0.5f);
		Assert.True(title.gameObject.active);
		Assert.Equal(GameState.MAINMENU, Control.state);
		Assert.False(map.scroll.enabled);
		Object.Destroy(map.gameObject);                  // gone with its scene: later state changes leave its scroll alone
		Run(0.1f);
		Control.ChangeState(GameState.WORLDMAP);
		Assert.False(map.scroll.enabled);
	}
}
