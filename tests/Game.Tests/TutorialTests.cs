/*
 * Runs the tutorial manager through its numbered steps and checks the captions, the step numbers,
 * the shop purchases and the skip path. Helpers build the scene parts that a step touches: the
 * hidden item bar, a sound bank, the caption templates and other prefabs made through Make. Each
 * test then adds TutorialManager last and drives it with time, taps or direct event calls.
 * GoToState jumps to a later step, so a test can start at the lightning or shop steps without
 * going through the ones before. Several tests tap a caption a second time while it leaves, and
 * check that the step moved on by exactly one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	static string[] Captions()
	{
		// Reads the text of every caption object in the scene, so a check passes whichever caption
		// instance holds the line.
		return Object.FindObjectsOfType(typeof(NormalCaption)).Cast<NormalCaption>().Select(c => c.fgText.Text).ToArray();
	}

	static void ItemBar()
	{
		var slots = Add<ItemSlotNotification>();
		slots.gameObject.SetActive(false);   // the item bar waits hidden during the first steps
		// A single count text serves all five items, which fills every field the bar needs.
		slots.healCountText = slots.bombCountText = slots.acidCountText = slots.thunderCountText = slots.slowCountText = Child<fgSpriteTextMesh>(slots.gameObject, "count");
		var bar = new VALVIVEXMenuItem[5];
		for (int i = 0; i < 5; i++)
		{
			bar[i] = Child<VALVIVEXMenuItem>(slots.gameObject, "slot" + i);
			// Both sprite fields point to one child, so neither of them is null.
			bar[i].normalSprite = bar[i].selectedSprite = Child<VALVIVEXSprite>(bar[i].gameObject, "sprite");
		}
		slots.healBtn = bar[0]; slots.bombBtn = bar[1]; slots.acidBtn = bar[2]; slots.thunderBtn = bar[3]; slots.slowBtn = bar[4];
	}

	internal static void Sound()
	{
		Make("Sound", g => {
			var source = g.AddComponent<AudioSource>();
			g.AddComponent<MainAudioSource>();
			var bank = g.AddComponent<SoundBank>();
			// The sixty slots are left null here, unlike the title scene's bank, which puts a clip
			// in each.
			bank.sound = new AudioClip[60];
			bank.audioSource = source;
		}, false);
	}

	// A tap, then a second one a frame later, while the caption the first one ended still slides out.
	static void TapTwice()
	{
		// Ended closes the first tap; Began and Ended one frame apart make a second tap that lands
		// while the caption is still moving out.
		foreach (var phase in new[] { TouchPhase.Ended, TouchPhase.Began, TouchPhase.Ended })
		{
			Input.SetTouches(new Touch(0, Vector2.zero, Vector2.zero, phase));
			EngineLoop.Frame();
		}
		// Clears the touch list, so later frames see no touch.
		Input.SetTouches();
	}

	static NormalCaption Prefabs(params string[] prefabs)
	{
		var caption = Make("NormalCaption", g => {
			var c = g.AddComponent<NormalCaption>();
			c.fgText = Child<fgSpriteTextMesh>(g, "text");
			c.dialogBox = c.fgText.gameObject;
			c.key = "CAPTION";
			// A caption takes half a second to slide in or out, and the tests wait at least 0.5 s
			// after a tap for this.
			c.moveTime = 0.5f;
		}, true);
		// Each extra prefab gets the component that has its own name, such as Finger, so the tests
		// can find it by type.
		foreach (var name in prefabs) Make(name, g => g.AddComponent(name), true);
		return caption.GetComponent<NormalCaption>();
	}

	[Fact]
	public void TutorialStepsAdvanceOnTheirEvents()
	{
		Add<UserData>();
		ItemBar();
		Prefabs("Finger");
		Assert.True(UserData.Instance().IsPlayFirstTime());

		var tutorial = Add<TutorialManager>();
		// The first caption needs 3.1 s to appear; each later wait of 2.2 s moves the tutorial on
		// by one timed step.
		Run(3.1f);
		Assert.True(Control.isInvulnerable);
		Assert.Contains("WELCOME TO UNDEAD SOCCER!", Captions());
		Run(2.2f);
		Assert.Equal(1, tutorial.GetState());
		Run(2.2f);
		Assert.Equal(2, tutorial.GetState());
		Assert.Contains("TRY TO FLICK THE BALL.", Captions());
		Assert.NotNull(Object.FindObjectOfType(typeof(Finger)));
		Assert.True(tutorial.AllowKick());

		// An event step waits for its event: time and a tilt do not move it on.
		tutorial.OnTiltDevice(-40f);
		Run(3f);
		Assert.Equal(2, tutorial.GetState());
		tutorial.OnKickBall();
		Run(0.1f);
		Assert.Equal(3, tutorial.GetState());
		Assert.Null(Object.FindObjectOfType(typeof(Finger)));
		Assert.Contains(EngineLoop.Log, l => l.Contains("ON_TUTORIAL_PASS_FLICK1"));
		// Step 3 is timed again, so 2.5 s brings step 4 and its caption.
		Run(2.5f);
		Assert.Equal(4, tutorial.GetState());
		Assert.Contains("YOU CAN FLICK THE BALL TO ANY DIRECTION. TRY TO FLICK AGAIN.", Captions());
	}

	[Fact]
	public void ATouchCaptionTappedAgainWhileLeavingEndsItsStepOnce()
	{
		Add<UserData>();
		ItemBar();
		var caption = Prefabs("Finger");
		// The caption is set to react to a touch, and it types its text out.
		caption.action = ActionMode.TOUCH;
		caption.runText = true;
		caption.textDelay = 1;
		var tutorial = Add<TutorialManager>();
		tutorial.CreateCaption("GO", true);
		Run(0.2f);                                     // typed out
		TapTwice();
		Run(0.5f);
		// The state is 1, not 2, because the second tap during the 0.5 s exit did not end the step
		// again.
		Assert.Equal(1, tutorial.GetState());
	}

	[Fact]
	public void ACaptionOnAPlainTextMeshShowsItsText()
	{
		Add<UserData>();
		ItemBar();
		var caption = Prefabs();
		// With useFg off, the caption text goes to the plain TextMesh added on the text child.
		caption.useFg = false;
		caption.textMesh = caption.fgText.gameObject.AddComponent<TextMesh>();
		Add<TutorialManager>();
		Run(3.1f);
		var shown = (NormalCaption)Object.FindObjectOfType(typeof(NormalCaption));
		Assert.Equal("WELCOME TO UNDEAD SOCCER!", shown.textMesh.text);
	}

	[Fact]
	public void TwoQuickFlicksOnTheLightningStepMoveItOnOnce()
	{
		Add<UserData>();
		ItemBar();
		Prefabs("Finger");
		Make("BallGaugeGrp", g => {
			g.tag = "BallGauge";
			var gauge = g.AddComponent<BallGauge>();
			gauge.ballNum = 4;                         // the lightning power's countdown
			gauge.gaugeCountdown = g.AddComponent<TextMesh>();
			// All six ball pictures share one object, so the gauge finds a picture whichever power
			// it shows.
			gauge.ballIce = gauge.ballShotgun = gauge.ballPush = gauge.ballCannon = gauge.ballThunder = gauge.ballAcid = new GameObject("pic");
		}, false);
		Add<DecorateManager>();
		Cannon();
		var tutorial = Add<TutorialManager>();
		// Step 16 is the lightning step; two kicks 0.2 s apart must still lead only to step 17
		// after 0.6 s.
		tutorial.GoToState(16);
		tutorial.OnKickBall();
		Run(0.2f);
		tutorial.OnKickBall();
		Run(0.6f);
		Assert.Equal(17, tutorial.GetState());
		Assert.Contains("NICE!", Captions());
	}

	[Fact]
	public void SkipEndsTheTutorialAndReloadsTheScene()
	{
		Add<UserData>();
		Assert.True(UserData.Instance().IsPlayFirstTime());
		Make("FadeIn", g => g.AddComponent<GUITexture>().gameObject.AddComponent<Fade>(), true);
		Make("LoadScreen", g => {
			var l = g.AddComponent<LoadScreen>();
			l.spinSprite = Child<VALVIVEXSprite>(g, "spin");
			l.loadText = Child<TextMesh>(g, "text");
			l.fadeBg = l.loadText.gameObject.AddComponent<MeshRenderer>();
		}, false);
		Sound();
		Make("IngameMenu", g => {
			var m = g.AddComponent<IngameMenuNotification>();
			var skip = Button(g, "Skip", "SkipTabbed");
			m.button = new[] { skip };
			m.skipButton = skip.gameObject;
			m.utilCountdownText = Child<TextMesh>(g, "countdown");
			m.shieldVALVIVEX = Child<VALVIVEXSprite>(g, "shield");
			m.lifeVALVIVEX = Child<VALVIVEXSprite>(g, "life");
			m.coinTextMesh = Child<TextMesh>(g, "coin");
			m.scoreTextMesh = Child<TextMesh>(g, "score");
			m.lifeTextMesh = Child<TextMesh>(g, "lifeText");
			m.waveTextMesh = Child<TextMesh>(g, "wave");
			var menus = new GameObject("menus");
			menus.SetActive(false);
			m.pauseNotification = Child<PauseNotification>(menus, "pause");
			m.pauseNotification.bgMultiply = Child<BGMultiply>(menus, "bg");
			m.pauseNotification.bgMultiply.mRender = m.pauseNotification.bgMultiply.gameObject.AddComponent<MeshRenderer>();
			m.endgameNotification = Child<EndgameNotification>(menus, "endgame");
			m.buylifeNotification = Child<BuyLifeNotification>(menus, "buylife");
		}, false);
		Run(0.1f);
		// The game is paused with time stopped, so the skip has to undo both.
		Control.pause = true;
		Time.timeScale = 0;

		Tap("Skip");
		Run(0.1f);
		Assert.Equal(GameState.MAINMENU, Control.state);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Control.pause);
		// The load screen shows while the old in-game menu still exists; one second later the
		// scene reload has removed that menu.
		Assert.True(LoadScreen.instance.gameObject.active);
		Assert.NotNull(IngameMenuNotification.instance);
		Run(1f);
		Assert.Null(Object.FindObjectOfType(typeof(IngameMenuNotification)));   // the scene was loaded again
		// Skipping also clears the first-play flag, so the next play no longer counts as the first
		// one.
		Assert.False(UserData.Instance().IsPlayFirstTime());
	}

	[Fact]
	public void GuidedShopStepsTakeOnlyTheirOwnTaps()
	{
		Add<UserData>();
		ItemBar();
		Prefabs("TutorialPointer");
		Sound();
		Add<Camera>("Cam_gui");
		Make("ShopTabItem", g => {
			var t = g.AddComponent<ShopTabItem>();
			t.buyBT = Child<VALVIVEXMenuItem>(g, "buy");
			t.buyBT.normalSprite = t.buyBT.selectedSprite = Child<VALVIVEXSprite>(t.buyBT.gameObject, "sprite");
			t.buyBT.onReleaseNotification = "BuyItem";
			t.buyBT.camName = "";
			t.button = new[] { Button(g, "BuyItem", "Tabbed") };
			t.sprite = Child<VALVIVEXSprite>(g, "icon");
			t.textDiscription = Child<TextMesh>(g, "text");
			t.textPrice = Child<TextMesh>(g, "price");
			t.buyText = Child<TextMesh>(g, "buyText");
			t.itemCount = Child<fgSpriteTextMesh>(g, "count");
		}, true);
		var shop = Make("TutorialShop", g => {
			var m = g.AddComponent<TutorialShopNotification>();
			m.button = new[] { Button(g, "TutorialItem", "TutorialItemBtn") };
			m.window = Child<UI_window>(g, "window");
			m.window.menuText = Child<TextMesh>(m.window.gameObject, "title");
			m.window.ms_Exit = Child<UI_WindowExitButton>(m.window.gameObject, "exit");
			// Empty notifications keep the exit button from posting anything when it is pressed.
			m.window.ms_Exit.onClickNotification = m.window.ms_Exit.onReleaseNotification = "";
			m.window.bgBackground = Child<BGMultiply>(m.window.gameObject, "bg");
			m.buyConsumeableNotification = Child<TutorialConsumeableNotification>(g, "items");
			m.buyConsumeableNotification.button = new VALVIVEXButton[0];
			m.defaultShopNotification = new GameObject("default");
			m.renderTexture = new GameObject("render");
			m.maskShop = new GameObject("mask");
			m.shopCam = new GameObject("cam");
			m.coinText = Child<TextMesh>(g, "coins");
		}, false).GetComponent<TutorialShopNotification>();

		// The tutorial stands at the step before the shop (steps 0 to 17 are the play steps above).
		var tutorial = Add<TutorialManager>();
		tutorial.GoToState(18);
		Tap("TutorialItem");                          // too early: the shop ignores it
		Run(3.5f);
		// After 3.5 s the shop step 19 is reached, but the early tap did not open the item list.
		Assert.Equal(19, tutorial.GetState());
		Assert.False(shop.buyConsumeableNotification.isAppear);
		Tap("TutorialItem");
		Run(0.1f);
		Assert.Equal(20, tutorial.GetState());
		Assert.True(shop.maskShop.active);
		// 400 coins are there for the shop step; buying the C4 below takes all 400 and leaves 0.
		Assert.Equal(400, UserData.Instance().GetCoins());
		Assert.Equal("400", shop.coinText.text);
		var buy = ((ShopTabItem)Object.FindObjectOfType(typeof(ShopTabItem))).buyBT;
		buy.notifyOnRelease();                         // buy the C4 the step asks for
		Run(0.1f);
		Assert.Equal(21, tutorial.GetState());
		Assert.Equal(0, UserData.Instance().GetCoins());
		Assert.Equal(1, UserData.Instance().GetItem(ITEM.BOMB));
		// The coins are topped up, so a refusal below can only come from the step check and not
		// from a lack of coins.
		UserData.Instance().AddCoins(400);
		buy.notifyOnRelease();                         // past its step, a second tap buys nothing
		Run(0.1f);
		Assert.Equal(1, UserData.Instance().GetItem(ITEM.BOMB));
		Assert.Equal(400, UserData.Instance().GetCoins());
		Assert.Equal(21, tutorial.GetState());
	}

	[Fact]
	public void APictureCaptionTappedAgainWhileLeavingEndsItsStepOnce()
	{
		Add<UserData>();
		ItemBar();
		Prefabs("Finger");
		Make("SpellContainner", g => {
			var spells = g.AddComponent<SpellContainner>();
			spells.bgScale = new GameObject("bg");
			spells.stack01 = spells.stack02 = spells.stack03 = spells.stack04 = spells.stack05 = Child<VALVIVEXDragableButton>(g, "slot");
		}, false);
		var tutorial = Add<TutorialManager>();
		Make("PicCaption", g => {
			var c = g.AddComponent<PicCaption>();
			c.picGroup = new GameObject("pictures");
			c.bg = Child<BGMultiply>(g, "bg");
			c.bg.mRender = c.bg.gameObject.AddComponent<MeshRenderer>();
			c.fgText = Child<fgSpriteTextMesh>(g, "text");
			c.dialogBox = c.fgText.gameObject;
			c.key = "PICTURE";
			c.moveTime = 0.5f;
			// Init runs while the object is being built, and the manager is already present at
			// that point.
			c.Init("LOOK", true);
		}, false);
		Run(0.6f);                                     // slid in
		TapTwice();
		Run(0.5f);
		// Only step 1 is reached, because the second tap during the exit ended nothing more.
		Assert.Equal(1, tutorial.GetState());
	}
}
