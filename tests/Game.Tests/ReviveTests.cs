/*
 * Tests the game-over revive flow: spending crosses on extra lives at a price that rises with each
 * revive, the get-more-crosses popup once crosses run out, and the lost round when the countdown
 * expires. The first test builds the buy-life menu, sound bank and popup prefab by hand. The
 * second reuses the play scene from ScoreTests. Both open the menu through
 * BuyLifeNotification.Instance().OnAppear, advance frames with EngineLoop.Frame while time is
 * frozen, and then check Control's static fields, PlayerPrefs and the log.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 26: revive with crosses at game over, and the get-more-crosses popup.</summary>
public class ReviveTests : GameTest
{
	[Fact]
	public void CrossesBuyExtraLivesAtARisingPriceUntilThePopupAsksForMore()
	{
		// Three crosses pay for exactly the prices 1 and 2 taken in the loop below (1 + 2 = 3), so
		// the third attempt finds none.
		PlayerPrefs.SetInt("CROSS", 3);
		// Two heart levels are why each revive restores 3 lives: the start life of 1 plus 2.
		PlayerPrefs.SetInt("HEARTLEVEL", 2);
		Add<UserData>().LoadCrossData();
		var bank = Add<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new AudioClip[45];
		Add<AudioSource>("MainAudio").gameObject.AddComponent<MainAudioSource>();
		var go = new GameObject("BuyLife");
		go.SetActive(false);
		var menu = go.AddComponent<BuyLifeNotification>();
		menu.button = new[] { Button(go, "BuyLife", "BuyLifeTabbed"), Button(go, "NoLife", "ExitBuyLifeTabbed") };
		menu.priceText = go.AddComponent<fgSpriteTextMesh>();
		menu.buyBtnText = new GameObject("buyText").AddComponent<fgSpriteTextMesh>();
		menu.gauge = new GameObject("gauge").transform;
		go.SetActive(true);
		var popup = new GameObject("GetMoreCrossPopup");
		popup.AddComponent<GetMoreCross>().button = new[] { Button(popup, "NoCross", "NoTabbed") };
		Resources.Register("GetMoreCrossPopup", popup);
		Run(0.1f);

		// Each pass is one revive. It pays 1 and then 2 crosses, so Control.crossPrice ends at 3
		// and CROSS at 0.
		for (int price = 1; price <= 2; price++)
		{
			// Puts Control back in the state a death leaves it in, so the next OnAppear behaves as
			// a fresh game over.
			Control.life = 0;
			Control.gameState = "NONE";
			BuyLifeNotification.Instance().OnAppear();	// as a deadly hit calls it
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(price.ToString(), menu.priceText.Text);
			// Ten frames take the gauge from 1 to 2.8/3, so the countdown loses 0.2 s of its 3 s
			// even though timeScale is 0. That is 0.02 s a frame.
			for (int i = 0; i < 10; i++) EngineLoop.Frame();
			Assert.Equal(2.8f / 3f, menu.gauge.localScale.x, 3);	// the countdown runs with time frozen
			Tap("BuyLife");
			Assert.Equal(price + 1, Control.crossPrice);
			Assert.Equal(3, Control.life);	// start life 1 + 2 hearts
			Assert.Equal("PLAY", Control.gameState);
			Assert.Equal(5f, Control.invulnerableTime);
			Assert.Equal(1f, Time.timeScale);
			Assert.False(go.active);
			Assert.NotNull(GameObject.Find("BuyBallFx(Clone)"));
		}
		Assert.Equal(0, PlayerPrefs.GetInt("CROSS"));

		Control.gameState = "NONE";
		menu.OnAppear();
		// The third price, 3, is more than the 0 crosses left, so no life is bought and the popup
		// opens instead.
		Tap("BuyLife");	// 3 wanted, none left: the popup asks for more
		var more = (GetMoreCross)Object.FindObjectOfType(typeof(GetMoreCross));
		Assert.NotNull(more);
		Assert.False(menu.menuActivate);
		// Two hundred frames are about 4 s, longer than the 3 s countdown, yet the menu stays up
		// because the popup has deactivated it.
		for (int i = 0; i < 200; i++) EngineLoop.Frame();	// the countdown waits for the popup
		// With menuActivate false, the menu's own buttons do nothing, so the round is not lost
		// here.
		Tap("NoLife");	// ignored while the popup is open
		Assert.True(go.active);
		Assert.Equal("NONE", Control.gameState);
		Assert.Equal(0, PlayerPrefs.GetInt("CROSS"));
		// Closing the popup gives control back to the buy-life menu, and time stays frozen because
		// the game-over choice is still open.
		Tap("NoCross");
		Assert.True(menu.menuActivate);
		Assert.False(more.gameObject.active);
		Assert.Equal(0f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void WhenTheCountdownRunsOutTheRoundIsLost()
	{
		// Builds the HUD with its buy-life panel and the stage switcher that the lost round needs.
		var hud = ScoreTests.InGame();
		ScoreTests.Stages();
		Add<Scroll>().enabled = false;
		Make("Clip", g => { g.AddComponent<Camera>(); g.AddComponent<Clip>().textLog = Add<TextMesh>(); }, false);
		Make("Ranking", g => { var l = g.AddComponent<LeaderBoardButtManager>(); l.scrollScript = Object.FindObjectOfType(typeof(Scroll)) as Scroll; l.leaderBoardButtonGroup = new LeaderBoardButtGroup[0]; }, false);
		// Only its name ties this object to the game. The round's loss destroys it when
		// handgunMode is on.
		var bullet = new GameObject("UI_bullet");
		Control.handgunMode = true;
		// These 12 coins are saved into COIN once the lost round is settled.
		Control.coinGet = 12;
		Run(0.1f);

		Control.life = 0;
		BuyLifeNotification.Instance().OnAppear();	// as a deadly hit calls it
		// At 0.02 s a frame, 140 frames are 2.8 s, which is still inside the 3 s countdown. The 20
		// more frames reach 3.2 s.
		for (int i = 0; i < 140; i++) EngineLoop.Frame();
		Assert.True(hud.buylifeNotification.gameObject.active);	// 3 s of frames with time frozen
		for (int i = 0; i < 20; i++) EngineLoop.Frame();
		Assert.False(hud.buylifeNotification.gameObject.active);
		Assert.Contains("Log: Flurry: logEvent ON_GAMEOVER_TIMEOUT", EngineLoop.Log);
		Assert.Equal("NONE", Control.gameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(bullet == null);	// the gun's ammo display goes with the lost round
		Assert.False(hud.endgameNotification.isAppear);	// the camera falls first
		// Gives the camera-fall sequence time to finish before the end-of-round panel appears.
		Run(2.5f);
		Assert.True(hud.endgameNotification.isAppear);
		Assert.False(hud.endgameNotification.win.active);
		Assert.Equal(12, PlayerPrefs.GetInt("COIN"));
	}
}
