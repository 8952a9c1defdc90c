using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 31: guns (HandgunBox → GiveGun, UI_bullet Init/Shoot/CheckPrize, GunShot, Harpoon, Rocket, Boomerang).</summary>
public class GunTests : GameTest
{
	[Fact]
	public void GunBoxHandsOutAClipWhoseKillsPayTheSpreeBonus()
	{
		Scene();
		var ball = new GameObject("Ball") { tag = "Ball" };
		ball.SetActive(false);
		var ballCollider = ball.AddComponent<BoxCollider>();
		ball.AddComponent<Ball>();
		Random.seed = 1;	// the box draws the handgun
		var spawned = ObjectPool.instance.GetObjectForType("HandgunBox", false, new Vector3(0, 1, 112), Quaternion.identity);
		var gunBox = spawned.GetComponent<HandgunBox>();
		Assert.Equal(GUNTYPE.HANDGUN, gunBox.gunType);
		Assert.Equal(1, gunBox.gunMesh.Count(m => m.active));
		// A box just spawned cannot be hit yet.
		spawned.SendMessage("OnTriggerEnter", ballCollider);
		Assert.Null(Object.FindObjectOfType(typeof(UI_bullet)));
		Run(0.3f);
		spawned.SendMessage("OnTriggerEnter", ballCollider);
		Assert.True(ball.GetComponent<Ball>().comboCheck);
		Assert.False(spawned.collider.enabled);
		Run(0.1f);
		var gun = (UI_bullet)Object.FindObjectOfType(typeof(UI_bullet));
		Assert.True(Control.handgunMode);
		Assert.Equal("X 10", gun.bulletText.text);	// ammo level 0: 10 shots
		// The box goes back to the pool and comes out again; hit while a gun is held, it gives no second clip.
		Run(1.5f);
		Assert.False(spawned.active);
		Assert.Same(spawned, ObjectPool.instance.GetObjectForType("HandgunBox", false, new Vector3(0, 1, 112), Quaternion.identity));
		Assert.True(spawned.collider.enabled);
		Assert.Equal(1, gunBox.gunMesh.Count(m => m.active));	// only the new gun shows
		Run(0.3f);
		spawned.SendMessage("OnTriggerEnter", ballCollider);
		Run(0.1f);
		Assert.Single(Object.FindObjectsOfType(typeof(UI_bullet)));

		// Eight zombies in a row; a hit kills the nearest. Clicks while paused fire nothing.
		var zombies = Enumerable.Range(0, 8).Select(i => Zombie(new Vector3(0, 1, 110 - i))).ToArray();
		Control.pause = true;
		Click(new Vector3(480, 320, 0));
		Assert.Equal("X 10", gun.bulletText.text);
		Control.pause = false;
		for (int i = 0; i < 8; i++)
			Click(new Vector3(480, 320, 0));
		Assert.NotEmpty(Object.FindObjectsOfType(typeof(GunShot)));	// the muzzle flashes of the last shots
		Click(new Vector3(10, 10, 0));	// misses still use ammo
		Assert.Equal("X 01", gun.bulletText.text);
		Assert.True(zombies.All(z => z.dead));
		Assert.Equal(8, Control.shotKillCount);
		Click(new Vector3(10, 10, 0));
		Assert.Contains("Log: killshotCount = 80", EngineLoop.Log);
		Assert.Equal(8 + 10, Control.coinGet);	// a coin a kill and the spree bonus
		Run(1f);
		Assert.True(gun == null);
		Assert.False(Control.handgunMode);
		Assert.Empty(Object.FindObjectsOfType(typeof(GunShot)));	// muzzle flashes gone
	}

