using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
}
