// Stand-in for NativeAlertView (a native bridge that shows the phone's alert dialog): a replacement
// written for this project from the game's calls, not the vendor's code. No dialog is shown: the
// alert and its buttons are written to the log, and no button is ever pressed, so no receiver is
// ever sent its message.
using UnityEngine;

public enum NativeAlertViewStyle
{
	Default
}

public static class NativeAlertView
{
	public static void ShowAlert(string title, string message, NativeAlertViewStyle style, string[] buttons, string[] receiverObjects, string[] receiverMethods)
	{
		ShowAlert(title, message, (int)style, buttons, receiverObjects, receiverMethods);
	}

	/// <summary>
	/// Logs e.g. "NativeAlertView: Transaction error | message | buttons: OK (IAP.OK)".
	/// </summary>
	public static void ShowAlert(string title, string message, int style, string[] buttons, string[] receiverObjects, string[] receiverMethods)
	{
		string[] described = new string[buttons == null ? 0 : buttons.Length];
		for (int i = 0; i < described.Length; i++)
		{
			string receiver = receiverObjects != null && i < receiverObjects.Length ? receiverObjects[i] : "?";
			string method = receiverMethods != null && i < receiverMethods.Length ? receiverMethods[i] : "?";
			described[i] = buttons[i] + " (" + receiver + "." + method + ")";
		}
		Debug.Log("NativeAlertView: " + title + " | " + message + " | buttons: " + string.Join(", ", described));
	}
}