	[Fact]
	public void RocketBlastsAndHarpoonsAndBoomerangsHitZombies()
	{
		Scene();
		var rocket = Prefab("Rocket");
		rocket.AddComponent<Rigidbody>();
		rocket.AddComponent<Rocket>().rocketTrans = rocket.transform;
		var harpoon = Prefab("Harpoon");
		harpoon.AddComponent<Rigidbody>();
		harpoon.AddComponent<Harpoon>();
		var boomerang = Prefab("Boomerang");
		boomerang.AddComponent<Rigidbody>();
		boomerang.AddComponent<Boomerang>().tail = boomerang.AddComponent<TrailRenderer>();
		var near = Zombie(new Vector3(0, 1, 110));
		var side = Zombie(new Vector3(3, 1, 110));
		var far = Zombie(new Vector3(0, 1, 100));
		near.hp = side.hp = far.hp = 100;

		// RPG, 3 shots: one rocket, the launcher is then reloading and a click fires nothing.
		var gun = Gun(GUNTYPE.RPG);
		Click(new Vector3(480, 320, 0));
		Click(new Vector3(480, 320, 0));
		Assert.Equal("X 02", gun.bulletText.text);
		var shot = (Rocket)Object.FindObjectOfType(typeof(Rocket));
		Assert.True(shot.rigidbody.velocity.z < 0);
		shot.transform.position = near.transform.position;
		shot.gameObject.SendMessage("OnCollisionEnter", new Collision(near.gameObject));
		Assert.Equal(new[] { 90, 90, 100 }, new[] { near.hp, side.hp, far.hp });	// cannon hit at power 0: 10
		Run(0.5f);
		Assert.True(shot == null);
		Object.Destroy(gun.gameObject);
		Run(0.1f);

		// Harpoon: three darts 0.15 s apart, each hits one zombie once with ice damage.
		gun = Gun(GUNTYPE.HARPOON);
		Click(new Vector3(480, 320, 0));
		Run(0.4f);
		var darts = Object.FindObjectsOfType(typeof(Harpoon));
		Assert.Equal(3, darts.Length);
		foreach (Harpoon dart in darts)
		{
			dart.gameObject.SendMessage("OnCollisionEnter", new Collision(far.gameObject));
			dart.gameObject.SendMessage("OnCollisionEnter", new Collision(far.gameObject));
		}
		Assert.Equal(100 - 3 * 10, far.hp);
		Object.Destroy(gun.gameObject);
		Run(2.5f);
		Assert.Empty(Object.FindObjectsOfType(typeof(Harpoon)));

		// Boomerang: bounces toward the zombies, gone after its third hit.
		gun = Gun(GUNTYPE.BOOMERANG);
		Click(new Vector3(480, 320, 0));
		EngineLoop.Frame();
		var rang = (Boomerang)Object.FindObjectOfType(typeof(Boomerang));
		for (int i = 0; i < 3; i++)
		{
			Assert.True(rang != null);
			rang.gameObject.SendMessage("OnCollisionEnter", new Collision(side.gameObject));
			Assert.Equal(10f, rang.rigidbody.velocity.magnitude, 3);	// sent on toward a zombie
			EngineLoop.Frame();
		}
		Assert.True(rang == null);
		Assert.Equal(90 - 3 * 10, side.hp);	// push hit: 10
		NoErrors();
	}

	static void Scene()
	{
		Control.state = GameState.BALL;
		Control.life = 3;
		CannonSpawn.monsterCount = 20;	// the wave is not over
		var move = PlayScene();
		Add<EventManager>();
		move.rightCamTransform = move.harpoonTransform = new GameObject("Muzzle").transform;
		move.rightCamTransform.position = new Vector3(0.5f, 0.5f, 115);
		Prefab("Ball_Normal").AddComponent<Rigidbody>();	// the cannon's next ball once the gun is gone
		var box = new GameObject("HandgunBox");
		for (int i = 0; i < 4; i++)
			new GameObject("mesh0" + i).transform.parent = box.transform;
		Resources.Register("HandgunBox", box);
		box.AddComponent<HandgunBox>().bCollider = box.AddComponent<BoxCollider>();
		Prefab("Fx_GunShot").AddComponent<GunShot>();
		var panel = Prefab("UI_bullet");
		var hand = new GameObject("Hand");
		hand.transform.parent = panel.transform;
		foreach (var part in new[] { "sprite00", "sprite01", "sprite02", "sprite03", "rocket", "arrow" })
		{
			var child = new GameObject(part);
			child.transform.parent = hand.transform;
			child.AddComponent<MeshFilter>();
			child.AddComponent<MeshRenderer>();
			child.AddComponent<VALVIVEXSprite>();
		}
		Resources.Register("UI_bullet", panel);
		var gun = panel.AddComponent<UI_bullet>();
		gun.bulletText = panel.AddComponent<TextMesh>();
		gun.hand = hand.transform;
		gun.audioSource = panel.AddComponent<AudioSource>();
		gun.layerMask = ~0;
		EngineLoop.Frame();
		Control.gameState = "PLAY";
	}

	static UI_bullet Gun(GUNTYPE type)
	{
		var box = ObjectPool.instance.GetObjectForType("HandgunBox", false, new Vector3(0, 1, 112), Quaternion.identity);
		box.GetComponent<HandgunBox>().GiveGun(type);
		Run(0.6f);
		return (UI_bullet)Object.FindObjectOfType(typeof(UI_bullet));
	}

	static void Click(Vector3 at)
	{
		Input.SetMousePosition(at);
		Input.SetMouseButtonDown(0);
		EngineLoop.Frame();
		NoErrors();
	}
}
