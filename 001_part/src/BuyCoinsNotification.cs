/*
 * Runs the coin and cross shop on Google Play billing. Awake wires the billing manager's purchase
 * and consume events to this component and initialises billing with signature checking. A shop
 * press with a product index starts a purchase through IAPHelper, sets buying and shows the
 * loading screen. The grant happens only when the consume succeeds: the product id is mapped back
 * to an index and passed to AddCoins. Failure callbacks clear buying, hide the loader and show an
 * alert. AddCoins and the static AddCoinsForBegin share one index table of coin packs, a
 * double-coins upgrade and cross packs.
 */
using System;
using UnityEngine;


[System.Serializable]
public class BuyCoinsNotification : VALVIVEXMenuShop
{
	[System.NonSerialized]
	public static BuyCoinsNotification instance;
	public int upgradeId;
	public TextMesh txtLevel;
	public int level = 1;
	public UI_window window;
	public GameObject restorePurchasedBtn;
	public ShopTabItem coinButton;
	public TextMesh crossText;
	[HideInInspector] public bool buying;

	public virtual void Awake()
	{
		instance = this;
		
		// Purchase success only logs, and coins are granted from the consume success handler, so
		// both the purchase and consume events are wired here.
		GoogleIABManager.purchaseSucceededEvent += OnPurchaseSuccess;
		GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSuccess;
		GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		GoogleIAB.setAutoVerifySignatures(true);
	}

	public override void OnAppear()
	{	
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Shop");
		foreach (VALVIVEXButton btn in button)
		{
			btn.gameObject.SetActiveRecursively(true);
		}
		UI_window.instance.SetText("Coins");
		restorePurchasedBtn.SetActiveRecursively(true);
		
		if (UserData.Instance().IsCoin2X()) coinButton.buyBT.gameObject.SetActive(false);
		
		// AddCoinsForBegin changes crosses without touching this text, so the count is refreshed
		// on every appearance.
		UpdateCrossCount();
	}	
	
	public override void OnDisappear()
	{
		window.gameObject.SetActiveRecursively(false);
		restorePurchasedBtn.SetActiveRecursively(false);
		base.OnDisappear();
	}
	
	public override void ReceiveButton(int indexItem, ShopTabItem item, int price)
	{
		if(!buying){
		  // Index -1 opens the offer wall instead of a store purchase. Any other index is sent to
		  // IAPHelper as a product index, and buying stays true until a consume or failure
		  // callback clears it.
		  if (indexItem == -1)
		  {
			Control.ShowOfferWall();
		  }
		  else
		  {
			IAPHelper.Instance().AndroidPurchase(indexItem);
			buying = true;
			// The overlay stays up until OnConsumePurchaseSuccess or one of the failure handlers
			// hides it.
			LoadScreen.instance.Show("CONNECTING...",0.65f);
		  }
		}
	}

	public virtual void RestorePurchasedBtn()
	{
	}

	public virtual void FreeCoinsBtn()
	{
		Debug.Log("Freecoins button");
		if(!buying){
			Control.ShowOfferWall();
		}
	}

