/*
 * Builds a main menu on top of the title-menu scene, adds mute, social, credits and objectives
 * parts, then drives it with taps by notification name and checks the results. Muting is checked
 * on the sound bank, main and in-game audio sources. Social taps are checked to pay their coins
 * once per flag while the links still open. The credits and objectives screens block menu taps,
 * set the back-button status and give touch back when closed. The menu object starts inactive so
 * every field is set before it wakes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void MuteSocialRewardsOnceCreditsAndScreens()
	{
		TitleMenuTests.Scene();
		Add<GameCenterManager>();
		var ingame = Add<IngameMenuNotification>();
		// Kept disabled; the test only reads the mute flag on its audio source.
		ingame.enabled = false;
		ingame.audioSource = ingame.gameObject.AddComponent<AudioSource>();
		var mute = Add<Btn_mute>("mute");
		mute.cgmm = Item("muteItem");
		// This button sends nothing on press and "Mute" on release, which is the name the later
		// tap uses.
		mute.onClickNotification = "";
		mute.onReleaseNotification = "Mute";
		var go = new GameObject("mainmenu");
		go.SetActive(false);
		var m = go.AddComponent<MainMenuNotification>();
		m.soundVALVIVEXMenu = Item("sound");
		m.twitterCoins = new GameObject("tw");
		m.facebookCoins = new GameObject("fb");
		m.rateGameCoins = new GameObject("rate");
		// Each hit name is bound under itself. The social buttons below instead pair a short tap
		// name with a different notification.
		m.button = new[] { "SoundHit", "TwitterHit", "FacebookHit", "RategameHit", "CreditBtn", "HighscoreHit", "StatisticHit", "ObjectiveHit" }
			.Select(h => Bind(h, h)).ToArray();
		var social = new GameObject("social").AddComponent<SocialNotification>();
		social.valvivexTWCoins = new GameObject("vtw");
		social.bulkFBCoins = new GameObject("bfb");
		social.button = new[] { Bind("VTwitter", "ValvivexTwitterHit"), Bind("BFacebook", "BulkFacebookHit") };
		var objectives = Objectives();
		var credits = Credits();
		m.objectiveNotification = objectives;
		go.SetActive(true);
		Run(0.1f);

		Tap("SoundHit");
		Assert.True(Control.mute && SoundBank.soundBank.audioSource.mute && MainAudioSource.mainAudioSource.mute);
		Tap("Mute");                                   // the in-game mute button turns it back on
		Assert.False(Control.mute || SoundBank.soundBank.audioSource.mute || ingame.audioSource.mute);

		Tap("TwitterHit");
		Tap("TwitterHit");                             // paid once, the link opens every time
		Tap("FacebookHit");
		Tap("RategameHit");
		Tap("VTwitter");                               // the same Twitter flag: no second reward
		Tap("BFacebook");
		// 800 is the total once the second Twitter tap and the VTwitter tap have paid nothing. It
		// is checked in both the live data and the saved COIN value.
		Assert.Equal(800, UserData.Instance().GetCoins());
		Assert.Equal(800, PlayerPrefs.GetInt("COIN"));
		Assert.Equal(1, PlayerPrefs.GetInt("TWITTERCLICKED"));
		Assert.False(m.twitterCoins.active || m.facebookCoins.active || m.rateGameCoins.active || social.bulkFBCoins.active);
		// Three opens: two TwitterHit taps plus VTwitter, all ending in the same target.
		Assert.Equal(3, EngineLoop.Log.Count(l => l.StartsWith("OpenURL:") && l.EndsWith("to=twitter")));
		Assert.Contains("OpenURL: https://www.facebook.com/ExamplePublisher", EngineLoop.Log);

		Tap("HighscoreHit");
		Tap("StatisticHit");
		Assert.Contains("Log: Flurry: logEvent ON_MENUBAR_HIGHSCORE", EngineLoop.Log);
		Assert.Contains("Log: Flurry: logEvent ON_MENUBAR_ACHIEVEMENT", EngineLoop.Log);

		Tap("CreditBtn");
		var shown = credits.credit.GetComponent<CreditManager>();
		Assert.Equal(((TextAsset)Resources.Load("credits")).text, shown.textMesh.text);
		// Status 4 marks the credits screen. It returns to 2 when a screen closes, and the
		// objectives screen sets 3.
		Assert.Equal(4, BackAndroidButtCtrl.status);
		Tap("TwitterHit");                             // menu taps are blocked while the credits show
		Assert.Equal(3, EngineLoop.Log.Count(l => l.EndsWith("to=twitter")));
		float y = shown.obj.transform.position.y;
		Run(1f);
		Assert.True(shown.obj.transform.position.y > y);   // the credits scroll up by themselves
		credits.close_ui.OnHit();
		Run(0.1f);
		Assert.True(m.allowTouch);
		Assert.Null(credits.credit);
		Assert.True(shown == null);
		Assert.Equal(2, BackAndroidButtCtrl.status);

		// The objectives screen blocks the menu until the back key closes it; it slides out, then hides.
		Tap("ObjectiveHit");
		Assert.Equal(3, BackAndroidButtCtrl.status);
		Assert.Equal("OBJECTIVES", objectives.window.menuText.text);
		Assert.False(m.allowTouch);
		// Waits for the window to finish appearing before the back key is released.
		Run(0.6f);
		Input.SetKeyUp(KeyCode.Escape);
		Run(0.1f);
		Assert.Equal(2, BackAndroidButtCtrl.status);
		Assert.True(m.allowTouch);
		Assert.True(objectives.gameObject.active);
		// The screen stays active during its slide-out and is only hidden afterwards.
		Run(0.6f);
		Assert.False(objectives.gameObject.active || objectives.isAppear);
	}

	// The objectives screen in its window; closing a window refreshes the title and end-game badges.
	static ObjectiveNotification Objectives()
	{
		TitleMenuTests.Title();
		var end = Add<EndgameNotification>();
		end.fg_buyableCount = end.gameObject.AddComponent<fgSpriteTextMesh>();
		end.gameObject.SetActive(false);
		Add<BackAndroidButtCtrl>();
		var o = Add<ObjectiveNotification>();
		o.button = new VALVIVEXButton[0];
		o.window = Add<UI_window>("objectiveWindow");
		o.window.menuText = Child<TextMesh>(o.window.gameObject, "title");
		o.window.ms_Exit = Child<UI_WindowExitButton>(o.window.gameObject, "exit");
		// Both exit notifications are blank, so the only way this test closes the window is the
		// back key.
		o.window.ms_Exit.onClickNotification = o.window.ms_Exit.onReleaseNotification = "";
		o.window.bgBackground = Child<BGMultiply>(o.window.gameObject, "bg");
		o.window.bgBackground.mRender = o.window.bgBackground.gameObject.AddComponent<MeshRenderer>();
		// Hidden until ObjectiveHit shows it.
		o.gameObject.SetActive(false);
		return o;
	}

	// The credits screen with its window and close button; "Credit" is the scrolling text prefab it instantiates.
	internal static CreditMenuNotification Credits()
	{
		var prefab = new GameObject("Credit");
		// Kept inactive while its text child and mesh are attached, then reactivated before it is
		// registered.
		prefab.SetActive(false);
		var cm = prefab.AddComponent<CreditManager>();
		cm.obj = new GameObject("text");
		cm.obj.transform.parent = prefab.transform;
		cm.textMesh = cm.obj.AddComponent<TextMesh>();
		prefab.SetActive(true);
		Resources.Register("Credit", prefab);
		var c = Add<CreditMenuNotification>("credits");
		c.button = new VALVIVEXButton[0];
		c.window = Add<UI_window>("creditWindow");
		c.close_ui = Add<UI_WindowExitButton>("creditClose");
		// Ties the close button to this screen. Its OnHit is what removes the credit instance and
		// restores menu touch.
		c.close_ui.activeObject = c;
		c.close_ui.onClickNotification = c.close_ui.onReleaseNotification = "";
		return c;
	}
}
