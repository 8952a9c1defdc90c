/*
 * Checks analytics lines in the engine loop's log: a short run opens a session with a play event,
 * quitting while tracking the shop logs a shop-tagged quit, and a restarted session logs a timed
 * play event.
 */
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
	[Fact]
	public void SessionPlayAndQuitEventsAreLogged()
	{
		Add<UserData>();
		Add<Camera>("Cam_gui");
		Add<Control>();
		Run(0.1f);
		Assert.Contains("Log: Flurry: startSession YOUR_FLURRY_API_KEY", EngineLoop.Log);
		Assert.Contains("Log: Flurry: logEvent ON_PLAY", EngineLoop.Log);

		Control.trackState = TRACK_STATE.SHOP;
		Application.Quit();
		Assert.Contains("Log: Flurry: logEvent ON_QUIT_SHOP", EngineLoop.Log);

		VALVIVEXFlurry.Instance().StartFlurrySession();
		VALVIVEXFlurry.Instance().SendEventLogByKey("ON_SHOP");
		Assert.Contains("Log: Flurry: logEvent ON_PLAY (timed)", EngineLoop.Log);
		Assert.Contains("Log: Flurry: logEvent ON_SHOP", EngineLoop.Log);
	}
}
