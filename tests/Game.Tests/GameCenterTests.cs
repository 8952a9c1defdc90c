/*
 * Checks that, while signed out, scores and achievement progress are kept in PlayerPrefs as JSON
 * marked unsynced and read back after a restart. It also checks that the manager shows and reports
 * nothing in that state. The cache is parsed with MiniJsonExtensions into Hashtables keyed by
 * board and achievement name.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class GameCenterTests : GameTest
{
	[Fact]
	public void ScoresAndProgressAreCachedUnsyncedWhileSignedOut()
	{
		var center = VALVIVEXGameCenter.Instance();
		center.setLeaderBoard(LEADERBOARDS.ARCADE_NORMAL, 500);
		// A lower score does not replace the cached 500.
		center.setLeaderBoard(LEADERBOARDS.ARCADE_NORMAL, 300);
		center.increaseAchievement(ACHIEVEMENTS.ALL_100, 50);
		center.increaseAchievement(ACHIEVEMENTS.GETACOIN, 15);
		center.increaseAchievement(ACHIEVEMENTS.GETACOIN, 1530);	// passes the target of 20 in one step
		center.setAchievement(ACHIEVEMENTS.PLAY_HELL, 100f);
		center.showLeaderboard();

		var boards = MiniJsonExtensions.hashtableFromJson(PlayerPrefs.GetString("leaderboards"));
		var board = (Hashtable)boards[VALVIVEXGameCenter.leaderboardsName[0]];
		Assert.Equal(500, int.Parse(board["score"].ToString()));
		Assert.False(bool.Parse(board["sync"].ToString()));
		var achievements = MiniJsonExtensions.hashtableFromJson(PlayerPrefs.GetString("achievements"));
		// The entries hold 50 for the partial count, and 100 both for the achievement set outright
		// and for the count that passed its target.
		Assert.Equal(50f, float.Parse(((Hashtable)achievements[VALVIVEXGameCenter.achievementName[34]])["progress"].ToString()));
		Assert.Equal(100f, float.Parse(((Hashtable)achievements[VALVIVEXGameCenter.achievementName[42]])["progress"].ToString()));
		Assert.Equal(100f, float.Parse(((Hashtable)achievements[VALVIVEXGameCenter.achievementName[13]])["progress"].ToString()));

		// After a restart the cache is read back, and a lower score still does not replace it.
		var restarted = new VALVIVEXGameCenter();
		restarted.setLeaderBoard(LEADERBOARDS.ARCADE_NORMAL, 400);
		boards = MiniJsonExtensions.hashtableFromJson(PlayerPrefs.GetString("leaderboards"));
		Assert.Equal(500, int.Parse(((Hashtable)boards[VALVIVEXGameCenter.leaderboardsName[0]])["score"].ToString()));
	}

	[Fact]
	public void GameCenterManagerShowsAndReportsNothingWhileSignedOut()
	{
		Add<UserData>();
		Add<Camera>("Cam_gui");
		Add<Control>();                                      // adds the manager, which asks to sign in as it starts
		Run(0.1f);
		var manager = GameCenterManager.instance;
		manager.ShowLeaderboard();
		manager.ShowAchievement();
		manager.ReportScore(VALVIVEXGameCenter.leaderboardsName[1], 10);
		Run(0.1f);
		// While signed out, neither view is shown and no score report comes back; only the failed
		// sign-in is logged.
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("Social: Show") || l.Contains("HandleScoreReported"));
		Assert.Contains("Log: Failed to authenticate", EngineLoop.Log);
	}
}
