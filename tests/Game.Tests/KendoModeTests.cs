using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 30: kendo mode (KendoManager swipes, KendoSword, KendoSign, KendoThunder).</summary>
public class KendoModeTests : GameTest
{
	[Fact]
	public void SwipesMoveTheSwordWhichCutsOnlyWhenFast()
	{
		Control.state = GameState.KENDO;
		Add<UserData>();
		Add<ObjectPool>();
		Add<EventManager>();	// scene content: nothing in the game creates it
		var eye = new GameObject("Camera") { tag = "MainCamera" };
		eye.AddComponent<Camera>();
		eye.transform.parent = new GameObject("CameraRig").transform;
		eye.transform.position = new Vector3(0, 1, 116);
		eye.transform.rotation = Quaternion.Euler(0, 180, 0);	// looks down the street (-z)
		var sign = new GameObject("KendoAttackableSign");
		sign.AddComponent<KendoSign>();
		Resources.Register("Kendo/KendoAttackableSign", sign);
		var thunderPrefab = new GameObject("KendoThunder");
		thunderPrefab.AddComponent<KendoThunder>();
		Resources.Register("Kendo/KendoThunder", thunderPrefab);
		var zombie = new GameObject("Zombie") { tag = "Enemy" };
		zombie.transform.position = new Vector3(0, 1, 113);	// within the sword's reach (past z 112)
		var hitBox = zombie.AddComponent<BoxCollider>();
		var enemy = zombie.AddComponent<Enemy>();
		enemy.animate = zombie.AddComponent<Animation>();
		enemy.hp = 100;
		var blade = new GameObject("Sword");
		var sword = blade.AddComponent<KendoSword>();
		var kendo = Add<KendoManager>();
		kendo.kendo = blade;
		kendo.kendoTip = new GameObject("Tip").transform;
		kendo.kendoTip.parent = blade.transform;
		kendo.kendoHilt = new GameObject("Hilt").transform;
		kendo.kendoHilt.parent = blade.transform;
		kendo.kendoHilt.localPosition = new Vector3(0, -1, 0);
		kendo.kendoHit = new GameObject("HitPoint").transform;
		var spells = Spells();
		Add<DecorateManager>();
		Cannon();
		PowerupTests.SpellEffects();
		var box = new GameObject("PowerupBox") { tag = "powerUp" };
		box.transform.position = new Vector3(2, 1, 110);	// on screen at (352, 320)
		box.SetActive(false);
		var powerup = box.AddComponent<PowerupBox>();
		powerup.bCollider = box.AddComponent<BoxCollider>();
		powerup.ballCannon = powerup.ballIce = powerup.ballShotgun = powerup.ballPush = powerup.ballThunder = powerup.ballAcid = new GameObject("pic");
		Random.seed = 0;	// the box holds a thunder spell
		box.SetActive(true);
		EngineLoop.Frame();
		Control.gameState = "PLAY";
		EngineLoop.Frame();
		// The zombie in reach wears the attackable sign above its head.
		var signs = Object.FindObjectsOfType(typeof(KendoSign));
		Assert.Single(signs);
		Assert.Equal(zombie.transform.position.y + 1.2f, ((KendoSign)signs[0]).transform.position.y, 3);

		// Press, then drag slowly (10 px a frame): the sword follows the finger but does not cut.
		Input.SetMousePosition(new Vector3(480, 320, 0));
		Input.SetMouseButtonDown(0);
		EngineLoop.Frame();
		Drag(490);
		Drag(500);
		Assert.Equal(blade.transform.parent, eye.transform.parent);
		Assert.Equal(-20f / 64, blade.transform.position.x, 2);	// screen right is world -x here
		Assert.Equal(106f, blade.transform.position.z, 2);	// 10 units ahead of the camera
		sword.gameObject.SendMessage("OnTriggerEnter", hitBox);
		Assert.Equal(100, enemy.hp);
		// A fast stroke (40 px a frame) cuts: a normal hit at power 0 takes 10.
		Drag(540);
		sword.gameObject.SendMessage("OnTriggerEnter", hitBox);
		Assert.Equal(90, enemy.hp);
		Assert.NotEqual(0f, kendo.inputX);
		Input.SetMouseButtonUp(0);
		EngineLoop.Frame();
		Assert.Equal(0f, kendo.inputX);
		Assert.Equal(0f, kendo.inputY);

		// A tap on the power-up collects it into the first spell slot; the tap on the zombie above did not.
		Assert.False(spells.stack01.gameObject.active);
		Input.SetMousePosition(new Vector3(352, 320, 0));
		Input.SetMouseButtonDown(0);
		EngineLoop.Frame();
		Input.SetMouseButtonUp(0);
		Run(0.6f);
		Assert.False(powerup.bCollider.enabled);
		Assert.True(spells.stack01.gameObject.active);
		Assert.Equal("THUNDER", spells.stack01.spriteName);

		// Dragged onto play, the spell powers the sword: a fast cut sends a bolt from the cut away from the camera,
		// striking every 0.2 s for 1.5 s.
		Tap(spells.stack01.button.onClickNotification);
		Input.SetTouches(new Touch(0, new Vector2(700, 320), Vector2.zero, TouchPhase.Ended));
		Run(0.6f);
		Input.SetMouseButtonDown(0);
		EngineLoop.Frame();
		Drag(580);
		sword.gameObject.SendMessage("OnTriggerEnter", hitBox);
		var bolt = (KendoThunder)Object.FindObjectsOfType(typeof(KendoThunder)).Single();
		Run(0.1f);
		Assert.True(bolt.transform.position.z < 113);
		Run(1.5f);
		Assert.True(bolt == null);
		Assert.Equal(8, EngineLoop.Log.Count(line => line == "Log: Create thunder"));
		// When the spell's gauge runs out (5 s at level 0), a cut is plain again.
		Run(3.5f);
		Drag(620);
		sword.gameObject.SendMessage("OnTriggerEnter", hitBox);
		Assert.Empty(Object.FindObjectsOfType(typeof(KendoThunder)));

		// The sign leaves with its zombie.
		zombie.SetActive(false);
		Run(0.1f);
		Assert.Empty(Object.FindObjectsOfType(typeof(KendoSign)));
	}

