using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 32: power-ups and spells (PowerupBox, SpellContainner, VALVIVEXDragableButton, ControlCannon.SetPowerup,
/// BlastForce, IceFx, AcidField, PushForce, ThunderSpell, FxThunder, ThunderForce).</summary>
public class PowerupTests : GameTest
{
	[Fact]
	public void BoxesFillTheSpellBarAndADraggedSpellPowersTheNextBall()
	{
		PlayerPrefs.SetInt("POWERSLOT", 1);	// two slots unlocked
		Scene();
		UserData.Instance().LoadPowerSlotData();	// as Control.Start does
		var ui = GameObject.Find("Cam_gui").GetComponent<Camera>();
		var caption = SpellEffects();
		var bar = new GameObject("SpellContainner");
		bar.SetActive(false);
		var spells = bar.AddComponent<SpellContainner>();
		spells.bgScale = new GameObject("bg");
		var slots = Enumerable.Range(1, 5).Select(i => Slot(bar, i, ui)).ToArray();
		spells.stack01 = slots[0]; spells.stack02 = slots[1]; spells.stack03 = slots[2]; spells.stack04 = slots[3]; spells.stack05 = slots[4];
		bar.SetActive(true);
		var box = new GameObject("PowerupBox");
		foreach (var pic in new[] { "cannon", "ice", "shotgun", "push", "thunder", "acid", "gun" })
			new GameObject(pic).transform.parent = box.transform;
		Resources.Register("PowerupBox", box);
		var script = box.AddComponent<PowerupBox>();
		script.bCollider = box.AddComponent<BoxCollider>();
		var pics = box.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
		script.ballCannon = pics[0]; script.ballIce = pics[1]; script.ballShotgun = pics[2]; script.ballPush = pics[3];
		script.ballThunder = pics[4]; script.ballAcid = pics[5]; script.handGun = pics[6];
		Prefab("BlastForce").AddComponent<BlastForce>();
		var hit = Zombie(new Vector3(0, 0, 115));
		var away = Zombie(new Vector3(0, 0, 105));
		hit.hp = away.hp = 100;

		// Three boxes (cannon, thunder, acid) hit by the ball: with two slots the third replaces the second.
		foreach (int seed in new[] { 14, 0, 6 })
		{
			Random.seed = seed;
			var spawned = ObjectPool.instance.GetObjectForType("PowerupBox", false, new Vector3(0, 1, 110), Quaternion.identity);
			Run(0.3f);
			spawned.SendMessage("OnTriggerEnter", Ball());
			Run(1.5f);
			Assert.False(spawned.active);	// back in the pool
		}
		Assert.Equal(new[] { true, true, false, false, false }, slots.Select(s => s.gameObject.active));
		Assert.Equal(new[] { "CANNON", "ACID" }, slots.Take(2).Select(s => s.spriteName));
		Assert.Equal(0.46f, spells.bgScale.transform.localScale.y, 2);

		// Dragging the cannon spell out of the bar: the blast hits the zombie at the spot, the next ball is a cannon ball.
		var ball = ControlCannon.instance.ball;
		Tap(slots[0].button.onClickNotification);
		Assert.True(slots[0].isTabbed);
		Input.SetTouches(new Touch(0, new Vector2(700, 320), new Vector2(-20, 0), TouchPhase.Moved));
		EngineLoop.Frame();
		Input.SetTouches(new Touch(0, new Vector2(700, 320), Vector2.zero, TouchPhase.Ended));
		EngineLoop.Frame();
		Run(1.5f);
		Assert.Equal(BallType.CANNON, ControlCannon.instance.GetPowerup());
		Assert.True(ball == null);
		Assert.Equal("Ball_Cannon", ControlCannon.instance.ballTemp.name.Replace("(Clone)", ""));
		Assert.Equal(0, ((BallGauge)Object.FindObjectOfType(typeof(BallGauge))).ballNum);
		Assert.Equal("CANNON BALL", caption.txt.Text);
		Assert.Equal(90, hit.hp);
		Assert.Equal(100, away.hp);
		// The acid spell moved up to the first slot.
		Assert.Equal(new[] { true, false }, slots.Take(2).Select(s => s.gameObject.active));
		Assert.Equal("ACID", slots[0].spriteName);
	}

	[Fact]
	public void SpellsFreezePoisonPushAndStrikeZombiesAround()
	{
		Scene();
		var thunder = Prefab("FxThunder");
		thunder.AddComponent<MeshFilter>();
		thunder.AddComponent<MeshRenderer>();
		thunder.AddComponent<VALVIVEXSprite>();
		thunder.AddComponent<FxThunder>();
		thunder.AddComponent<ThunderForce>();
		var ice = Zombie(new Vector3(-3, 0, 110));
		var acid = Zombie(new Vector3(3, 0, 110));
		var struck = Zombie(new Vector3(0, 1, 100));
		var far = Zombie(new Vector3(0, 0, 90));
		ice.hp = acid.hp = struck.hp = far.hp = 100;
		ice.matt_normal = new Material(Shader.Find("Diffuse"));
		ice.matt_ice = new Material(Shader.Find("Diffuse"));

		// Ice: a zombie touched by the ice sphere is frozen for 2 s.
		var iceFx = new GameObject("IceFx");
		iceFx.SetActive(false);
		iceFx.AddComponent<IceFx>().meshRenderer = iceFx.AddComponent<MeshRenderer>();
		iceFx.SetActive(true);
		iceFx.SendMessage("OnTriggerEnter", ice.collider);
		Assert.True(ice.freeze);
		Assert.Same(ice.matt_ice, ice.render.material);
		// Acid: a zombie in the field is poisoned, an acid hit every 2 s.
		var field = Add<AcidField>();
		field.gameObject.SendMessage("OnTriggerEnter", acid.collider);
		Run(2.1f);
		Assert.True(iceFx == null);	// the sphere is gone, the freeze still ends
		Assert.False(ice.freeze);
		Assert.Same(ice.matt_normal, ice.render.material);
		Assert.Equal(95, acid.hp);	// acid at power 0: 5
		Run(2f);
		Assert.Equal(90, acid.hp);
		// Push: every zombie within 5 units is pushed away.
		var push = new GameObject("PushForce");
		push.transform.position = new Vector3(0, 0, 108);
		push.AddComponent<PushForce>();
		EngineLoop.Frame();
		Assert.Equal(new Vector3(0, 30, 200), ice.rigidbody.velocity);
		Assert.Equal(Vector3.zero, far.rigidbody.velocity);
		Assert.True(push == null);

		// Thunder: three strikes half a second apart, each hits the zombies within 1 unit half a second later.
		var spell = new GameObject("ThunderSpell");
		spell.transform.position = new Vector3(0, 0, 100);
		spell.AddComponent<ThunderSpell>();
		Run(0.6f);
		Assert.Single(Object.FindObjectsOfType(typeof(FxThunder)));
		Run(0.5f);
		Assert.Equal(90, struck.hp);	// thunder at power 0: 10
		Run(1.5f);
		Assert.True(spell == null);
		Assert.Equal(70, struck.hp);
		Assert.Equal(100, far.hp);
	}

	[Fact]
	public void APooledZombieIsPoisonedAgainInItsNextLife()
	{
		Scene();
		var zombie = Zombie(new Vector3(0, 0, 110));
		zombie.hp = 100;
		Add<AcidField>().gameObject.SendMessage("OnTriggerEnter", zombie.collider);
		Run(10.1f);
		Assert.Equal(80, zombie.hp);	// four acid hits, then the poison is over
		ObjectPool.instance.PoolObject(zombie.gameObject);
		var again = ObjectPool.instance.GetObjectForType("EnemyZombie", true).GetComponent<Enemy>();
		again.Init();	// as the spawner sends it
		again.hp = 100;
		Add<AcidField>().gameObject.SendMessage("OnTriggerEnter", again.collider);
		Run(2.1f);
		Assert.Equal(95, again.hp);
	}

	[Fact]
	public void AnIceForceFreezesTheZombiesWithinItsRadius()
	{
		Scene();
		var near = Zombie(new Vector3(0, 0, 110));
		var far = Zombie(new Vector3(0, 0, 100));
		var ice = new GameObject("IceForce");
		ice.transform.position = new Vector3(0, 0, 110.3f);
		ice.AddComponent<IceForce>();
		EngineLoop.Frame();
		Assert.True(ice == null);
		Assert.True(near.freeze);
		Assert.False(far.freeze);
	}

	static void Scene()
	{
		Control.state = GameState.BALL;
		Control.life = 3;
		CannonSpawn.monsterCount = 20;
		PlayScene();
		Prefab("Ball_Cannon").AddComponent<Rigidbody>();
		EngineLoop.Frame();
		Control.gameState = "PLAY";
	}

	/// <summary>What a dragged spell shows: its tail, its caption, the flash at the spot and the gauge that times it.</summary>
	internal static ActivateText SpellEffects()
	{
		Prefab("Tail").AddComponent<TrailRenderer>();
		var caption = Add<ActivateText>();
		caption.txt = caption.gameObject.AddComponent<fgSpriteTextMesh>();
		caption.group = new GameObject("group");
		var fx = new GameObject("BallFx");
		fx.transform.position = new Vector3(0, 0, 115);
		Resources.Register("BallFx", fx);
		fx.AddComponent<BallFx>().meshRenderer = fx.AddComponent<MeshRenderer>();
		var gauge = new GameObject("BallGaugeGrp") { tag = "BallGauge" };
		Resources.Register("BallGaugeGrp", gauge);
		var gaugeScript = gauge.AddComponent<BallGauge>();
		gaugeScript.gaugeCountdown = gauge.AddComponent<TextMesh>();
		gaugeScript.ballIce = gaugeScript.ballShotgun = gaugeScript.ballPush = gaugeScript.ballCannon = gaugeScript.ballThunder = gaugeScript.ballAcid = new GameObject("pic");
		return caption;
	}

	static Collider Ball()
	{
		var ball = new GameObject("Ball") { tag = "Ball" };
		ball.SetActive(false);
		ball.AddComponent<Ball>();
		return ball.AddComponent<BoxCollider>();
	}

	internal static VALVIVEXDragableButton Slot(GameObject bar, int i, Camera ui)
	{
		var slot = new GameObject("stack0" + i);
		slot.transform.parent = bar.transform;
		var drag = slot.AddComponent<VALVIVEXDragableButton>();
		drag.cam = ui;
		drag.button = new GameObject("button").AddComponent<VALVIVEXButton>();
		drag.button.gameObject.SetActive(false);
		drag.button.onClickNotification = "Spell" + i;
		drag.button.onClickeventName = "BegainTabbed";
		drag.button.onReleaseNotification = "SpellUp" + i;
		drag.normalSp = Child<VALVIVEXSprite>(slot, "sprite");
		drag.selectedSp = Child<VALVIVEXSprite>(slot, "sprite");
		return drag;
	}
}
