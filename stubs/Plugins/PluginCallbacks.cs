// Part of the plugin stand-ins (no vendor counterpart): the service stand-ins (billing, ads, sign-in)
// answer a call on the next engine frame, as the native plugins answer through a later message, so
// that the game's code after the call runs first (BuyCoinsNotification sets `buying` after asking for
// a purchase). A hidden GameObject runs the queued answers in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginCallbacks : MonoBehaviour
{
	private static PluginCallbacks instance;

	private readonly List<Action> queue = new List<Action>();

	/// <summary>Runs answer in the next engine frame.</summary>
	internal static void Later(Action answer)
	{
		if (instance == null)
		{
			GameObject holder = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(holder);
			instance = holder.AddComponent<PluginCallbacks>();
		}
		instance.queue.Add(answer);
	}

	private void Update()
	{
		// One at a time, so an answer whose handler throws leaves the rest for the next frame.
		int count = queue.Count;
		for (int i = 0; i < count && queue.Count > 0; i++)
		{
			Action answer = queue[0];
			queue.RemoveAt(0);
			answer();
		}
	}
}
