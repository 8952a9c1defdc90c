using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest
{
	[Fact]
	public void EnergyRegeneratesCooldownsTickAndTheMissionPopupNeedsEnergy()
	{
		TitleMenuTests.Scene();
		var scroll = new GameObject("scroll");
		scroll.SetActive(false);
		var popGo = new GameObject("popup");
		popGo.SetActive(false);
		var pop = popGo.AddComponent<WorldMapPopup>();
		pop.scroll = scroll.AddComponent<Scroll>();
		foreach (var n in new[] { "txtDescription", "txtTitle", "txtDifficulty", "txtTimeLeft", "txtWeapon" })
			typeof(WorldMapPopup).GetField(n).SetValue(pop, new GameObject(n).AddComponent<fgSpriteTextMesh>());
		pop.btnButton = TitleMenuTests.Item("startMission");
		pop.button = new[] { TitleMenuTests.Bind("StartMission", "StartTabbed"), TitleMenuTests.Bind("ExitPopup", "ExitPopupTabbed") };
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
		var refill = Add<EnergyButton>("energyButton");
		refill.onClickNotification = "";
		refill.onReleaseNotification = "Refill";
		go.SetActive(true);
		Assert.False(popGo.active);

		Run(1.5f);                                       // energy 10 gains one as its timer runs out
		Assert.Equal(11, WorldMapNotification.energy);
		Assert.Equal("Energy 11/30: 60", map.txtEnergy.text);
		Run(4f);
		Assert.Equal(new[] { 4, 9, 14, 0, 0, 9, 0, 4 }, WorldMapNotification.mapCooldown);

		Press("Mission3");                               // the popup shows the mission data of stage 3
		Run(0.1f);
		Assert.True(popGo.active);
		Assert.Equal(3, pop.mapId);
		Assert.Equal("COLLOSIUM", pop.txtTitle.Text);
		Assert.Equal("KENDO", pop.txtWeapon.Text);
		Assert.Equal("NORMAL", pop.txtDifficulty.Text);
		Assert.Equal("KILL ALL ZOMBIES. USE 5 ENERGY. REWARD 100 G", pop.txtDescription.Text);
		Assert.True(pop.btnButton.buttonActive);         // map 3 has cooled down

		WorldMapNotification.energy = 3;
		Press("StartMission");                           // not enough energy: nothing starts
		Assert.Equal(3, WorldMapNotification.energy);
		Assert.True(popGo.active && go.active);
		Press("ExitPopup");
		Assert.False(popGo.active);
		Press("Refill");
		Assert.Equal(30, WorldMapNotification.energy);
		Assert.StartsWith("Energy 30/30", map.txtEnergy.text);
	}

	static void Press(string n) { TitleMenuTests.Press(n); }
}