	public virtual void AddCoins(int _indexItem){
		// Indices 0 to 4 grant coin packs (e.g. 1 credits 30000), and 5 buys the double-coins
		// upgrade. Indices 6 to 10 add 5, 60, 170, 600 or 1500 crosses and refresh the cross text.
		// Only 0 to 4 leave a non-zero amount.
		int amount = 0;
		switch(_indexItem)
		{
			case -1:
				Control.ShowOfferWall();
			break;
			case 0:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_PILE", false);
				amount = 12000;
			break;
			case 1:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_HEAP", false);
				amount = 30000;
			break;
			case 2:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_SACK", false);
				amount = 90000;
			break;
			case 3:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_TONS", false);
				amount = 220000;
			break;
			case 4:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_ROOM", false);
				amount = 550000;
			break;
			case 5:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS", false);
				UserData.Instance().BuyCoin2X();
			break;
			case 6:
				// The event name switches to the WHENDEAD variant while the BuyLifeNotification
				// object is active, so BuyLifeNotification.instance must be set for indices 6 to
				// 10.
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK1", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK1", false);
				UserData.Instance().AddCross(5);
				UpdateCrossCount();
			break;
			case 7:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK2", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK2", false);
				UserData.Instance().AddCross(60);
				UpdateCrossCount();
			break;
			case 8:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK3", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK3", false);
				UserData.Instance().AddCross(170);
				UpdateCrossCount();
			break;
			case 9:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK4", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK4", false);
				UserData.Instance().AddCross(600);
				UpdateCrossCount();
			break;
			case 10:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK5", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK5", false);
				UserData.Instance().AddCross(1500);
				UpdateCrossCount();
			break;
		}
		
			// Every index reaches these lines, so the IAP flag is set and BuyCoins is called with
			// amount 0 for the upgrade, the cross packs, -1 and unlisted indices.
			Debug.Log("addCoins : "+amount);
			UserData.Instance().SetIsPlayerPurchaseIAP(true);
			UserData.Instance().BuyCoins(amount);
	}	
	
	/// <summary>
	/// Static copy of the AddCoins table for use without a shop instance. It changes crosses but
	/// skips UpdateCrossCount, leaving crossText to be refreshed on the next OnAppear.
	/// </summary>
	public static void AddCoinsForBegin(int _indexItem){
		int amount = 0;
		switch(_indexItem)
		{
			case -1:
				Control.ShowOfferWall();
			break;
			case 0:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_PILE", false);
				amount = 12000;
			break;
			case 1:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_HEAP", false);
				amount = 30000;
			break;
			case 2:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_SACK", false);
				amount = 90000;
			break;
			case 3:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_TONS", false);
				amount = 220000;
			break;
			case 4:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS_ROOM", false);
				amount = 550000;
			break;
			case 5:
				FlurryBinding.logEvent("ON_SHOP_GETCOINS", false);
				UserData.Instance().BuyCoin2X();
			break;
			case 6:
				// Reads BuyLifeNotification.instance, so indices 6 to 10 need that field set
				// before this is called.
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK1", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK1", false);
				UserData.Instance().AddCross(5);
			break;
			case 7:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK2", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK2", false);
				UserData.Instance().AddCross(60);
			break;
			case 8:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK3", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK3", false);
				UserData.Instance().AddCross(170);
			break;
			case 9:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK4", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK4", false);
				UserData.Instance().AddCross(600);
			break;
			case 10:
				if(!BuyLifeNotification.instance.gameObject.active)FlurryBinding.logEvent("ON_SHOP_GETCOINS_CROSS_PACK5", false);
				else FlurryBinding.logEvent("ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK5", false);
				UserData.Instance().AddCross(1500);
			break;
		}
		
		Debug.Log("addCoins : "+amount);
		UserData.Instance().SetIsPlayerPurchaseIAP(true);
		UserData.Instance().BuyCoins(amount);

	}	


	public virtual void OnConsumePurchaseSuccess(GooglePurchase transaction){
		string productItem = null;
		productItem = transaction.productId;
		Debug.Log("***Buy : "+productItem+" ***");
		// IAPHelper.getIAPIndex turns the store product id into an AddCoins index, and buying is
		// cleared only after the grant has run.
		AddCoins(IAPHelper.getIAPIndex(productItem));
		buying = false;
		coinButton.UpdateTabItem();
		LoadScreen.instance.Hide();
	}

	public virtual void OnQueryFailed(string error){
		
	}
	
	public virtual void OnPurchaseSuccess(GooglePurchase transaction)
	{
		// Only logs; the grant waits for the consume success event.
		Debug.Log("purchase success send consume : " + transaction.productId);
	}

	public virtual void OnConsumePurchaseFailed(string error){
		Debug.Log("purchase cancelled with error: " + error);
		buying = false;
		LoadScreen.instance.Hide();
		NativeAlertView.ShowAlert("Transaction error", error, NativeAlertViewStyle.Default, new string[] { "OK" }, new string[] { "IAP" }, new string[] { "OK" });
	}

	public virtual void OnPurchaseFailed(string error){
		Debug.Log("purchase cancelled with error: " + error);
		buying = false;
		LoadScreen.instance.Hide();
		NativeAlertView.ShowAlert("Transaction error", error, NativeAlertViewStyle.Default, new string[] { "OK" }, new string[] { "IAP" }, new string[] { "OK" });
	}

	public virtual void OnPurchaseCanceled(string error){
		Debug.Log("purchase cancelled with error: " + error);
		buying = false;
		LoadScreen.instance.Hide();
		NativeAlertView.ShowAlert("Transaction is canceled", error, NativeAlertViewStyle.Default, new string[] { "OK" }, new string[] { "IAP" }, new string[] { "OK" });
	}

	public virtual void OnRestorePurchaseSuccess(){
		Debug.Log("restore purchsded finished.");
		buying = false;
		LoadScreen.instance.Hide();
		
		NativeAlertView.ShowAlert("Transaction completed", "Items have been restored", NativeAlertViewStyle.Default, new string[] { "OK" }, new string[] { "IAP" }, new string[] { "OK" });
	}
	
	public virtual void OnRestorePurchaseFailed(string error){
		Debug.Log("purchase cancelled with error: " + error);
		LoadScreen.instance.Hide();
		buying = false;
		
		NativeAlertView.ShowAlert("Transaction error", error, NativeAlertViewStyle.Default, new string[] { "OK" }, new string[] { "IAP" }, new string[] { "OK" });
	}

	public virtual void CallPrime31Manager()
	{
		Debug.Log("Create prime 31 manager");
		Instantiate(Resources.Load("Prime31Manager"));
	}
	
	public virtual void UpdateCrossCount(){
	  // Shows the count with an "x " prefix, e.g. 60 crosses as "x 60".
	  crossText.text = "x "+UserData.Instance().GetCross();
  }
}
