/*
 * Starts GameManager against a redirected local listener that serves a version plist, then checks
 * the logged decision and the text shown. The status, body and paths fields are shared with the
 * listener's handler, which can run off the test thread. The test sets status and body before each
 * Check. Check clears the log and makes a fresh GameManager, so each round's asserts see only that
 * round's output. UserData starts with asset version 1.0, which every plist is compared against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>Job 4: GameManager.Start → CheckVersionVersion reads Version.plist over HTTP.</summary>
public class VersionCheckTests : GameTest
{
	// answered by the listener: status and body, and the paths asked for
	volatile int status = 200;
	volatile string body = "";
	/// <summary>
	/// A lock in the handler guards this list, since requests can be recorded on another thread.
	/// </summary>
	readonly List<string> paths = new List<string>();

	static string Plist(string app, string asset)
	{
		return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><plist version=\"1.0\"><dict><key>VERSION</key><dict>"
			+ "<key>APPVERSION</key><string>" + app + "</string><key>ASSETVERSION</key><string>" + asset + "</string></dict></dict></plist>";
	}

	static GUIText Check()
	{
		EngineLoop.Log.Clear();
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.text = manager.gameObject.AddComponent<GUIText>();
		Run(0.2f);
		return manager.text;
	}

	[Fact]
	public void NewerAppOrAssetVersionIsReportedAndABadPlistRefused()
	{
		new GameObject("UserData").AddComponent<UserData>(); // assets of version 1.0
		Redirected("http://203.0.113.10/", c =>
		{
			lock (paths) paths.Add(c.Request.Url.AbsolutePath);
			Answer(c, status, body);
		}, () =>
		{
			body = Plist("1.0", "1.5");
			GUIText text = Check();
			// Single holds only at this point, because every later Check adds another path.
			Assert.Equal("/~builder/images/Version.plist", paths.Single());
			Assert.Contains("Log: require asset version : 1.5", EngineLoop.Log);
			Assert.Contains("Log: Load New Asset Here.", EngineLoop.Log);
			Assert.Equal("version : 1.5", text.text);

			body = Plist("1.2", "1.5");
			text = Check();
			Assert.Contains("Log: require app version : 1.2", EngineLoop.Log);
			Assert.Contains("Log: Load new  App Here.", EngineLoop.Log);
			Assert.DoesNotContain("Log: Load New Asset Here.", EngineLoop.Log);
			Assert.Equal("None", text.text);

			body = Plist("1.0", "1.0"); // up to date: nothing to load
			text = Check();
			// 1.0 is shown as 1, so the version passes through a number before it is displayed.
			Assert.Equal("version : 1", text.text);
			Assert.False(EngineLoop.Log.Any(l => l.Contains("Load")));

			var before = GameManager.data;
			body = "<?xml version=\"1.0\"?><html><dict/></html>";
			text = Check();
			Assert.True(EngineLoop.Log.Any(l => l.StartsWith("Error: This is not a plist file: ")));
			// The same reference shows that a refused plist leaves the earlier data in place.
			Assert.Same(before, GameManager.data);

			status = 404;
			text = Check();
			Assert.Contains("Log: 404 Not Found", EngineLoop.Log);
			Assert.Equal("None", text.text);
		});
	}

	[Fact]
	public void VersionsReadTheSameOnADeviceWithADecimalComma()
	{
		new GameObject("UserData").AddComponent<UserData>(); // assets of version 1.0
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// German formatting uses a comma as the decimal mark, yet 1.5 must still read as greater
		// than 1.0, and 1.0 as equal to it.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Redirected("http://203.0.113.10/", c => Answer(c, 200, Plist("1.0", "1.5")), () =>
			{
				Check();
				Assert.DoesNotContain("Log: Load new  App Here.", EngineLoop.Log);
				Assert.Contains("Log: Load New Asset Here.", EngineLoop.Log);
			});
		}
		finally { Thread.CurrentThread.CurrentCulture = culture; }
	}
}
