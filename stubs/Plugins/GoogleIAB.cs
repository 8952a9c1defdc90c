// Stand-in for Prime31's Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase): a
// replacement written for this project, not Prime31's code. Billing is not available here: nothing
// is ever paid. Every purchase answers with purchaseFailedEvent, every consume with
// consumePurchaseFailedEvent (on the next engine frame), and the calls are logged. Only a test's own
// call to GoogleIABManager.RaisePurchaseSucceeded/RaiseConsumePurchaseSucceeded raises a success.
using System;
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init (stand-in: billing is not available, nothing can be bought)");
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		Debug.Log("GoogleIAB: setAutoVerifySignatures " + shouldVerify);
	}

	/// <summary>Asks to buy sku: answered with purchaseFailedEvent on the next frame.</summary>
	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB: purchaseProduct " + sku);
		string error = "Billing is not available: " + sku + " was not bought";
		PluginCallbacks.Later(() => GoogleIABManager.RaisePurchaseFailed(error));
	}

	/// <summary>Asks to consume sku: nothing is owned, so answered with consumePurchaseFailedEvent on the next frame.</summary>
	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB: consumeProduct " + sku);
		string error = "Billing is not available: " + sku + " is not owned";
		PluginCallbacks.Later(() => GoogleIABManager.RaiseConsumePurchaseFailed(error));
	}

	/// <summary>Logged only: there is no store to answer with products or purchases.</summary>
	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB: queryInventory " + (skus == null ? "" : string.Join(", ", skus)));
	}
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	/// <summary>
	/// Stand-in only, for a test's own call (not Prime31 API): raises purchaseSucceededEvent with
	/// purchase. Nothing in the game or the stand-ins calls it.
	/// </summary>
	public static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		Action<GooglePurchase> handlers = purchaseSucceededEvent;
		if (handlers != null)
		{
			handlers(purchase);
		}
	}

	/// <summary>
	/// Stand-in only, for a test's own call (not Prime31 API): raises consumePurchaseSucceededEvent
	/// with purchase. Nothing in the game or the stand-ins calls it.
	/// </summary>
	public static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		Action<GooglePurchase> handlers = consumePurchaseSucceededEvent;
		if (handlers != null)
		{
			handlers(purchase);
		}
	}

	internal static void RaisePurchaseFailed(string error)
	{
		Action<string> handlers = purchaseFailedEvent;
		if (handlers != null)
		{
			handlers(error);
		}
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		Action<string> handlers = consumePurchaseFailedEvent;
		if (handlers != null)
		{
			handlers(error);
		}
	}
}

public class GooglePurchase
{
	public string productId { get; set; }
}
