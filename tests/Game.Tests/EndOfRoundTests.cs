using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 38: end of round (EndgameNotification.Activate/Setevent and its choices, coins banked,
/// highscore, GameSceneControl.AddNextScene/UnlockBall, GUIResult).</summary>
public class EndOfRoundTests : GameTest
{
	[Fact]
	public void AWinBanksCoinsAndMovesOnALossKeepsTheHighscore()
	{
		var hud = ScoreTests.InGame();
		var stages = ScoreTests.Stages();
		Add<Scroll>().enabled = false;
		Make("Clip", g => { g.AddComponent<Camera>(); g.AddComponent<Clip>().textLog = Add<TextMesh>(); }, false);
		Make("Ranking", g => { var l = g.AddComponent<LeaderBoardButtManager>(); l.scrollScript = Object.FindObjectOfType(typeof(Scroll)) as Scroll; l.leaderBoardButtonGroup = new LeaderBoardButtGroup[0]; }, false);
		var endgame = hud.endgameNotification;
		var zombie = Zombie(new Vector3(0, 0, 110));
		Run(0.1f);
		Assert.False(endgame.gameObject.active);

		// Win: the round's coins are banked, the round's objects cleared, "next" usable.
		Control.coinGet = 30;
		Control.ShowEndGame("WIN");
		Assert.True(endgame.isAppear);
		Assert.Equal(30, UserData.Instance().GetCoins());
		Assert.Equal(30, PlayerPrefs.GetInt("COIN"));
		Assert.False(zombie.gameObject.active);
		Assert.False(endgame.lose.active);
		Assert.True(endgame.btnNext.collider.enabled);
		Assert.Equal(2, Control.sceneCount);                          // counted for the ad every 4th win
		Control.hintShow = true;                                      // a hint on top: choices wait
		Tap("EndNext");
		Assert.Equal(0, Control.sceneId);
		Control.hintShow = false;
		Tap("EndNext");
		Assert.Equal(1, Control.sceneId);
		Assert.Equal(0, Control.coinGet);
		Assert.False(endgame.gameObject.active);
		Assert.Equal(1, UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.UNLOCK));	// stage 1 unlocks the cannon ball
		Run(2.1f);                                                    // the next stage slid in
		Assert.EndsWith("stage_01(Clone)", stages.currentScene.name);
		Assert.Equal("PLAY", Control.gameState);

		// Loss: the camera falls, then the panel reports the score and keeps the best one.
		PlayerPrefs.SetInt("HISCORE", 800);
		Control.score = 500;
		Control.coinGet = 5;
		Control.ShowEndGame("LOSE");
		Assert.Equal(0, Control.moneyReward);
		Run(2.5f);
		Assert.Equal(35, UserData.Instance().GetCoins());
		Assert.False(endgame.btnNext.gameObject.active);
		Assert.Contains("Log: Old high score = 800", EngineLoop.Log);
		Assert.Equal(800, PlayerPrefs.GetInt("HISCORE"));
		// Restart from the loss: stage 0 again, life refilled.
		Control.life = 0;
		Tap("EndRestart");
		Assert.Equal(0, Control.sceneId);
		Assert.Equal(1, Control.life);
		Assert.False(endgame.gameObject.active);
		Run(1.6f);
		Assert.EndsWith("stage_00(Clone)", stages.currentScene.name);
		Run(3f);                                                      // the start countdown runs out
		Control.score = 900;                                          // a new best is kept
		Control.ShowEndGame("LOSE");
		Run(2.5f);
		Assert.Equal(900, PlayerPrefs.GetInt("HISCORE"));

		// The older result screen.
		var result = Make("GUIResult", g => {
			var r = g.AddComponent<GUIResult>();
			r.win = new GameObject("win"); r.lose = new GameObject("lose");
			r.btnMenu = new GameObject("menu"); r.btnReset = new GameObject("reset"); r.btnNext = new GameObject("next");
		}, false).GetComponent<GUIResult>();
		result.gameObject.SetActive(false);
		GUIResult.guiResult.Activate("LOSE");
		Assert.True(result.gameObject.active);
		Assert.False(result.win.active || result.btnNext.active);
		Assert.True(result.lose.active);
		// Its "next" button: the stage after this one, none past the last.
		Make("oldNext", g => { var b = g.AddComponent<GUIPause_next>(); b.UIEndgame = result.gameObject; b.onClickNotification = ""; b.onReleaseNotification = "OldNext"; }, false);
		Run(0.1f);
		Tap("OldNext");
		Assert.Equal(1, Control.sceneId);
		Assert.False(result.gameObject.active);
		Run(0.6f);
		Assert.EndsWith("stage_01(Clone)", stages.currentScene.name);
		Control.sceneId = 7;
		Tap("OldNext");
		Assert.Equal(7, Control.sceneId);
		// Its OK button leaves for the main menu, though not while paused.
		var ok = new GameObject("OK");
		ok.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		ok.AddComponent<GUIResultOKButton>();
		for (int paused = 1; paused >= 0; paused--)
		{
			Control.pause = paused == 1;
			Input.SetTouches(new Touch(0, new Vector2(5, 5), Vector2.zero, TouchPhase.Began));
			EngineLoop.Frame();
			Input.SetTouches(new Touch(0, new Vector2(5, 5), Vector2.zero, TouchPhase.Ended));
			EngineLoop.Frame();
			Assert.Equal(paused == 1 ? "" : "MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void OnlyANightmareWinWithoutDeathEarnsTheNightmareNoDeathAchievement()
	{
		ScoreTests.InGame();
		ScoreTests.Stages();
		Run(0.1f);
		string noDeath = VALVIVEXGameCenter.achievementName[(int)ACHIEVEMENTS.NIGHTMARE_5_NO_DEAD_COMPLETE];
		Control.sceneId = 5;
		Control.ShowEndGame("WIN");                                   // NORMAL, no life lost
		Assert.DoesNotContain(noDeath, PlayerPrefs.GetString("achievements"));
		Control.gameMode = GameMode.HARD;
		Control.ShowEndGame("WIN");
		Assert.Contains(noDeath, PlayerPrefs.GetString("achievements"));
		NoErrors();
	}
}
