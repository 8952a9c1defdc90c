// Stand-in for Unity's engine API (UnityEngine.Debug): not Unity itself.
// Lines go to standard output and to EngineLoop.Log.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Write("Log: " + Text(message)); }
		public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
		public static void LogError(object message) { Write("Error: " + Text(message)); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		internal static void Write(string line)
		{
			Console.WriteLine(line);
			EngineLoop.Log.Add(line);
		}
	}
}
