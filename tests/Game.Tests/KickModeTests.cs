using UnityEngine;
using Xunit;

/// <summary>Job 27: kick mode (ControlCannon, Ball states, BallGauge, CamControl, MoveCam).</summary>
public class KickModeTests : GameTest
{
	[Fact]
	public void SwipeKicksBallWhichHitsFadesAndIsReplaced()
	{
		Control.state = GameState.BALL;
		PlayerPrefs.SetInt("SHOTGUN_TIME", 1);	// the shotgun gauge lasts 6 s
		Pitch();
		var normal = (GameObject)Object.Instantiate(BallPrefab("Ball_Normal", BallType.NORMAL));
		BallPrefab("Ball_Shotgun", BallType.SHOTGUN);
		var pellet = new GameObject("MiniBall");
		pellet.AddComponent<Rigidbody>();
		pellet.AddComponent<MiniBall>();
		Resources.Register("MiniBall", pellet);
		var control = Kicker(normal);
		var rig = Add<MoveCam>();
		rig.camTransform = new GameObject("RigCamera").transform;
		rig.transform.eulerAngles = new Vector3(0, 180, 0);
		Make("BallGaugeGrp", g =>
		{
			g.tag = "BallGauge";
			var gauge = g.AddComponent<BallGauge>();
			gauge.gaugeCountdown = g.AddComponent<TextMesh>();
			gauge.ballIce = gauge.ballShotgun = gauge.ballPush = gauge.ballCannon = gauge.ballThunder = gauge.ballAcid = new GameObject("pic");
		}, true);
		Make("BallFx", g => g.AddComponent<BallFx>().meshRenderer = g.AddComponent<MeshRenderer>(), true);
		var caption = Add<ActivateText>();
		caption.txt = caption.gameObject.AddComponent<fgSpriteTextMesh>();
		caption.group = new GameObject("group");
		var spell = new GameObject("ShotgunSpell");
		spell.SetActive(false);	// a dragged spell hides itself, then powers the ball
		var drag = spell.AddComponent<VALVIVEXDragableButton>();
		drag.ballPicNum = 2;
		EngineLoop.Frame();
		Control.activateShotgun = false;	// its spray is not unlocked: only the ball changes
		drag.ActivateBall();
		var gaugeObject = GameObject.FindGameObjectWithTag("BallGauge");
		Run(0.7f);
		Assert.True(normal == null);
		var first = control.ballTemp;
		Assert.Equal(BallType.SHOTGUN, first.GetComponent<Ball>().ballType);
		var follow = Add<CamControl>();
		follow.b = first.GetComponent<Ball>();
		follow.target = first.transform;
		Control.gameState = "PLAY";

		// A press off the ball's swipe area and an upward swipe from there launch nothing.
		Swipe(new Vector3(480, 560, 0));
		Assert.Equal(State.PLACE, first.GetComponent<Ball>().state);
		// A swipe from the ball upwards kicks it forward (-z) with the fixed lift.
		Swipe(new Vector3(480, 320, 0));
		var kicked = first.GetComponent<Ball>();
		Assert.Equal(State.MOVE, kicked.state);
		Vector3 v = first.rigidbody.velocity;
		Assert.True(v.z < -50 && Mathf.Abs(v.x) < 1 && v.y == 20, v.ToString());
		// The shotgun ball also fires 3 + power mini balls, each removed by whatever it strikes.
		var minis = Object.FindObjectsOfType(typeof(MiniBall));
		Assert.Equal(3 + UserData.Instance().GetPower(), minis.Length);
		Assert.True(((MiniBall)minis[0]).rigidbody.velocity.z < -50);
		((MiniBall)minis[0]).gameObject.SendMessage("OnCollisionEnter", new Collision(control.ballSwipeArea));
		float camY = follow.transform.position.y;
		// Tilting the device turns the rig 55% of the way toward 190 degrees.
		Input.SetAcceleration(new Vector3(0.105f, 0, 0));
		EngineLoop.Frame();
		Input.SetAcceleration(Vector3.zero);
		Assert.Equal(185.5f, rig.transform.eulerAngles.y, 1);
		Run(0.1f);
		Assert.True(follow.transform.position.y > camY);
		// The launch counts once towards the shotgun-ball achievement, however many steps the ball flies.
		var counters = (System.Collections.Hashtable)MiniJsonExtensions.hashtableFromJson(PlayerPrefs.GetString("achievements"))["counters"];
		Assert.Equal("1", counters[VALVIVEXGameCenter.achievementName[(int)ACHIEVEMENTS.USE_SHOT_BALLS]].ToString());

		// Hitting an enemy: HIT, then DESTROY (trail left behind), then the faded ball is removed.
		first.SendMessage("OnCollisionEnter", new Collision(new GameObject("Zombie") { tag = "Enemy" }));
		Assert.Equal(State.HIT, kicked.state);
		Run(1f);
		Assert.True(first == null);
		Assert.Null(kicked.tail);
		Assert.Equal(minis.Length - 1, Object.FindObjectsOfType(typeof(MiniBall)).Length);
		// The next ball was queued with the power-up in force.
		Assert.Equal(BallType.SHOTGUN, control.ballTemp.GetComponent<Ball>().ballType);

		// The gauge counts the shotgun's 6 s, then runs out: power-up back to normal, balls removed,
		// a normal ball queued, gauge gone.
		Run(3f);
		Assert.Equal(BallType.SHOTGUN, control.GetPowerup());
		Assert.Equal("1", gaugeObject.GetComponent<TextMesh>().text);
		Run(1.5f);
		Assert.Contains("Log: BallGaugeResetBall", EngineLoop.Log);
		Assert.Equal(BallType.NORMAL, control.GetPowerup());
		Assert.Equal(BallType.NORMAL, control.ballTemp.GetComponent<Ball>().ballType);
		Assert.True(gaugeObject == null);

		// The death camera faces 180 degrees again and drops to 0.2 in a second, then starts to roll.
		rig.Dead();
		Run(1.5f);
		Assert.Equal(0.2f, rig.transform.position.y, 2);
		Assert.Equal(180f, rig.transform.eulerAngles.y, 1);
		Assert.InRange(rig.transform.eulerAngles.z, 1f, 69f);
	}

