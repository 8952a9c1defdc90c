using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 37: pause, resume, restart, title, tilt/touch setting (IngameMenuNotification.PauseTabbed,
/// PauseNotification, RestartGameNotification.RestartTabbed, GUICountdown, the older GUIPause*/PauseMenu).</summary>
public class PauseTests : GameTest
{
	[Fact]
	public void PauseMenuResumesRestartsSetsControlsAndLeaves()
	{
		var hud = ScoreTests.InGame();
		var stages = ScoreTests.Stages();
		var pause = hud.pauseNotification;
		var restart = RestartGameNotification.instance;
		Run(0.1f);
		Control.tutorialMode = true;                                 // no pause in the tutorial
		Tap("Pause");
		Assert.False(Control.pause);
		Control.tutorialMode = false;
		Tap("Pause");
		Tap("Pause");
		Assert.True(Control.pause);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, EngineLoop.Log.Count(l => l.Contains("logEvent ON_PAUSE")));
		Run(0.6f);                                                    // slides in while time stands still
		Assert.Equal(0f, pause.transform.position.y, 3);

		// Control setting: tilt and touch only once the slide is open.
		Tap("Touch");
		Assert.True(Control.tiltMode);
		Tap("Settings");
		Run(0.6f);
		Tap("Touch");
		Assert.False(Control.tiltMode);
		Assert.Equal(0, PlayerPrefs.GetInt("TILTMODE"));
		Tap("Tilt");
		Assert.True(Control.tiltMode);

		// Restart asks first; "no" gives the pause menu back.
		Tap("PauseRestart");
		Run(0.04f);                                                   // the popup registers its buttons as it starts
		Assert.True(restart.gameObject.active);
		Assert.False(pause.buttonMenu[0].buttonActive);
		Tap("NoRestart");
		Assert.False(restart.gameObject.active);
		Assert.True(pause.buttonMenu[0].buttonActive);
		Control.life = 0;
		Control.score = 300;
		Control.sceneId = 2;
		Tap("PauseRestart");
		Run(0.04f);
		Tap("Restart");
		Assert.False(Control.pause);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Control.life);                               // start life, no hearts bought
		Assert.True(LoadScreen.instance.gameObject.active);
		var oldStage = stages.currentScene;
		Run(1.6f);                                                    // the stage is rebuilt behind the load screen
		Assert.True(oldStage == null);
		Assert.EndsWith("stage_00(Clone)", stages.currentScene.name);
		Assert.Equal(0, Control.score);
		Assert.False(LoadScreen.instance.gameObject.active);
		Run(0.6f);                                                    // then the countdown
		Assert.Equal("WAIT", Control.gameState);
		Assert.Equal(0f, Time.timeScale);
		Run(3f);
		Assert.Equal("PLAY", Control.gameState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Object.FindObjectOfType(typeof(GUICountdown)));

		// Resume slides the menu out, then counts down back into play.
		Tap("Pause");
		Tap("Resume");
		Run(0.6f);
		Assert.False(pause.gameObject.active);
		var countdown = (GUICountdown)Object.FindObjectOfType(typeof(GUICountdown));
		Assert.Equal("Ready", countdown.textMesh.text);
		Run(1.3f);
		Assert.Equal("Go!", countdown.textMesh.text);
		Assert.True(Control.pause);
		Run(1.3f);
		Assert.False(Control.pause);
		Assert.Equal("PLAY", Control.gameState);

		// The older pause button and menu.
		var menu = Make("PauseMenu", g => {
			var m = g.AddComponent<PauseMenu>();
			m.pauseBack = Sprite("back");
			m.pauseHeader = new GameObject("header");
			m.resumeBtn = new GameObject("resume");
			m.restartBtn = new GameObject("restart");
			m.menuBtn = new GameObject("menu");
		}, false).GetComponent<PauseMenu>();
		Make("oldPause", g => { var b = g.AddComponent<GUIPause>(); b.pauseMenu = menu.gameObject; b.onClickNotification = ""; b.onReleaseNotification = "OldPause"; }, false);
		Make("oldResume", g => { var b = g.AddComponent<GUIPause_resume>(); b.pauseMenu = menu; b.onClickNotification = ""; b.onReleaseNotification = "OldResume"; }, false);
		Run(0.1f);
		Tap("OldPause");
		Assert.True(Control.pause);
		Assert.Equal(0f, Time.timeScale);
		Run(0.5f);
		Assert.Equal("NORMAL", menu.state);
		Assert.Equal(0.0055f, menu.pauseBack.scaleX, 4);
		Assert.True(menu.resumeBtn.transform.localScale.x >= 0.9f);
		Tap("OldResume");
		Run(0.5f);
		Assert.False(Control.pause);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(menu.gameObject.active);

		// Title: back to the main menu state, the scene reloaded, time running.
		Tap("Pause");
		Tap("Title");
		Tap("Title");
		Assert.Equal(GameState.MAINMENU, Control.state);
		Assert.False(Control.pause);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2, Control.restartCount);
		Assert.Equal(1, EngineLoop.Log.Count(l => l == "Log: TITLE TAB"));
		Run(0.1f);
		Assert.True(pause == null);
		Make("oldMenu", g => { var b = g.AddComponent<GUIPause_menu>(); b.onClickNotification = ""; b.onReleaseNotification = "OldMenu"; }, false);
		Run(0.1f);
		Tap("OldMenu");
		Run(0.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// The older reset button: time runs again, then the level reloads.
		Make("oldReset", g => { var b = g.AddComponent<GUIPause_reset>(); b.onClickNotification = ""; b.onReleaseNotification = "OldReset"; }, false);
		Run(0.1f);
		Control.pause = true;
		Time.timeScale = 0;
		Tap("OldReset");
		Assert.False(Control.pause);
		Assert.Equal(1f, Time.timeScale);
		var marker = new GameObject("marker");
		Run(1.1f);
		Assert.True(marker == null);
	}
}
