/*
 * Tests scoring when balls kill zombies: points with combo, coin drops, HUD text, and the lifetime
 * of coins and floating texts. It also supplies the shared play scene (InGame, Stages) that the
 * other play-scene test classes build on. Kills are driven by sending OnCollisionEnter with a
 * Collision around a ball object, and the results are read from Control's static fields. HUD text
 * is only refreshed on a frame, so every HUD check follows a Run. InGame builds each panel
 * inactive, wires it, runs one frame and only then sets gameState to PLAY.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Job 35: score, combo and coins (Enemy.OnHit, Combo, ComboFx, CoinObject, textScore, HUD).</summary>
public class ScoreTests : GameTest
{
	[Fact]
	public void KillsScoreWithTheComboDropCoinsAndShowOnTheHud()
	{
		// InGame leaves Control at 3 lives, state BALL and gameState PLAY, which are the
		// conditions under which hits count.
		var hud = InGame();
		var comboGo = new GameObject("Combo");
		var combo = comboGo.AddComponent<Combo>();
		combo.textMesh = comboGo.AddComponent<fgSpriteTextMesh>();
		combo.group = new GameObject("group");
		// The first zombie keeps its default coin value, which gives coinGet 1. The second is set
		// to drop 7.
		var first = Zombie(new Vector3(0, 0, 110));
		var second = Zombie(new Vector3(1, 0, 110));
		second.coin = 7;
		Run(0.1f);
		Assert.Equal("0", hud.scoreTextMesh.text);

		// A normal ball kills the first zombie it touches and no other.
		var ball = Ball(BallType.NORMAL);
		first.gameObject.SendMessage("OnCollisionEnter", new Collision(ball));
		// The same ball reaching a second zombie has no effect, because it was spent on the first
		// kill.
		second.gameObject.SendMessage("OnCollisionEnter", new Collision(ball));
		Assert.True(first.dead);
		Assert.False(second.dead);
		Assert.Equal(50, Control.score);                       // point 50 + combo 0, multiplier 0 at objective level 0
		Assert.Equal(1, Control.coinGet);
		// The next kill adds the combo to its points; 7 coins drop as one big coin and two small ones.
		second.gameObject.SendMessage("OnCollisionEnter", new Collision(Ball(BallType.CANNON)));
		// The second kill scores 50 points plus the combo of 1 left by the first kill, which gives
		// 51. The combo then rises to 2.
		Assert.Equal(50 + 51, Control.score);
		// The 1 coin from the first kill plus the 7 from the second.
		Assert.Equal(8, Control.coinGet);
		Assert.Equal(2, Control.combo);
		var coins = Object.FindObjectsOfType(typeof(CoinObject)).Cast<CoinObject>().ToArray();
		// Four coin objects in all: the first kill's single coin plus the three pieces of the
		// second kill. Sorted by scale, that is three small ones at 0.5 and one big one at 1.
		Assert.Equal(4, coins.Length);
		Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 1f }, coins.Select(c => c.transform.localScale.x).OrderBy(x => x));
		// The HUD and combo texts copy Control's values only during a frame, hence the Run before
		// reading them.
		Run(0.1f);
		Assert.Equal("101", hud.scoreTextMesh.text);
		Assert.Equal("8", hud.coinTextMesh.text);
		Assert.Equal("Combo X 2", combo.textMesh.Text);
		Control.life = 2;
		Run(0.1f);
		Assert.Equal("2", hud.lifeTextMesh.text);
		// sceneId is zero-based, so scene 3 shows as wave 4.
		Control.sceneId = 3;
		Run(0.1f);
		Assert.Equal("4", hud.waveTextMesh.text);

		// Coins bounce, shrink and go back to the pool.
		Run(6f);
		// Six seconds are enough for every coin to finish bouncing and shrinking and be
		// deactivated.
		Assert.True(coins.All(c => !c.gameObject.active));
		// The pool hands coins[0]'s object out again, which shows that finished coins are returned
		// to the pool rather than destroyed.
		Assert.Same(coins[0].gameObject, ObjectPool.instance.GetObjectForType("CoinObj", true));

		// Floating score and combo texts drift and remove themselves, but not while paused.
		var text = Add<textScore>();
		var fx = Add<ComboFx>();
		fx.gameObject.AddComponent<MeshRenderer>();
		// While paused, neither floating text moves or expires, so after a second both still
		// exist.
		Control.pause = true;
		Run(1f);
		Assert.True(text != null && fx != null);
		Control.pause = false;
		Run(1f);
		// Destroyed Unity objects compare equal to null, which is how their self-removal is
		// detected.
		Assert.True(text == null && fx == null);
	}

	static GameObject Ball(BallType type)
	{
		// The ball is kept inactive, so no Ball behaviour runs on its own. It only supplies the
		// type and layer that the hit reads.
		var ball = new GameObject("Ball") { layer = 11 };
		ball.SetActive(false);
		ball.AddComponent<Ball>().ballType = type;
		return ball;
	}

	// ---- the play scene shared by the tests of jobs 35-38 ----

	/// <summary>The stage switcher with stage prefabs (each with its sky) and a resting spawner, as the game scene has them.</summary>
	internal static GameSceneControl Stages()
	{
		// Registers the three stage prefabs stage_00 to stage_02, each with a child named sky.
		for (int i = 0; i < 3; i++)
		{
			var stage = Prefab("Scene/Scene00/stage_0" + i);
			new GameObject("sky").transform.parent = stage.transform;
		}
		var fade = Prefab("GUI/GUICountdown");
		fade.AddComponent<GUICountdown>().textMesh = fade.AddComponent<TextMesh>();
		// Only the object's name is provided here. Nothing is attached to it.
		new GameObject("SceneControl");
		Add<CannonSpawn>().enabled = false;                        // spawns no waves here
		return Add<GameSceneControl>();
	}

	/// <summary>The play scene with the in-game HUD and its pause, restart, end-of-round and buy-life panels.</summary>
	internal static IngameMenuNotification InGame()
	{
		// Control's statics are set before any scene object is created, so components that read
		// them as they start see play values.
		Control.state = GameState.BALL;
		Control.life = 3;
		CannonSpawn.monsterCount = 20;
		PlayScene();
		Add<PriceCountManager>();
		Make("ItemSlot", g => {
			var s = g.AddComponent<ItemSlotNotification>();
			s.button = new VALVIVEXButton[0];
			s.healBtn = Item("heal"); s.bombBtn = Item("bomb"); s.acidBtn = Item("acid"); s.thunderBtn = Item("thunder"); s.slowBtn = Item("slow");
			// All five item counts share one text mesh, so their individual values are not checked
			// through it.
			s.healCountText = s.bombCountText = s.acidCountText = s.thunderCountText = s.slowCountText = Add<fgSpriteTextMesh>();
		}, false);
		var fade = Prefab("FadeIn");
		fade.AddComponent<GUITexture>();
		fade.AddComponent<Fade>();
		Make("LoadScreen", g => { var l = g.AddComponent<LoadScreen>(); l.spinSprite = Sprite("spin"); l.loadText = Add<TextMesh>(); l.fadeBg = Add<MeshRenderer>(); }, false);
		// The coin prefab is registered as CoinObj with the Coin tag. The pool is later queried by
		// that same name.
		var coin = Prefab("CoinObj");
		coin.tag = "Coin";
		coin.AddComponent<CoinObject>();

		var pause = Make("Pause", g => {
			var p = g.AddComponent<PauseNotification>();
			p.button = new[] { Bind("Resume", "ResumeTabbed"), Bind("PauseRestart", "RestartTabbed"), Bind("Title", "TitleTabbed"),
				Bind("Settings", "SettingsTabbed"), Bind("Tilt", "TiltTabbed"), Bind("Touch", "TouchTabbed") };
			p.buttonMenu = new[] { Item("resume"), Item("restart"), Item("title") };
			p.bgMultiply = g.AddComponent<BGMultiply>();
			p.bgMultiply.mRender = g.AddComponent<MeshRenderer>();
			p.tiltMenu = Item("tilt");
			p.touchMenu = Item("touch");
			p.slideGroup = new GameObject("slide");
			p.close_ui = Item("close");
		}, false).GetComponent<PauseNotification>();
		// Moves the pause panel to a height of 12 units.
		pause.transform.position = new Vector3(0, 12, 0);
		Make("Restart", g => {
			var r = g.AddComponent<RestartGameNotification>();
			r.button = new[] { Bind("Restart", "RestartTabbed"), Bind("NoRestart", "ExitPopupTabbed") };
			g.AddComponent<AudioSource>();
			r.txtDescription = r.txtEnergy = r.txtEnergyCost = Add<fgSpriteTextMesh>();
			r.restartButton = Item("restartYes");
		}, false);
		// The next item is created outside the Endgame builder because it serves as both btnNext
		// and the first of the panel's buttons, posting EndNext to EndgameNextTabbed.
		var next = Item("VALVIVEX_pause_next");
		var endgame = Make("Endgame", g => {
			var e = g.AddComponent<EndgameNotification>();
			var nextButton = next.gameObject.AddComponent<VALVIVEXButton>();
			nextButton.onClickNotification = "";
			nextButton.onReleaseNotification = "EndNext";
			nextButton.onReleaseEventName = "EndgameNextTabbed";
			e.button = new[] { nextButton, Bind("EndRestart", "EndgameRestartTabbed"), Bind("EndTitle", "EndgameTitleTabbed") };
			e.win = new GameObject("win");
			e.lose = new GameObject("lose");
			e.firework01 = new GameObject("fw1");
			e.firework02 = new GameObject("fw2");
			e.btnMenu = Item("endMenu");
			e.btnNext = next;
			e.btnRestart = Item("endRestart");
			e.txtEnergy = e.txtEnergyCost = Add<TextMesh>();
			e.fg_buyableCount = Add<fgSpriteTextMesh>();
			e.loginButton = new GameObject("login");
		}, false).GetComponent<EndgameNotification>();
		var buyLife = Make("BuyLife", g => {
			var b = g.AddComponent<BuyLifeNotification>();
			b.button = new VALVIVEXButton[0];
			// The price and buy-button texts share one mesh.
			b.priceText = b.buyBtnText = Add<fgSpriteTextMesh>();
			b.buyLifeButton = Item("buyLife");
			b.gauge = new GameObject("gauge").transform;
		}, false).GetComponent<BuyLifeNotification>();
		var hud = Make("IngameMenuNotification", g => {
			var h = g.AddComponent<IngameMenuNotification>();
			// This button routes both the press notification (UtilPress) and the release
			// notification (UtilRelease) to the HUD's shield handlers. utilBT posts the same two
			// names, so pressing it reaches those handlers.
			var util = Add<VALVIVEXButton>("utilButton");
			util.onClickNotification = "UtilPress";
			util.onClickeventName = "UtilTabbed";
			util.onReleaseNotification = "UtilRelease";
			util.onReleaseEventName = "UtilTabbedRelease";
			h.button = new[] { Bind("Pause", "PauseTabbed"), util };
			h.pauseNotification = pause;
			h.endgameNotification = endgame;
			h.buylifeNotification = buyLife;
			h.menuGroup = new GameObject("menuGroup");
			h.utilBT = Item("util");
			h.utilBT.onClickNotification = "UtilPress";
			h.utilBT.onReleaseNotification = "UtilRelease";
			h.utilCountdownText = Add<TextMesh>("countdown");
			h.shield = new GameObject("shield");
			h.shieldVALVIVEX = Sprite("shieldSprite");
			h.lifeVALVIVEX = Sprite("life");
			h.shieldBtnTran = h.utilBT.transform;
			h.coinTextMesh = Add<TextMesh>("coin");
			h.scoreTextMesh = Add<TextMesh>("score");
			h.lifeTextMesh = Add<TextMesh>("life");
			h.waveTextMesh = Add<TextMesh>("wave");
			h.audioSource = g.AddComponent<AudioSource>();
			h.skipButton = new GameObject("skip");
		}, false).GetComponent<IngameMenuNotification>();
		// One frame lets every component's Start run while gameState is still unset. Only
		// afterwards does the round enter PLAY.
		EngineLoop.Frame();
		Control.gameState = "PLAY";
		return hud;
	}
}
