using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest
{
	[Fact]
	public void EnergyRegeneratesCooldownsTickAndAMissionStartsARunOrBackGoesToTitle()
	{
		var hud = ScoreTests.InGame();
		var title = TitleMenuTests.Title();
		var stages = ScoreTests.Stages();                // its idle spawner is CannonSpawn.instance
		var stage = new GameObject("stage_04");
		new GameObject("sky").transform.parent = stage.transform;
		Resources.Register("Scene/Scene00/stage_04", stage);
		Resources.Register("EnemyBoss_01", new GameObject("EnemyBoss_01"));
		EngineLoop.Frame();
		title.gameObject.SetActive(false);               // the map was opened over the title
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
		var mission = Add<MissionButton>("mission3");
		mission.mapId = 3;
		mission.onClickNotification = "";
		mission.onReleaseNotification = "Mission3";
		var hard = Add<MissionButton>("mission4");
		hard.mapId = 4;
		hard.onClickNotification = "";
		hard.onReleaseNotification = "Mission4";
		var refill = Add<EnergyButton>("energyButton");
		refill.onClickNotification = "";
		refill.onReleaseNotification = "Refill";
		var back = Add<BtnWorldBack>("back");
		back.onClickNotification = "";
		back.onReleaseNotification = "WorldBack";
		go.SetActive(true);
		Assert.False(popGo.active);

		Run(1.5f);                                       // energy 10 gains one as its timer runs out
		Assert.Equal(11, WorldMapNotification.energy);
		Assert.Equal("Energy 11/30: 60", map.txtEnergy.text);
		Tap("WorldBack");                              // not in the world map state: stays
		Assert.False(title.gameObject.active);
		Control.ChangeState(GameState.WORLDMAP);         // as the map's opener would
		Assert.True(map.scroll.enabled);
		Run(4f);
		Assert.Equal(new[] { 4, 9, 14, 0, 0, 9, 0, 4 }, WorldMapNotification.mapCooldown);

		Tap("Mission3");                               // the popup shows the mission data of stage 3
		Run(0.1f);
		Assert.True(popGo.active);
		Assert.Equal(3, pop.mapId);
		Assert.Equal("COLLOSIUM", pop.txtTitle.Text);
		Assert.Equal("KENDO", pop.txtWeapon.Text);
		Assert.Equal("NORMAL", pop.txtDifficulty.Text);
		Assert.Equal("KILL ALL ZOMBIES. USE 5 ENERGY. REWARD 100 G", pop.txtDescription.Text);
		Assert.True(pop.btnButton.buttonActive);         // map 3 has cooled down

		WorldMapNotification.energy = 3;
		Tap("StartMission");                           // not enough energy: nothing starts
		Assert.Equal(3, WorldMapNotification.energy);
		Assert.True(popGo.active && go.active);
		Tap("ExitPopup");
		Assert.False(popGo.active);
		Tap("Refill");
		Assert.Equal(30, WorldMapNotification.energy);
		Assert.StartsWith("Energy 30/30", map.txtEnergy.text);
		Tap("WorldBack");                              // back: the title shows again over the map
		Run(0.5f);
		Assert.True(title.gameObject.active);
		Assert.Equal(GameState.MAINMENU, Control.state);
		Assert.False(map.scroll.enabled);

		title.gameObject.SetActive(false);
		Control.ChangeState(GameState.WORLDMAP);
		Tap("Mission4");                               // CHINATOWN, HARD, no cooldown
		Run(0.1f);
		Tap("StartMission");                           // the run starts: 5 energy spent and saved
		Assert.Equal(25, WorldMapNotification.energy);
		Assert.Equal(25, PlayerPrefs.GetInt("ENERGYDATA"));
		Assert.Equal(4, WorldMapNotification.playMapId);
		Assert.Equal(30, map.cooldown);
		Assert.False(go.active || popGo.active);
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
	}
}
