/*
 * Builds the title screen and its scene in code, taps its buttons by notification name, and checks
 * which panels open, the game state and how a run starts. Scene must run first, because the
 * title's components use the saved data, sound bank, audio source and cameras it creates. Title
 * then wires buttons whose release notifications match the handler names. Title, Panel and Scene
 * are internal so that other test classes can reuse them.
 */
using UnityEngine;
using Xunit;

public class TitleMenuTests : GameTest
{
	[Fact]
	public void PanelsOpenOneAtATimeAndStartKicksOffARun()
	{
		Scene();
		var countdown = new GameObject("GUICountdown");
		// This is registered as the countdown prefab, so a started run can spawn
		// GUICountdown(Clone), which is checked after 1.5 s.
		Resources.Register("GUI/GUICountdown", countdown);
		var t = Title();
		Run(0.1f);
		Assert.Equal("0", t.fg_buyableCount.Text);      // nothing affordable with no coins
		UserData.Instance().BuyCoins(500);
		// OnEnable is called again so the count is read after the 500 coins are added.
		t.OnEnable();
		Assert.Equal("22", t.fg_buyableCount.Text);     // upgrades, items, balls and styles priced at most 500

		Tap("Shop");
		Assert.True(t.shopNotification.gameObject.active);
		Assert.Equal(GameState.SHOP, Control.state);
		// While the shop is open its own button is switched off, and the taps below must neither
		// open another panel nor start a run.
		Assert.False(t.shop.GetComponent<VALVIVEXMenuItem>().buttonActive);
		Tap("Select");                                 // another panel is open: refused
		Tap("Start");
		Assert.False(t.selectModeNotification.gameObject.active);
		Assert.False(t.startKicked);
		t.shopNotification.OnDisappear();

		Tap("MainMenu");                               // the drop-down opens, hides collect
		Assert.True(t.mainMenuNotification.isAppear);
		Assert.False(t.collect.active);
		Assert.Same(t.main.GetComponent<VALVIVEXMenuItem>(), BackAndroidButtCtrl.buttToBack);
		Tap("Select");
		Assert.False(t.selectModeNotification.gameObject.active);
		Tap("MainMenu");
		Assert.True(t.collect.active);
		Tap("Select");
		Assert.True(t.selectModeNotification.isAppear);
		t.selectModeNotification.OnDisappear();

		// With every panel closed and UserData still on its first play, Start launches the
		// tutorial run.
		Tap("Start");                                  // first play: the tutorial run starts
		Assert.True(t.startKicked);
		Assert.Equal("PLAY", Control.gameState);
		Assert.True(t.ingameNotification.isAppear);
		Assert.Equal(Control.startLife, Control.life);
		Assert.NotNull(GameObject.Find("TutorialManager(Clone)"));
		Tap("Start");                                  // a second tap while starting does nothing
		// Exactly one TutorialManager clone shows that the second tap spawned nothing.
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)), o => o.name == "TutorialManager(Clone)");
		Run(1.5f);
		Assert.NotNull(GameObject.Find("GUICountdown(Clone)"));
		Assert.False(t.gameObject.active);
		Assert.False(t.startKicked);
	}

	[Fact]
	public void BackFromTheMapTheTitleWidgetsComeBack()
	{
		Scene();
		Resources.Register("GUI/GUICountdown", new GameObject("GUICountdown"));
		var t = Title();
		Run(0.1f);
		var logo = t.logo.transform.position;
		var smoke = t.smoke.transform.position;
		Tap("Start");
		Run(3.5f);                                     // slid off screen
		// The position is compared to 3 decimal places, since the slide leaves float rounding.
		Assert.Equal(5.8f, t.smoke.transform.position.y, 3);
		var back = Add<BtnWorldBack>("back");
		// The click notification is empty, so only the release posts WorldBack.
		back.onClickNotification = "";
		back.onReleaseNotification = "WorldBack";
		// The state is switched to the world map and one frame is run before the tap, so the back
		// button sees that state.
		Control.ChangeState(GameState.WORLDMAP);
		EngineLoop.Frame();
		Tap("WorldBack");
		Run(3.5f);
		Assert.True(t.gameObject.active);
		Assert.Equal(logo, t.logo.transform.position);
		Assert.Equal(smoke, t.smoke.transform.position);
	}

	// The title screen as the scene holds it; the buttons post the notifications named like their handlers.
	internal static TitleMenuNotification Title()
	{
		var go = new GameObject("title");
		// The object stays inactive while it is wired, so TitleMenuNotification's start-up runs
		// only once every field is set.
		go.SetActive(false);
		var t = go.AddComponent<TitleMenuNotification>();
		// Reflection fills seven public fields with the game objects of the menu items that have
		// the same names.
		foreach (var n in new[] { "logo", "shop", "difficulty", "start", "smoke", "collect", "main" })
			typeof(TitleMenuNotification).GetField(n).SetValue(t, Item(n).gameObject);
		t.startButtonMove = t.start;
		t.fg_buyableCount = new GameObject("count").AddComponent<fgSpriteTextMesh>();
		t.mainMenuNotification = Panel("mainmenu");
		t.shopNotification = Panel("shopPanel");
		t.ingameNotification = Panel("ingame");
		t.selectModeNotification = Panel("selectPanel");
		t.collectNotification = Panel("collectPanel");
		var mm = Item("mm_main").gameObject.AddComponent<VALVIVEXMainMenuButton>();
		mm.cgmmItem = mm.GetComponent<VALVIVEXMenuItem>();
		mm.fadeSprite = Sprite("fade");
		mm.onClickNotification = "";
		mm.onReleaseNotification = "MainMenu";
		mm.onReleaseEventName = "MainMenuTabbed";
		t.button = new VALVIVEXButton[] { mm, Bind("Shop", "ShopMenuTabbed"), Bind("Select", "SelectMenuTabbed"), Bind("Start", "StartTabbed") };
		new GameObject("ControlSpawn").AddComponent<CannonSpawn>();
		Add<CreditMenuNotification>().button = new VALVIVEXButton[0];
		go.SetActive(true);
		return t;
	}

	internal static VALVIVEXMenu Panel(string name)
	{
		var m = Add<VALVIVEXMenu>(name);
		m.button = new VALVIVEXButton[0];
		return m;
	}

	// What every menu of the title scene reaches: saved data, the sound bank, the main audio source, the GUI cameras.
	internal static void Scene()
	{
		Add<UserData>();
		Add<PriceCountManager>();
		var bank = new GameObject("SoundBank").AddComponent<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new AudioClip[60];
		// Each of the 60 slots gets a clip, so any sound index below 60 finds one.
		for (int i = 0; i < bank.sound.Length; i++) bank.sound[i] = new AudioClip();
		var main = new GameObject("MainAudio");
		main.AddComponent<AudioSource>();
		main.AddComponent<MainAudioSource>();
		new GameObject("Cam_gui").AddComponent<Camera>();
		new GameObject("UICam").AddComponent<Camera>().gameObject.AddComponent<UICam>();
		// One frame lets these components start before the title is built.
		EngineLoop.Frame();
	}
}
