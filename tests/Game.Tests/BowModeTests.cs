using UnityEngine;
using Xunit;

/// <summary>Job 29: bow mode (BowManager StartArrow/MoveArrow/ShootArrow through EventManager, Bow).</summary>
public class BowModeTests : GameTest
{
	[Fact]
	public void PullingBackAndReleasingShootsAnArrowPastTheMarker()
	{
		Control.state = GameState.BOW;
		Add<UserData>();
		Add<DecorateManager>();
		Add<EventManager>();	// scene content: nothing in the game creates it
		var ground = KickModeTests.Field(10);
		var prefab = new GameObject("Bow_Normal") { tag = "Ball" };
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<Rigidbody>();
		var tail = new GameObject("Tail").AddComponent<TrailRenderer>();
		tail.transform.parent = prefab.transform;
		prefab.AddComponent<Bow>().tail = tail;
		Resources.Register("Bow/Bow_Normal", prefab);
		var bow = Add<BowManager>();
		bow.layer = 1 << 8;
		EngineLoop.Frame();
		Control.gameState = "PLAY";

		// A touch pulled 5 units back puts the marker 5 units ahead; releasing shoots an arrow.
		Touching(new Vector2(480, 320), TouchPhase.Began);
		Assert.NotNull(bow.arrowTarget);
		Touching(new Vector2(480, 0), TouchPhase.Moved);
		Near(new Vector3(0, 0, 111), bow.arrowTarget.position);
		var marker = bow.arrowTarget.gameObject;
		Touching(new Vector2(480, 0), TouchPhase.Ended);
		var arrows = Object.FindObjectsOfType(typeof(Bow));
		Assert.Single(arrows);
		var arrow = (Bow)arrows[0];
		Assert.Equal(State.MOVE, arrow.state);
		Near(new Vector3(0, 45, -35), arrow.rigidbody.velocity);	// (0,-1,-7) * 5 + lift 50
		Assert.True(marker == null && bow.arrowTarget == null);

		// A short pull with the mouse fires nothing, and neither does a press off the ground layer.
		foreach (var from in new[] { new Vector3(480, 320, 0), new Vector3(0, 320, 0) })
		{
			Input.SetMousePosition(from);
			Input.SetMouseButtonDown(0);
			EngineLoop.Frame();
			Input.SetMousePosition(from - new Vector3(0, 64, 0));
			EngineLoop.Frame();
			Input.SetMouseButtonUp(0);
			EngineLoop.Frame();
			Assert.Single(Object.FindObjectsOfType(typeof(Bow)));
			Assert.Null(bow.arrowTarget);
		}

		// Whatever the arrow strikes, it is gone.
		arrow.gameObject.SendMessage("OnCollisionEnter", new Collision(ground));
		Run(0.1f);
		Assert.True(arrow == null);
	}

	[Fact]
	public void TheBowEndsInvulnerabilityAfterItsTime()
	{
		Control.state = GameState.BOW;
		Add<BowManager>();
		EngineLoop.Frame();
		KickModeTests.InvulnerabilityEndsOnTime();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}

	static void Touching(Vector2 at, TouchPhase phase)
	{
		Input.SetTouches(new Touch(0, at, Vector2.zero, phase));
		EngineLoop.Frame();
		NoErrors();
	}
}
