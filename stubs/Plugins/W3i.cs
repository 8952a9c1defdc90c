// Stand-in for the W3i Android offer-wall plugin (W3iAndroid, W3iAndroidManager, W3iBinding,
// W3iBalance): a replacement written for this project, not W3i's code. No offer wall is shown and
// nothing is redeemed: the calls are logged and no event is raised. Only a test's own call to
// W3iAndroidManager.RaiseRedeem/RaiseTransferBalances raises one.
using System;
using System.Collections;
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
#pragma warning restore 67
	public static event Action<List<W3iBalance>> onRedeemEvent;
	public static event Action<List<W3iBalance>> onTransferBalancesEvent;

	/// <summary>
	/// Stand-in only, for a test's own call (not W3i API): raises onRedeemEvent with balances.
	/// Nothing in the game or the stand-ins calls it.
	/// </summary>
	public static void RaiseRedeem(List<W3iBalance> balances)
	{
		Action<List<W3iBalance>> handlers = onRedeemEvent;
		if (handlers != null)
		{
			handlers(balances);
		}
	}

	/// <summary>
	/// Stand-in only, for a test's own call (not W3i API): raises onTransferBalancesEvent with
	/// balances. Nothing in the game or the stand-ins calls it.
	/// </summary>
	public static void RaiseTransferBalances(List<W3iBalance> balances)
	{
		Action<List<W3iBalance>> handlers = onTransferBalancesEvent;
		if (handlers != null)
		{
			handlers(balances);
		}
	}
}

public static class W3iBinding
{
	public static void showFeaturedOffer()
	{
		Debug.Log("W3i: showFeaturedOffer");
	}
}

/// <summary>A redeemed balance, as the game reads it: a Hashtable whose "Amount" is the coins.</summary>
public class W3iBalance : Hashtable
{
}
