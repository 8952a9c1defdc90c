/*
 * Drives the back key (Escape released) through the title scene. With nothing open it raises the
 * quit popup, which NoQuit dismisses. With the social or credits screen open it closes that
 * screen, leaving status 2 and main-menu touch back on. Once status is reset to 0, a back press
 * raises the popup again and Quit logs the quit. BackAndroidButtCtrl.status holds which screen the
 * key acts on, so the test sets it directly to return to the title case.
 */
using UnityEngine;
using Xunit;

public class BackKeyTests : GameTest
{
	[Fact]
	public void BackClosesTheOpenScreenOrAsksToQuit()
	{
		TitleMenuTests.Scene();
		var pause = Add<PauseNotification>();
		pause.enabled = false;
		pause.buttonMenu = new VALVIVEXMenuItem[0];
		var cam = Add<MoveCam>();
		cam.enabled = false;
		cam.shake = cam.gameObject.AddComponent<Shake>();
		var menu = new GameObject("mainmenu");
		menu.SetActive(false);
		menu.AddComponent<MainMenuNotification>().button = new VALVIVEXButton[0];
		menu.SetActive(true);
		var quit = Add<QuitGameNotification>("quitPopup");
		quit.txtDescription = Add<fgSpriteTextMesh>();
		quit.button = new[] { Bind("Quit", "QuitTabbed"), Bind("NoQuit", "NoQuitTabbed") };
		var back = Add<BackAndroidButtCtrl>();
		back.quitGamePopup = quit.gameObject;
		var social = Add<SocialNotification>();
		social.button = new VALVIVEXButton[0];
		// GetField without binding flags finds only public instance fields, and each named one is
		// given a fresh object.
		foreach (var n in new[] { "valvivexFBCoins", "valvivexTWCoins", "bulkFBCoins", "bulkTWCoins" })
			typeof(SocialNotification).GetField(n).SetValue(social, new GameObject(n));
		var credits = MainMenuTests.Credits();
		Run(0.1f);
		Assert.Equal(0, BackAndroidButtCtrl.status);     // the title with nothing open

		Back();
		Assert.True(quit.gameObject.active);
		Assert.Equal("DO YOU WANT TO QUIT GAME?", quit.txtDescription.Text);
		Tap("NoQuit");
		Assert.False(quit.gameObject.active);

		// Cleared first, so the later check proves that closing the social screen turns touch back
		// on.
		MainMenuNotification.instance.allowTouch = false;
		social.OnAppear();                               // as the main menu's social tab opens it
		Back();
		Run(0.6f);
		Assert.False(social.gameObject.active);
		Assert.Equal(2, BackAndroidButtCtrl.status);
		Assert.True(MainMenuNotification.instance.allowTouch);

		credits.OnAppear();                              // as the main menu's credit tab opens it
		Assert.NotNull(credits.credit);
		Back();
		Run(0.1f);
		Assert.False(credits.isInCredit || credits.gameObject.active);
		Assert.Equal(2, BackAndroidButtCtrl.status);

		BackAndroidButtCtrl.status = 0;
		Back();
		Tap("Quit");
		Assert.Contains("Quit", EngineLoop.Log);
	}

	static void Back()
	{
		Input.SetKeyUp(KeyCode.Escape);
		Run(0.04f);                                      // the opened popup registers its buttons the frame after

	}
}
