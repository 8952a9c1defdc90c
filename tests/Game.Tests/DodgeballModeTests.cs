using UnityEngine;
using Xunit;

/// <summary>Job 28: dodgeball mode (BaseBallManager through EventManager, reload, MiniBall).</summary>
public class DodgeballModeTests : GameTest
{
	[Fact]
	public void ClicksAndTapsThrowBallsUntilTheClipIsEmptyThenReload()
	{
		Control.state = GameState.DODGEBALL;
		Add<UserData>();
		Add<DecorateManager>();
		Add<EventManager>();	// scene content: nothing in the game creates it
		var eye = new GameObject("Camera") { tag = "MainCamera" };
		eye.AddComponent<Camera>();
		eye.transform.position = new Vector3(0, 1, 116);
		eye.transform.rotation = Quaternion.Euler(0, 180, 0);	// looks down the street (-z)
		var zombie = new GameObject("Zombie");
		zombie.AddComponent<BoxCollider>();
		zombie.transform.position = new Vector3(0, 1, 100);
		var prefab = new GameObject("BaseBall_Normal") { tag = "Ball" };
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<Ball>().tail = new GameObject("Tail").AddComponent<TrailRenderer>();
		prefab.GetComponent<Ball>().tail.transform.parent = prefab.transform;
		Resources.Register("BaseBall/BaseBall_Normal", prefab);
		var manager = Add<BaseBallManager>();
		manager.ballPerClip = 2;
		manager.reloadTime = 1;
		manager.txtAmmo = manager.gameObject.AddComponent<TextMesh>();
		var button = Add<BtnReload>();
		button.onClickNotification = "";
		button.onReleaseNotification = "ReloadButton";
		var item = Add<VALVIVEXButton>("BtnMenuReload");
		item.onClickNotification = "";
		item.onReleaseNotification = "Reload";
		item.onReleaseEventName = "ClickReload";
		Add<DodgeBallNotification>().button = new[] { item };
		EngineLoop.Frame();
		Assert.Equal("Ammo 2/2", manager.txtAmmo.text);
		Control.gameState = "PLAY";

		// A click throws a ball at what the ray hits, full force toward it with lift by height.
		Input.SetMousePosition(new Vector3(480, 320, 0));
		Input.SetMouseButtonDown(0);
		EngineLoop.Frame();
		Assert.Contains("Log: Throw baseball atZombie", EngineLoop.Log);
		var balls = Object.FindObjectsOfType(typeof(Ball));
		Assert.Single(balls);
		Assert.Equal(State.MOVE, ((Ball)balls[0]).state);
		Vector3 v = ((Ball)balls[0]).rigidbody.velocity;
		Assert.True(Mathf.Abs(v.z + 600) < 0.01f && Mathf.Abs(v.x) < 0.01f && Mathf.Abs(v.y - 25) < 0.01f, v.ToString());
		Assert.Equal("Ammo 1/2", manager.txtAmmo.text);
		// A tap throws the last ball of the clip, which starts the reload.
		Input.SetTouches(new Touch(0, new Vector2(480, 320), Vector2.zero, TouchPhase.Began));
		EngineLoop.Frame();
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Ball)).Length);
		Assert.Equal("Reloading...", manager.txtAmmo.text);
		// While reloading a click throws nothing.
		Input.SetMouseButtonDown(0);
		Run(0.5f);
		Assert.Equal(2, Object.FindObjectsOfType(typeof(Ball)).Length);
		Run(0.6f);
		Assert.Equal("Ammo 2/2", manager.txtAmmo.text);

		// The reload button and the menu's reload empty the clip and refill it after reloadTime.
		foreach (var name in new[] { "ReloadButton", "Reload" })
		{
			Tap(name);
			Run(0.5f);
			Assert.True(manager.onReload);
			Assert.Equal("Reloading...", manager.txtAmmo.text);
			Run(0.6f);
			Assert.Equal("Ammo 2/2", manager.txtAmmo.text);
		}
	}

	[Fact]
	public void TheThrowerEndsInvulnerabilityAfterItsTime()
	{
		Control.state = GameState.DODGEBALL;
		Add<BaseBallManager>();
		EngineLoop.Frame();
		KickModeTests.InvulnerabilityEndsOnTime();
	}
}