	[Fact]
	public void APressOnTheBallStartsASwipeWhateverElseItsRayCrosses()
	{
		Control.state = GameState.BALL;
		Pitch();
		var eye = Camera.mainCamera.transform;
		eye.position = new Vector3(0, 6, 122);
		eye.rotation = Quaternion.Euler(45, 180, 0);	// looks down on the ball from behind
		var post = new GameObject("Post") { layer = 8 };	// on the ground layer, between the camera and the ball
		post.AddComponent<BoxCollider>();
		post.transform.position = new Vector3(0, 4, 120);
		var control = Kicker((GameObject)Object.Instantiate(BallPrefab("Ball_Normal", BallType.NORMAL)));
		EngineLoop.Frame();
		Control.gameState = "PLAY";
		Swipe(new Vector3(480, 320, 0));
		Assert.Equal(State.MOVE, control.ball.GetComponent<Ball>().state);
	}

	/// <summary>A revive's five seconds of invulnerability, with physics at 100 steps a second and frames at 50, end after five seconds of play.</summary>
	internal static void InvulnerabilityEndsOnTime()
	{
		Time.fixedDeltaTime = 0.01f;
		Control.gameState = "PLAY";
		Control.invulnerableTime = 5;	// as BuyLifeNotification sets it
		Run(4.9f);
		Assert.True(Control.isInvulnerable);
		Run(0.2f);
		Assert.False(Control.isInvulnerable);
	}

	// The save data, ball dressing and sounds of a kick, and the field below.
	static void Pitch()
	{
		Add<UserData>();
		Add<DecorateManager>();
		var bank = Add<SoundBank>();
		bank.sound = new AudioClip[60];
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		Field(20);
	}

	// The cannon holding that ball, its swipe area round the ball's spot and the ground layer its presses read.
	static ControlCannon Kicker(GameObject ball)
	{
		var cannon = new GameObject("Cannon");
		cannon.AddComponent<AudioSource>();
		var control = cannon.AddComponent<ControlCannon>();
		control.ball = ball;
		control.ballSwipeArea = new GameObject("SwipeArea");
		control.ballSwipeArea.transform.position = new Vector3(0, 0, 116);
		control.layerMask = 1 << 8;
		return control;
	}

	// The camera looking down on the field (screen up is -z) and the ground of the given width the ball lands on.
	internal static GameObject Field(float width)
	{
		var eye = new GameObject("Camera") { tag = "MainCamera" };
		eye.AddComponent<Camera>();
		eye.transform.position = new Vector3(0, 10, 116);
		eye.transform.rotation = Quaternion.Euler(90, 180, 0);
		var ground = new GameObject("Ground") { layer = 8 };
		ground.AddComponent<BoxCollider>();
		ground.transform.localScale = new Vector3(width, 0.1f, 80);
		ground.transform.position = new Vector3(0, 0, 100);
		return ground;
	}

	static void Swipe(Vector3 from)
	{
		Input.SetMousePosition(from);
		Input.SetMouseButtonDown(0);
		EngineLoop.Frame();
		for (int i = 1; i <= 6; i++)
		{
			Input.SetMousePosition(from + new Vector3(0, 10 * i, 0));
			EngineLoop.Frame();
		}
		Input.SetMouseButtonUp(0);
		EngineLoop.Frame();
		NoErrors();
	}

	static GameObject BallPrefab(string name, BallType type)
	{
		var ball = new GameObject(name) { tag = "Ball" };
		ball.transform.position = new Vector3(0, 0.15f, 116);
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<Rigidbody>();
		var script = ball.AddComponent<Ball>();
		script.ballType = type;
		script.baseScale = 1;
		script.resetDelay = 10;
		script.tail = new GameObject("Tail").AddComponent<TrailRenderer>();
		script.tail.transform.parent = ball.transform;
		Resources.Register(name, ball);
		return ball;
	}
}
