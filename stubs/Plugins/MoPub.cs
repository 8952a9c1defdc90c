// Stand-in for Prime31's MoPub plugin (MoPubAndroid, MoPubAndroidManager, MoPubBinding,
// MoPubAdPlacement): a replacement written for this project, not Prime31's code. No banner is loaded
// or shown: the calls are logged and no event is raised.
using System;
using UnityEngine;

public enum MoPubAdPlacement
{
	BottomCenter
}

public static class MoPubAndroid
{
	public static void createBanner(string adUnitId, MoPubAdPlacement placement)
	{
		Debug.Log("MoPub: createBanner " + placement + " (stand-in: no banner is loaded)");
	}

	public static void hideBanner(bool shouldHide)
	{
		Debug.Log("MoPub: hideBanner " + shouldHide);
	}

	public static void reportApplicationOpen()
	{
		Debug.Log("MoPub: reportApplicationOpen");
	}
}

public static class MoPubAndroidManager
{
#pragma warning disable 67 // never raised: no banner is ever loaded
	public static event Action onAdLoadedEvent;
#pragma warning restore 67
}

public static class MoPubBinding
{
	public static void showBanner(bool shouldShow)
	{
		Debug.Log("MoPub: showBanner " + shouldShow);
	}
}
