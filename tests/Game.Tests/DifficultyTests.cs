/*
 * Tests the difficulty screen and unlocking. A selectMode object with three mode buttons and an
 * exit is built inactive, then opened as the title's tab would open it. Locked HARD and HELL have
 * their colliders disabled, so a touch over HARD keeps NORMAL. Tapping a mode sets
 * Control.gameMode and moves the highlight, and HARD also sets CannonSpawn.gameMode.
 * CheckUnlockDifficulty at scene 9 unlocks HARD once, with a banner that removes itself, and exit
 * restores the start button and back-key status 0.
 */
using UnityEngine;
using Xunit;

public class DifficultyTests : GameTest
{
	[Fact]
	public void LockedModesShowLockedChosenModeIsKeptAndStageNineUnlocksTheNext()
	{
		TitleMenuTests.Scene();
		var go = new GameObject("selectMode");
		go.SetActive(false);
		var s = go.AddComponent<SelectModeNotification>();
		s.startMenuItem = Item("start");
		s.window = new GameObject("window").AddComponent<BGMultiply>();
		s.window.mRender = s.window.gameObject.AddComponent<MeshRenderer>();
		s.highlight = new GameObject("highlight").transform;
		var shop = new GameObject("shop");
		shop.SetActive(false);
		s.shopNotification = shop.AddComponent<ShopNotification>();
		string[] modes = { "Normal", "Hard", "Hell" };
		s.button = new VALVIVEXButton[4];
		for (int i = 0; i < 3; i++)
		{
			var item = Item(modes[i]);
			item.onReleaseNotification = modes[i];
			var b = item.gameObject.AddComponent<VALVIVEXSelectModeButton>();
			b.textMesh = new GameObject(modes[i] + "Label").AddComponent<TextMesh>();
			// Clicks send nothing, so only release picks the mode, under the mode's own
			// notification name.
			b.onClickNotification = "";
			b.onReleaseNotification = modes[i];
			b.onReleaseEventName = modes[i] + "Tabbed";
			s.button[i] = b;
		}
		s.button[3] = Bind("ExitMode", "ExitSelectModeTabbed");
		go.SetActive(true);
		Run(0.1f);

		s.OnAppear();                                    // as the title's difficulty tab opens it
		// Opening sets back-key status 6, so a back press acts on this screen.
		Assert.Equal(6, BackAndroidButtCtrl.status);
		Assert.False(s.startMenuItem.gameObject.active);
		Assert.True(s.button[0].GetComponent<VALVIVEXMenuItem>().collider.enabled);
		for (int i = 1; i < 3; i++)                      // HARD and HELL are locked: no collider to press
		{
			Assert.False(s.button[i].GetComponent<VALVIVEXMenuItem>().collider.enabled);
			Assert.False(((VALVIVEXSelectModeButton)s.button[i]).textMesh.gameObject.active);
		}
		GameObject.Find("Cam_gui").transform.position = new Vector3(0f, 0f, -10f);
		s.button[1].transform.position = new Vector3(3f, 0f, 0f);	// around screen point (672, 320)
		MenuRoutingTests.Touch(0, 672f, 320f, TouchPhase.Began);
		MenuRoutingTests.Touch(0, 672f, 320f, TouchPhase.Ended);
		Assert.Equal(GameMode.NORMAL, Control.gameMode);	// locked HARD is not pressed
		Tap("Normal");
		Assert.Equal(GameMode.NORMAL, Control.gameMode);
		Assert.Equal(2.51f, s.highlight.localPosition.y, 3);

		// Reaching a scene past 8 in NORMAL unlocks HARD once, with its banner.
		var banner = new GameObject("DifficultyUnlock");
		banner.AddComponent<DifficultyUnlock>().thisMatt = banner.AddComponent<MeshRenderer>();
		// Registered so the spawner's unlock check has a banner to instantiate.
		Resources.Register("DifficultyUnlock", banner);
		var spawn = Add<CannonSpawn>();
		Control.sceneId = 9;
		spawn.CheckUnlockDifficulty();
		Assert.True(UserData.Instance().difficultyUnLocked[1]);
		// Only HARD unlocks from this NORMAL check, and HELL's flag stays false.
		Assert.False(UserData.Instance().difficultyUnLocked[2]);
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKDIFFICULTY01"));
		Assert.NotNull(GameObject.Find("DifficultyUnlock(Clone)"));
		Run(4.5f);                                       // slides in, stays 2 s, slides out and goes
		Assert.Null(GameObject.Find("DifficultyUnlock(Clone)"));
		Control.sceneId = 10;
		spawn.CheckUnlockDifficulty();                   // already unlocked: no second banner
		Assert.Null(GameObject.Find("DifficultyUnlock(Clone)"));

		Tap("Hard");
		Assert.Equal(GameMode.HARD, Control.gameMode);
		Assert.Equal(GameMode.HARD, CannonSpawn.gameMode);   // the round's end reads the mode from here
		Assert.Equal(1.87f, s.highlight.localPosition.y, 3);
		// Exit closes the screen over about half a second and puts the back-key status back to the
		// title's 0.
		Tap("ExitMode");
		Run(0.6f);
		Assert.Equal(0, BackAndroidButtCtrl.status);
		Assert.False(go.active);
		Assert.True(s.startMenuItem.gameObject.active);
		Assert.Equal(GameMode.HARD, Control.gameMode);   // the choice stays for the start button
	}
}
