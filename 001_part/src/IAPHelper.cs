using UnityEngine;

/// <summary>
/// In-app purchases through Google Play billing (GoogleIAB). It only asks the store: coins and
/// crosses are granted by BuyCoinsNotification when billing reports that a bought product was
/// consumed, never here.
/// </summary>
public class IAPHelper
{
	/// <summary>
	/// Product ids by shop index, the index BuyCoinsNotification.AddCoins grants: coin packs 0-4
	/// (pile, heap, sack, tons, room), the coin doubler 5 and cross packs 6-10.
	/// </summary>
	public static readonly string[] productIdentifiers = { "com.melvifen.undeadsoccer.coins_pile",
														"com.melvifen.undeadsoccer.coins_heap",
														"com.melvifen.undeadsoccer.coins_sack",
														"com.melvifen.undeadsoccer.coins_tons",
														"com.melvifen.undeadsoccer.coins_room",
														"com.melvifen.undeadsoccer.coins_2x",
														"com.melvifen.undeadsoccer.cross_pack1",
														"com.melvifen.undeadsoccer.cross_pack2",
														"com.melvifen.undeadsoccer.cross_pack3",
														"com.melvifen.undeadsoccer.cross_pack4",
														"com.melvifen.undeadsoccer.cross_pack5",
													};

	private static IAPHelper instance = null;
	public static IAPHelper Instance()
	{
		if (instance == null)
		{
			instance = new IAPHelper();
		}
		return instance;
	}

	/// <summary>
	/// A bought product is consumed at once, so it can be bought again; the store's answer to the
	/// consume (consumePurchaseSucceededEvent) is what grants it.
	/// </summary>
	public IAPHelper()
	{
		GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
	}

	void OnPurchaseSucceeded(GooglePurchase purchase)
	{
		Debug.Log("IAP consume : " + purchase.productId);
		GoogleIAB.consumeProduct(purchase.productId);
	}

	/// <summary>
	/// Google Play billing is offered on every Android device; a purchase that cannot be made is
	/// answered by purchaseFailedEvent.
	/// </summary>
	public static bool canMakePayments()
	{
		return true;
	}

	/// <summary>
	/// Asks the store about every product.
	/// </summary>
	public void getProductData()
	{
		GoogleIAB.queryInventory(productIdentifiers);
	}

	/// <summary>
	/// Asks the store to buy the product of that shop index.
	/// </summary>
	public void AndroidPurchase(int index)
	{
		GoogleIAB.purchaseProduct(productIdentifiers[index]);
	}

	/// <summary>
	/// The shop index of a product id, the inverse of AndroidPurchase; -1 for an unknown id.
	/// </summary>
	public static int getIAPIndex(string productId)
	{
		return System.Array.IndexOf(productIdentifiers, productId);
	}
}