	[Fact]
	public void TheSwordEndsInvulnerabilityAfterItsTime()
	{
		Control.state = GameState.KENDO;
		var eye = new GameObject("Camera") { tag = "MainCamera" };
		eye.AddComponent<Camera>();
		eye.transform.parent = new GameObject("CameraRig").transform;
		var kendo = Add<KendoManager>();
		kendo.kendo = new GameObject("Sword");
		kendo.kendoTip = new GameObject("Tip").transform;
		kendo.kendoHilt = new GameObject("Hilt").transform;
		EngineLoop.Frame();
		KickModeTests.InvulnerabilityEndsOnTime();
	}

	/// <summary>The spell bar with its five slots, and the sound it plays.</summary>
	static SpellContainner Spells()
	{
		var audio = new GameObject("MainAudio");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<MainAudioSource>();
		var bank = Add<SoundBank>();
		bank.sound = new AudioClip[60];
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		var bar = new GameObject("SpellContainner");
		bar.SetActive(false);
		var spells = bar.AddComponent<SpellContainner>();
		spells.bgScale = new GameObject("bg");
		var slots = Enumerable.Range(1, 5).Select(i => PowerupTests.Slot(bar, i, null)).ToArray();
		spells.stack01 = slots[0]; spells.stack02 = slots[1]; spells.stack03 = slots[2]; spells.stack04 = slots[3]; spells.stack05 = slots[4];
		bar.SetActive(true);
		return spells;
	}

	static void Drag(float x)
	{
		Input.SetMousePosition(new Vector3(x, 320, 0));
		EngineLoop.Frame();
		NoErrors();
	}
}
