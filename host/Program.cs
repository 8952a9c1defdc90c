// The start: plays the part of the game's first scene on the engine stand-in (stubs/UnityEngine).
// It creates the scene's objects that the boot reaches through their static instances, registers the
// prefabs that the boot instantiates (bare objects with the game's own components that the code reads
// from them, no inspector values), runs the engine loop for the length of the boot and ends.
using System;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scene();
		EngineLoop.Run(20f);
		return 0;
	}

	/// <summary>The first scene: its objects and the prefabs its boot instantiates.</summary>
	public static InstantiateScene Scene()
	{
		Prefab("FadeIn", typeof(GUITexture), typeof(Fade));
		foreach (string splash in new[] { "Splash_Elvonex", "Splash_VALVIVEX", "Splash_InGame" })
			Prefab(splash, typeof(SplashScript));
		Prefab("GameControl", typeof(Control));
		new GameObject("Cam_gui").AddComponent<Camera>();
		new GameObject("UserData").AddComponent<UserData>();
		new GameObject("LoadScreen").AddComponent<LoadScreen>();
		new GameObject("DailyGiftManager").AddComponent<DailyGiftManager>();
		// the rate prompt's alert sends its answers to the object named "GameManager"
		return new GameObject("GameManager").AddComponent<InstantiateScene>();
	}

	static void Prefab(string name, params Type[] components)
	{
		var prefab = new GameObject(name);
		foreach (Type t in components) prefab.AddComponent(t);
		Resources.Register(name, prefab);
	}
}
