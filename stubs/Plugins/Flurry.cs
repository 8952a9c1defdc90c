// Stand-in for Prime31's Flurry analytics plugin (FlurryBinding, namespace FlurryPluginNS): a
// replacement written for this project, not Prime31's code. Nothing is sent anywhere: each call is
// written to the log with its parameters, e.g. "Flurry: logEvent ON_PLAY".
using System.Collections.Generic;
using UnityEngine;

public static class FlurryBinding
{
	public static void startSession(string apiKey)
	{
		Debug.Log("Flurry: startSession " + apiKey);
	}

	public static void setUserId(string userId)
	{
		Debug.Log("Flurry: setUserId " + userId);
	}

	public static void setSessionReportsOnCloseEnabled(bool enabled)
	{
		Debug.Log("Flurry: setSessionReportsOnCloseEnabled " + enabled);
	}

	public static void setSessionReportsOnPauseEnabled(bool enabled)
	{
		Debug.Log("Flurry: setSessionReportsOnPauseEnabled " + enabled);
	}

	/// <summary>Logs "Flurry: logEvent NAME", with " (timed)" added for a timed event.</summary>
	public static void logEvent(string eventName, bool isTimed)
	{
		Debug.Log("Flurry: logEvent " + eventName + (isTimed ? " (timed)" : ""));
	}

	/// <summary>Logs "Flurry: logEventWithParameters NAME {key=value, ...}", with " (timed)" added for a timed event.</summary>
	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		List<string> pairs = new List<string>();
		if (parameters != null)
		{
			foreach (KeyValuePair<string, string> pair in parameters)
			{
				pairs.Add(pair.Key + "=" + pair.Value);
			}
		}
		Debug.Log("Flurry: logEventWithParameters " + eventName + " {" + string.Join(", ", pairs.ToArray()) + "}" + (isTimed ? " (timed)" : ""));
	}
}

namespace FlurryPluginNS
{
	// Placeholder only: PauseNotification and SelectModeNotification import this namespace and use
	// nothing from it; a namespace exists for `using` once it holds a type.
	internal static class NamespacePlaceholder
	{
	}
}
