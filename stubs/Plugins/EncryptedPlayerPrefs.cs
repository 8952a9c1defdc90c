// Stand-in for EncryptedPlayerPrefs (the public community script that stores PlayerPrefs values
// encrypted): a replacement written for this project from the game's one call, not that script's
// code. It stores the value through PlayerPrefs as it is, without encryption.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
}
