/*
 * Checks the game's Facebook layer against a local HTTP listener that answers with the current
 * status and body and records each request. Server time resets the weekly gift list, and calls
 * made without a session fail once per caller and move no items. Trade and offer dialogs each
 * answer only their own request, and a failed profile request is not sent again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 41: Facebook (CGMFBManager, SocialData, LeaderBoardButtManager, server time for the weekly gift reset).
/// Graph requests go to a listener on 127.0.0.1 through WWW_REDIRECT.</summary>
public class FacebookTests : GameTest
{
	/// <summary>
	/// Read on the listener's background thread as each request is answered, and changed by the
	/// test between requests.
	/// </summary>
	volatile int status = 200;
	volatile string body = "";
	/// <summary>
	/// The method and path of each request, added under a lock from the listener's thread.
	/// </summary>
	readonly List<string> paths = new List<string>();

	void Serve(Action test)
	{
		Redirected("https://graph.facebook.com/", c =>
		{
			lock (paths) paths.Add(c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath);
			Answer(c, status, body);
		}, test);
	}

	/// <summary>
	/// Serves a one-row result holding the given time, fetches server time, and runs 0.1 s so the
	/// answer arrives. It then returns the gift date that the server time yields.
	/// </summary>
	int ServerTime(int time)
	{
		body = "{\"data\":[{\"anon\":" + time + "}]}";
		CGMFBManager.Instance().getFBServerTime();
		Run(0.1f);
		return SocialData.getCurrentGiftDate();
	}

	[Fact]
	public void ServerTimeClearsTheGiftListWhenTheGiftDateTurns()
	{
		Serve(() =>
		{
			const int now = 1400000000;
			SocialData.addGiftList(new ArrayList { "u1", "u2" });
			SocialData.addGiftList(new ArrayList { "u3" });
			Assert.Equal(3, SocialData.getGiftList().Count);
			// The first fetch moves the gift date away from its starting value, so all three
			// queued ids are cleared.
			int date = ServerTime(now);
			Assert.Equal("GET /fql", paths.Last());
			// The server time read back is allowed to be up to 2 past the value served.
			Assert.InRange(CGMFBManager.Instance().getServerTime(), now, now + 2);
			Assert.NotEqual(0, date);
			Assert.Empty(SocialData.getGiftList());

			SocialData.addGiftList(new ArrayList { "u4" });
			// Sixty seconds later the gift date is unchanged, so the list is kept.
			Assert.Equal(date, ServerTime(now + 60));                       // same gift date: the gifts stay
			Assert.Equal(new ArrayList { "u4" }, SocialData.getGiftList());
			// 8 * 86400 is eight days in seconds; with a 500 answer the error is logged, and the
			// date and the list stay as they were.
			status = 500;                                                     // a failed fetch changes nothing
			Assert.Equal(date, ServerTime(now + 8 * 86400));
			Assert.Contains("Log: error : 500 Internal Server Error", EngineLoop.Log);
			Assert.Single(SocialData.getGiftList());
			status = 200;
			Assert.NotEqual(date, ServerTime(now + 8 * 86400));             // a week on: cleared
			Assert.Empty(SocialData.getGiftList());

			// CheckDayTime logs the last server time fetched.
			Add<DailyGiftManager>().CheckDayTime();
			Run(0.1f);
			Assert.Contains("Log: serverTime : " + (now + 8 * 86400), EngineLoop.Log);
		});
	}

	[Fact]
	public void WithoutASessionLoginFailsAndTheRankingOffersLoginAgain()
	{
		Serve(() =>
		{
			var hud = Add<IngameMenuNotification>();
			hud.enabled = false;
			hud.audioSource = hud.gameObject.AddComponent<AudioSource>();
			hud.audioSource.Play();
			var fb = new GameObject("fbButton");
			fb.SetActive(false);
			var button = fb.AddComponent<VALVIVEXButton>();
			button.onClickNotification = "";
			button.onReleaseNotification = "EndgameFacebook";
			button.onReleaseEventName = "EndgamefbTabbed";
			var endgame = Add<EndgameNotification>();
			endgame.button = new[] { button };
			endgame.loginButton = new GameObject("login");
			endgame.loginButton.SetActive(false);
			var fade = new GameObject("FadeIn");
			fade.AddComponent<GUITexture>();
			fade.AddComponent<Fade>();
			Resources.Register("FadeIn", fade);
			var screen = new GameObject("LoadScreen");
			var load = screen.AddComponent<LoadScreen>();
			load.fadeBg = screen.AddComponent<MeshRenderer>();
			load.loadText = screen.AddComponent<TextMesh>();
			var cam = new GameObject("ClipCam");
			// The clip camera is built inactive, so its Clip starts only once textLog has been
			// set.
			cam.SetActive(false);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<Clip>().textLog = cam.AddComponent<TextMesh>();
			cam.SetActive(true);
			var ranking = Add<LeaderBoardButtManager>();
			ranking.leaderBoardButtonGroup = new[] { Add<LeaderBoardButtGroup>(), Add<LeaderBoardButtGroup>() };
			Run(0.1f);

			// Two taps start two logins; with no session each one fails, and both the handler's
			// message and the tap's failure message are logged once per tap.
			Tap("EndgameFacebook");
			Tap("EndgameFacebook");
			Assert.Equal(2, EngineLoop.Log.Count(l => l == "Log: Facebook: loginWithReadPermissions user_games_activity, publish_actions, friends_games_activity, user_likes"));
			Run(0.1f);
			Assert.Equal(2, EngineLoop.Log.Count(l => l == "Log: loginFail"));     // each handler ran once and left
			Assert.Equal(2, EngineLoop.Log.Count(l => l == "Log: login fb failed"));   // and each tap heard of it
			Assert.Contains("Log: error : Facebook is not available: no session can be opened", EngineLoop.Log);
			Assert.False(endgame.loginButton.active);

			// Without a session the ranking shows the login button instead, keeps the load screen
			// hidden and turns off every button group.
			ranking.ShowRanking();
			Run(0.1f);
			Assert.True(endgame.loginButton.active);
			Assert.False(screen.active);
			Assert.True(ranking.leaderBoardButtonGroup.All(g => !g.gameObject.active));

			// Invites, friends and the trade dialog: no session, so the login fails once for each and no item moves.
			var answers = new List<string>();
			// The invite and the friends request both report the same no-session error to their
			// failure callbacks, and no apprequests dialog opens.
			CGMFBManager.Instance().sendInviteFriend(new ArrayList { "11", "12" }, answers.Add, answers.Add);
			CGMFBManager.Instance().getFriends(true, f => answers.Add("friends"), answers.Add);
			Run(0.1f);
			Assert.Equal(new[] { "Facebook is not available: no session can be opened", "Facebook is not available: no session can be opened" }, answers);
			Assert.DoesNotContain("Log: Facebook: showDialog apprequests", EngineLoop.Log);
			answers.Clear();
			SocialData.addCollectable("05");
			var trade = new InboxData { type = "trade", requestID = "r1", senderID = "77", itemSendID = "02", itemRequestID = "05" };
			// The trade fails because its dialog is never shown, so the owned item 05 is kept and
			// item 02 is not received.
			CGMFBManager.Instance().choiceSelectTabbed(new ArrayList { trade }, 0, 0, answers.Add, e => answers.Add("failed: " + e));
			Run(0.1f);
			Assert.Equal(new[] { "failed: Facebook is not available: the apprequests dialog was not shown" }, answers);
			Assert.Equal(1, SocialData.getCollectableCount("05"));
			Assert.Equal(0, SocialData.getCollectableCount("02"));

			// The score waits, unsynced, for a session.
			CGMFBManager.Instance().setFBLeaderboard(1200);
			Assert.Equal(1200, SocialData.getFBScore());
			Assert.False(SocialData.getFBScoreSync());
			Assert.Empty(paths);
		});
	}

	[Fact]
	public void EachTradeOrOfferAnswerListensForItsOwnDialogOnly()
	{
		var answers = new List<string>();
		var trade = new InboxData { type = "trade", requestID = "r1", senderID = "77", itemSendID = "02", itemRequestID = "05" };
		var offer = new InboxData { type = "offer", requestID = "r2", senderID = "78", itemSendID = "03", itemRequestID = "04", tradeRequestID = "r0" };
		// The trade is answered twice, around an offer. Each call must give exactly one answer and
		// log one trading error, without also answering the earlier dialogs.
		foreach (var data in new[] { trade, offer, trade })
		{
			CGMFBManager.Instance().choiceSelectTabbed(new ArrayList { data }, 0, 1, answers.Add, answers.Add);
			Run(0.1f);
		}
		Assert.Equal(3, answers.Count);
		Assert.Equal(3, EngineLoop.Log.Count(l => l.StartsWith("Log: send trading error")));	// one per dialog
	}

	[Fact]
	public void AFailedProfileRequestIsNotSentAgainAndAgain()
	{
		Serve(() =>
		{
			status = 500;
			// A 500 answer to the profile request is not retried: half a second later the listener
			// has seen only one GET /me.
			CGMFBManager.Instance().getMe();
			Run(0.5f);
			Assert.Equal(new[] { "GET /me" }, paths);
		});
	}
}
