// Stand-in for Prime31's Facebook Android plugin (FacebookAndroid, FacebookManager): a replacement
// written for this project, not Prime31's code. No session is ever opened: isSessionValid answers
// false, the access token "", the permissions an empty list; a login is answered with
// loginFailedEvent and a dialog with dialogFailedEvent, on the next engine frame. Calls are logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	public static void init()
	{
		Debug.Log("Facebook: init (stand-in: no session is ever opened)");
	}

	public static bool isSessionValid()
	{
		return false;
	}

	public static string getAccessToken()
	{
		return "";
	}

	public static List<object> getSessionPermissions()
	{
		return new List<object>();
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		Debug.Log("Facebook: loginWithReadPermissions " + (permissions == null ? "" : string.Join(", ", permissions)));
		PluginCallbacks.Later(() => FacebookManager.RaiseLoginFailed("Facebook is not available: no session can be opened"));
	}

	public static void showDialog(string dialogType, Dictionary<string, string> options)
	{
		Debug.Log("Facebook: showDialog " + dialogType);
		PluginCallbacks.Later(() => FacebookManager.RaiseDialogFailed("Facebook is not available: the " + dialogType + " dialog was not shown"));
	}
}

public static class FacebookManager
{
#pragma warning disable 67 // never raised: no session or dialog ever succeeds
	public static event Action sessionOpenedEvent;
	public static event Action<string> dialogCompletedWithUrlEvent;
#pragma warning restore 67
	public static event Action<string> loginFailedEvent;
	public static event Action<string> dialogFailedEvent;

	internal static void RaiseLoginFailed(string error)
	{
		Action<string> handlers = loginFailedEvent;
		if (handlers != null)
		{
			handlers(error);
		}
	}

	internal static void RaiseDialogFailed(string error)
	{
		Action<string> handlers = dialogFailedEvent;
		if (handlers != null)
		{
			handlers(error);
		}
	}
}
