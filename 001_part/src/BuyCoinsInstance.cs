/*
 * Drives a coin shop screen. When it appears, it activates its window and buttons and hides the
 * double-coins buy button once that upgrade is owned. Each frame it mirrors the player's coin
 * balance into a text mesh. AddCoins turns a pack index into an analytics event and a coin grant
 * in UserData. The purchase callbacks clear the buying flag, hide the loading screen and show a
 * native alert. OnEnable sets the game state to SHOP, and OnDisappear returns it to GAME before
 * destroying the parent object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BuyCoinsInstance : VALVIVEXMenuShop
{
	[System.NonSerialized]
	public static BuyCoinsInstance instance;
	public UI_window window;
	public GameObject restorePurchasedBtn;
	public ShopTabItem coinButton;
	public TextMesh coinText;
	private int currentCoin;
	/// <summary>
	/// Guards the shop and offer-wall buttons; the failure, cancel and restore callbacks set it
	/// back to false.
	/// </summary>
	[HideInInspector] public bool buying;

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void Update()
	{
		// Polls the balance every frame and rewrites the text only when it differs from the cached
		// value. Since currentCoin starts at 0, a balance of 0 leaves the text as authored until
		// the balance changes.
		if (currentCoin != UserData.Instance().GetCoins())
		{
			currentCoin = UserData.Instance().GetCoins();
			coinText.text = currentCoin + "";
		}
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
		
	}	
	
	public override void OnDisappear()
	{
		Control.state = GameState.GAME;
		// Unity defers Destroy to the end of the frame, so base.OnDisappear below still runs on
		// this live object.
		UnityEngine.Object.Destroy(transform.parent.gameObject);
		base.OnDisappear();
	}
	
	public override void ReceiveButton(int indexItem, ShopTabItem item, int price)
	{
		if(!buying){
		}
	}

	public virtual void RestorePurchasedBtn()
	{
		if (!buying)
		{
		}
	}

	public virtual void FreeCoinsBtn()
	{
		Debug.Log("Freecoins button");
		if(!buying){
			Control.ShowOfferWall();
		}
	}

	public virtual void AddCoins(int _indexItem){
		// amount stays 0 for -1, 5 and any unlisted index. For example, index 2 logs the sack
		// event and credits 90000.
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
		}
		
		// Every index reaches these lines, so the IAP flag is set and BuyCoins is called even when
		// amount is 0.
		Debug.Log("addCoins : "+amount);
		UserData.Instance().SetIsPlayerPurchaseIAP(true);
		UserData.Instance().BuyCoins(amount);
	}	

	public virtual void OnEnable(){
		Control.state = GameState.SHOP;
	}

	public virtual void OnDisable(){
	}
	
	public virtual void OnPurchaseSuccess(GooglePurchase transaction){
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
}
