// The start: plays the part of the game's first scene on the engine stand-in (stubs/UnityEngine).
// It creates the scene's objects that the boot reaches through their static instances, sets no
// inspector field, runs the engine loop for the length of the boot and ends.
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		new GameObject("UserData").AddComponent<UserData>();
		new GameObject("LoadScreen").AddComponent<LoadScreen>();
		new GameObject("DailyGiftManager").AddComponent<DailyGiftManager>();
		new GameObject("InstantiateScene").AddComponent<InstantiateScene>();
		EngineLoop.Run(20f);
		return 0;
	}
}
