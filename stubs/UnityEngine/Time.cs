// Stand-in for Unity's engine API (UnityEngine.Time, Application): not Unity itself.
// Time comes from EngineLoop's fixed frame step; scenes are not written, so a loaded level is empty.
using System;

namespace UnityEngine
{
	public sealed class Time
	{
		internal static double s_time, s_fixedTime;
		internal static float s_timeScale = 1f, s_fixedDeltaTime = EngineLoop.FrameStep;
		internal static int s_frameCount;
		internal static bool s_inFixed;

		// inside FixedUpdate, time and deltaTime are those of the fixed step, as in Unity
		public static float time { get { return (float)(s_inFixed ? s_fixedTime : s_time); } }
		public static float deltaTime { get { return s_inFixed ? s_fixedDeltaTime : EngineLoop.FrameStep * s_timeScale; } }
		public static float fixedDeltaTime { get { return s_fixedDeltaTime; } set { s_fixedDeltaTime = value; } }
		public static float fixedTime { get { return (float)s_fixedTime; } }
		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			s_time = s_fixedTime = 0;
			s_timeScale = 1f;
			s_fixedDeltaTime = EngineLoop.FrameStep;
			s_frameCount = 0;
			s_inFixed = false;
		}
	}

	public sealed class Application
	{
		internal static string s_loadedLevelName = "";

		public static bool isPlaying { get { return true; } }
		public static string loadedLevelName { get { return s_loadedLevelName; } }

		// Destroys (at the end of the frame) every scene object not kept by DontDestroyOnLoad.
		public static void LoadLevel(string name)
		{
			s_loadedLevelName = name;
			foreach (var g in GameObject.all.ToArray())
			{
				if (g.m_transform.m_parent != null) continue;
				bool kept = false;
				foreach (var n in g.Tree()) kept |= n.m_keep;
				if (!kept) Object.Destroy(g);
			}
		}
		// Loads as LoadLevel; the operation is done at the end of this frame.
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			LoadLevel(levelName);
			var op = new AsyncOperation();
			EngineLoop.pendingOps.Add(op);
			return op;
		}
		public static void OpenURL(string url) { Debug.Write("OpenURL: " + url); }
		public static void Quit()
		{
			Debug.Write("Quit");
			foreach (var mb in EngineLoop.Behaviours()) if (EngineLoop.Ticks(mb)) EngineLoop.Send(mb, "OnApplicationQuit");
			EngineLoop.s_quit = true;
		}
	}
}
