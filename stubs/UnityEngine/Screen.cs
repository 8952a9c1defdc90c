// Stand-in for Unity's engine API (Screen, SystemInfo, Handheld, GUI), not Unity.
using System;

namespace UnityEngine
{
	/// <summary>A fixed 960x640 screen.</summary>
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class SystemInfo
	{
		/// <summary>This machine's operating system as the runtime names it.</summary>
		public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
	}

	public static class Handheld
	{
		/// <summary>No device to vibrate: does nothing.</summary>
		public static void Vibrate()
		{
		}
	}

	public static class GUI
	{
		/// <summary>Immediate-mode GUI is not drawn, so no button is ever clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			return false;
		}
	}
}
