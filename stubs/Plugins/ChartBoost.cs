// Stand-in for Prime31's ChartBoost Android plugin (ChartBoostAndroid, ChartBoostAndroidManager): a
// replacement written for this project, not Prime31's code. No ad is cached or shown: the calls are
// logged, hasCachedInterstitial answers false, and a show is answered with
// didFailToLoadInterstitialEvent on the next engine frame.
using System;
using UnityEngine;

public static class ChartBoostAndroid
{
	public static void init(string appId, string appSignature)
	{
		Debug.Log("ChartBoost: init (stand-in: no ads are shown)");
	}

	public static void cacheInterstitial(string location)
	{
		Debug.Log("ChartBoost: cacheInterstitial " + location);
	}

	public static bool hasCachedInterstitial(string location)
	{
		return false;
	}

	public static void showInterstitial(string location)
	{
		Debug.Log("ChartBoost: showInterstitial " + location);
		PluginCallbacks.Later(() => ChartBoostAndroidManager.RaiseDidFailToLoadInterstitial(location));
	}

	public static void cacheMoreApps()
	{
		Debug.Log("ChartBoost: cacheMoreApps");
	}
}

public static class ChartBoostAndroidManager
{
	public static event Action<string> didFailToLoadInterstitialEvent;
#pragma warning disable 67 // never raised: no ad is ever shown
	public static event Action<string> didFinishInterstitialEvent;
	public static event Action<string> didShowInterstitialEvent;
#pragma warning restore 67

	internal static void RaiseDidFailToLoadInterstitial(string location)
	{
		Action<string> handlers = didFailToLoadInterstitialEvent;
		if (handlers != null)
		{
			handlers(location);
		}
	}
}
