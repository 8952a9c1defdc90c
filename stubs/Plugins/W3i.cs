// Stand-in for the W3i Android offer-wall plugin (W3iAndroid, W3iAndroidManager, W3iBinding,
// W3iBalance): a replacement written for this project, not W3i's code. No offer wall is shown and
// nothing is redeemed: the calls are logged and no event is raised.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class W3iAndroid
{
	public static void init(int mode, string appId, string displayName, string packageName, bool flag)
	{
		Debug.Log("W3i: init " + displayName + " (stand-in: no offer wall, nothing is redeemed)");
	}

	public static void redeemCurrency()
	{
		Debug.Log("W3i: redeemCurrency");
	}

	public static void showOfferWall(bool flag)
	{
		Debug.Log("W3i: showOfferWall " + flag);
	}
}

public static class W3iAndroidManager
{
#pragma warning disable 67 // never raised: nothing is ever redeemed
	public static event Action<bool> balancesDidLoadEvent;
	public static event Action<List<W3iBalance>> onRedeemEvent;
	public static event Action<List<W3iBalance>> onTransferBalancesEvent;
#pragma warning restore 67
}

public static class W3iBinding
{
	public static void showFeaturedOffer()
	{
		Debug.Log("W3i: showFeaturedOffer");
	}
}

/// <summary>A redeemed balance; none is ever made, and the game reads none of its members.</summary>
public class W3iBalance
{
}
