using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 1: the boot, InstantiateScene.Awake → Init → LoadNextScene → StartScene.</summary>
public class BootTests : GameTest
{
	static bool Logged(string text) { return EngineLoop.Log.Any(l => l.Contains(text)); }

	[Fact]
	public void BootShowsSplashesThenStartsTheGameAndCountsPlaysForTheRatePrompt()
	{
		PlayerPrefs.SetInt("TIMEPLAYED", 6); // six plays counted before: this one passes the default threshold 6
		Program.Scene(); // the first scene, as the start creates it

		Run(1f); // unpaid player: ads cached, first splash up
		Assert.True(Logged("ChartBoost: cacheInterstitial default"));
		Assert.NotNull(GameObject.Find("Splash_Elvonex(Clone)"));
		Run(5f);
		Assert.Null(GameObject.Find("Splash_Elvonex(Clone)"));
		Assert.NotNull(GameObject.Find("Splash_VALVIVEX(Clone)"));
		Run(6f);
		Assert.NotNull(GameObject.Find("Splash_InGame(Clone)"));
		Assert.Equal("NONE", Control.gameState);
		Run(6f);
		Assert.Null(GameObject.Find("Splash_InGame(Clone)"));
		Assert.Null(GameObject.Find("FadeIn(Clone)"));
		Assert.True(Control.runSplash);
		Assert.True(Logged("ChartBoost: showInterstitial default"));
		Assert.NotNull(GameObject.Find("DailyGift(Clone)")); // first play: gift popup
		Assert.Equal("PLAY", Control.gameState);
		Assert.NotNull(GameObject.Find("GameControl(Clone)"));
		Assert.NotNull(GameObject.Find("GUIScene(Clone)"));
		// seventh play > 6: the counter is cleared and the rate prompt shown
		Assert.Equal(0, PlayerPrefs.GetInt("TIMEPLAYED"));
		Assert.True(Logged("NativeAlertView: Please help rate UndeadSoccer."));

		GameObject.Find("GameManager").SendMessage("RateLater"); // "Maybe later": asked again after 2 more plays
		Assert.Equal(8, PlayerPrefs.GetInt("COUNTRATE"));
		GameObject.Find("GameManager").SendMessage("RateNow");
		Assert.True(Logged("OpenURL: http://www.games-studio.example/redirect.php?product=undeadsoccer&to=rategame"));
		Assert.Equal(-1, PlayerPrefs.GetInt("TIMEPLAYED"));

		// a later entry skips the splashes and, with the prompt turned off, counts no play
		EngineLoop.Log.Clear();
		Program.Scene();
		Run(1f);
		Assert.True(Logged("already shown SplashScreen"));
		Assert.Null(GameObject.Find("Splash_Elvonex(Clone)"));
		Assert.Equal(-1, PlayerPrefs.GetInt("TIMEPLAYED"));
	}
}
