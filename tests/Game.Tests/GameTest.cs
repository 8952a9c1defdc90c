using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine loop, an empty PlayerPrefs folder of its own, and the game's
/// static fields (and the plugins' static events) back at their first values.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics = Snapshot();
	readonly string prefsDir;

	protected GameTest()
	{
		prefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(prefsDir);
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefsDir);
		Restart();
	}

	/// <summary>A restart: every object and the game's static fields dropped, PlayerPrefs read again from the file.</summary>
	protected static void Restart()
	{
		EngineLoop.Reset();
		foreach (var entry in statics)
			entry.Key.SetValue(null, Copy(entry.Value));
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Directory.Delete(prefsDir, true);
	}

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		var list = new List<KeyValuePair<FieldInfo, object>>();
		var types = typeof(UserData).Assembly.GetTypes().Concat(typeof(GoogleIABManager).Assembly.GetTypes());
		foreach (var type in types.Where(t => !t.IsGenericTypeDefinition))
			foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral)
					try { list.Add(new KeyValuePair<FieldInfo, object>(field, Copy(field.GetValue(null)))); }
					catch (TypeInitializationException) { }
		return list;
	}

	static object Copy(object value)
	{
		if (value is Array array) return array.Clone();
		if (value is ICloneable && (value is Hashtable || value is ArrayList)) return ((ICloneable)value).Clone();
		return value;
	}

	/// <summary>Runs frames for the given game time and fails on any exception the engine logged.</summary>
	protected static void Run(float seconds)
	{
		EngineLoop.Run(seconds);
		NoErrors();
	}

	protected static void NoErrors()
	{
		Assert.True(EngineLoop.Exceptions.Count == 0, string.Join("\n", EngineLoop.Exceptions.Select(e => e.ToString())));
	}

	/// <summary>Posts a notification as a tapped VALVIVEXMenuItem does.</summary>
	protected static void Tap(string notification)
	{
		var holder = new GameObject("item");
		holder.SetActive(false);
		var item = holder.AddComponent<VALVIVEXMenuItem>();
		item.onReleaseNotification = notification;
		item.notifyOnRelease();
		UnityEngine.Object.Destroy(item.gameObject);
	}

	protected static T Add<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	/// <summary>A prefab: registered first, so the components added afterwards wake only in its clones.</summary>
	protected static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		Resources.Register(name, prefab);
		return prefab;
	}

	/// <summary>Builds an inactive object, lets fill set it up, then registers it as a prefab or switches it on.</summary>
	protected static GameObject Make(string name, Action<GameObject> fill, bool prefab)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		fill(g);
		if (prefab) Resources.Register(name, g);
		g.SetActive(true);
		return g;
	}

	/// <summary>A new child of parent (named after T if no name is given) with a T; a sprite gets its mesh first.</summary>
	protected static T Child<T>(GameObject parent, string name = null) where T : Component
	{
		var g = new GameObject(name ?? typeof(T).Name);
		if (parent != null) g.transform.parent = parent.transform;
		if (typeof(T) == typeof(VALVIVEXSprite)) { g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>(); }
		return g.AddComponent<T>();
	}

	protected static VALVIVEXSprite Sprite(string name)
	{
		return Child<VALVIVEXSprite>(null, name);
	}

	/// <summary>A menu item with its normal and selected sprites.</summary>
	protected static VALVIVEXMenuItem Item(string name)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		var item = go.AddComponent<VALVIVEXMenuItem>();
		item.normalSprite = Sprite(name + "_n");
		item.selectedSprite = Sprite(name + "_s");
		item.normalSprite.transform.parent = go.transform;
		item.selectedSprite.transform.parent = go.transform;
		go.SetActive(true);
		return item;
	}

	/// <summary>A menu button that sends handler to its menu when notification is posted.</summary>
	protected static VALVIVEXButton Bind(string notification, string handler)
	{
		var b = Add<VALVIVEXButton>(notification);
		b.onClickNotification = "";
		b.onReleaseNotification = notification;
		b.onReleaseEventName = handler;
		return b;
	}

	/// <summary>The same as a child of parent, named after its handler.</summary>
	protected static VALVIVEXButton Button(GameObject parent, string notification, string handler)
	{
		var b = Child<VALVIVEXButton>(parent, handler);
		b.onClickNotification = "";
		b.onReleaseNotification = notification;
		b.onReleaseEventName = handler;
		return b;
	}

	/// <summary>The cannon with its ball (dressed by DecorateManager), which a dragged spell powers.</summary>
	protected static void Cannon()
	{
		var cannon = new GameObject("Cannon");
		cannon.SetActive(false);
		var control = cannon.AddComponent<ControlCannon>();
		control.ball = new GameObject("ball") { tag = "Ball" };
		control.ball.AddComponent<Rigidbody>();
		control.ball.AddComponent<MeshRenderer>();
		control.ball.AddComponent<Ball>();
		cannon.SetActive(true);
	}

	/// <summary>The play scene round the enemies: save data, pool, sounds, cameras and rig, a loaded cannon, the blood and
	/// objective-text prefabs, the spell bar, the stage's objective data.</summary>
	protected static MoveCam PlayScene()
	{
		Add<UserData>();
		Add<ObjectPool>();
		Add<DecorateManager>();
		var bank = Add<SoundBank>();
		bank.sound = Enumerable.Range(0, 60).Select(i => new AudioClip()).ToArray();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		Add<AudioSource>("MainAudio").gameObject.AddComponent<MainAudioSource>();
		Add<Camera>("Cam_gui").gameObject.AddComponent<UICam>();
		var eye = new GameObject("Camera") { tag = "MainCamera" };
		eye.AddComponent<Camera>();
		eye.transform.position = new Vector3(0, 1, 116);
		eye.transform.rotation = Quaternion.Euler(0, 180, 0);
		var rig = new GameObject("Rig");
		rig.SetActive(false);
		var move = rig.AddComponent<MoveCam>();
		move.camTransform = new GameObject("RigCamera").transform;
		move.shake = rig.AddComponent<Shake>();
		rig.SetActive(true);
		Cannon();
		var bar = new GameObject("SpellContainner");
		bar.SetActive(false);
		var spells = bar.AddComponent<SpellContainner>();
		spells.bgScale = new GameObject("bg");
		spells.stack01 = spells.stack02 = spells.stack03 = spells.stack04 = spells.stack05 = new GameObject("slot").AddComponent<VALVIVEXDragableButton>();
		bar.SetActive(true);
		var note = Prefab("GUI_ObjectiveText");
		note.AddComponent<AudioSource>();
		note.AddComponent<MeshFilter>();
		var text = note.AddComponent<ObjectiveText>();
		text.render = note.AddComponent<MeshRenderer>();
		text.textMesh = note.AddComponent<TextMesh>();
		text.valvivex = note.AddComponent<VALVIVEXSprite>();
		text.dialogBox = note.transform;
		var blood = Prefab("FxBlood");
		blood.AddComponent<MeshFilter>();
		blood.AddComponent<MeshRenderer>();
		blood.AddComponent<VALVIVEXSprite>();
		blood.AddComponent<FxBlood>();
		ObjectiveControl.Instance().GetLevel((int)Control.gameMode, Control.sceneId);	// as CannonSpawn.myInit does
		return move;
	}

	/// <summary>An enemy prefab of that name and kind, as a spawner loads it.</summary>
	protected static T EnemyPrefab<T>(string name, Enemy.ZombieType type) where T : Enemy
	{
		var prefab = Prefab(name);
		prefab.tag = "Enemy";
		prefab.AddComponent<BoxCollider>();
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<AudioSource>();
		var enemy = prefab.AddComponent<T>();
		enemy.zombieType = type;
		enemy.animate = prefab.AddComponent<Animation>();
		enemy.render = prefab.AddComponent<SkinnedMeshRenderer>();
		enemy.shadowName = "Fx_shadow";
		enemy.animation_walk = "walk";
		enemy.animation_attack = "attack";
		enemy.animation_death = "death";
		enemy.animation_hit = "hit";
		return enemy;
	}

	/// <summary>A zombie standing at the spot, set up as CannonSpawn sets up each spawn.</summary>
	protected static Enemy Zombie(Vector3 at)
	{
		var zombie = new GameObject("EnemyZombie") { tag = "Enemy" };
		zombie.SetActive(false);
		zombie.transform.position = at;
		zombie.AddComponent<BoxCollider>();
		zombie.AddComponent<Rigidbody>();
		zombie.AddComponent<AudioSource>();
		var enemy = zombie.AddComponent<Enemy>();
		enemy.animate = zombie.AddComponent<Animation>();
		enemy.render = zombie.AddComponent<SkinnedMeshRenderer>();
		enemy.shadowName = "Shadow";
		zombie.SetActive(true);
		enemy.Init();
		return enemy;
	}

	/// <summary>A listener on 127.0.0.1 at a free port (url is its base) answering each request with respond on a background thread.</summary>
	protected static HttpListener Listen(Action<HttpListenerContext> respond, out string url)
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try { c = listener.GetContext(); } catch { return; }
				respond(c);
				c.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	/// <summary>Runs test with the URLs starting with from redirected (WWW_REDIRECT) to a local listener; clears both after.</summary>
	protected static void Redirected(string from, Action<HttpListenerContext> respond, Action test)
	{
		string url;
		var listener = Listen(respond, out url);
		Environment.SetEnvironmentVariable("WWW_REDIRECT", from + "=" + url);
		try { test(); }
		finally
		{
			Environment.SetEnvironmentVariable("WWW_REDIRECT", null);
			listener.Close();
		}
	}

	protected static void Answer(HttpListenerContext c, int status, string body)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		c.Response.StatusCode = status;
		c.Response.OutputStream.Write(bytes, 0, bytes.Length);
	}
}
