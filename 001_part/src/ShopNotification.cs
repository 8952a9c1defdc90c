/*
 * Runs a shop screen with a landing panel and six category purchase panels. Awake hides every
 * panel and publishes the component through the static instance. OnAppear, or OnAppearWithShop to
 * jump straight to one category, resets the coin label, hides all category panels, shows the
 * shared window and slides the object in with an iTween move. The move's completion callback is
 * named by string. Category buttons swap the landing panel for one purchase panel and switch on
 * the preview render texture, shop camera and mask. OnDisappear slides the screen out, and
 * AfterDisappear deactivates it and restores the screen it covered.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShopNotification : VALVIVEXMenu {
	/// <summary>
	/// Assigned in Awake, so it points at whichever shop component woke last.
	/// </summary>
	[NonSerialized]
	public static ShopNotification instance;
	public UI_window window;
	public GameObject defaultShopNotification;
	public BuyBallNotification buyBallNotification;
	public BuyCoinsNotification buyCoinNotification;
	public BuyDecorateballNotification buyDecorateballNotification;
	public BuyShieldDecorateNotification buyDecorateshieldNotification;
	public BuyUtillityNotification buyUtillityballNotification;
	public ConsumeableMenuNotification buyConsumeableNotification;
	public fgSpriteTextMesh bItem;
	public fgSpriteTextMesh bPlayerUpgrade;
	public fgSpriteTextMesh bBallUpgrade;
	public fgSpriteTextMesh bBallDec;
	public fgSpriteTextMesh bShieldDec;
	public VALVIVEXMenuItem backButton;
	public GameObject renderTexture;
	public GameObject maskShop;
	public GameObject shopCam;
	public TextMesh coinText;
	public VALVIVEXMenuItem startMenuItem;
	/// <summary>
	/// The coin count last written to coinText; Update compares against it so the label is
	/// rewritten only when the saved count changes.
	/// </summary>
	protected int currentCoin;
	/// <summary>
	/// Stored by OnAppearWithShop and read by AfterAppearWithShop once the slide-in animation
	/// finishes.
	/// </summary>
	protected ShopType shopOpen;
	/// <summary>
	/// Set by BackBtn so the OnAppear call it makes skips window.OnAppear; OnAppear clears it again
	/// on every call.
	/// </summary>
	[HideInInspector]
	public bool tabBackBtn;
	public ShopNotification() { }
	/// <summary>
	/// Starts with every panel hidden so only the panel the player picks becomes visible later.
	/// </summary>
	public virtual void Awake() {
		defaultShopNotification.SetActiveRecursively(false);
		buyCoinNotification.OnDisappear();
		buyBallNotification.OnDisappear();
		buyDecorateballNotification.OnDisappear();
		buyDecorateshieldNotification.OnDisappear();
		buyUtillityballNotification.OnDisappear();
		buyConsumeableNotification.OnDisappear();
		instance = this;
	}

	public virtual void Update (){
		// Polled every frame: if a purchase moves the saved coins from 150 to 350, the label shows
		// 350 on the next frame.
		if (currentCoin != UserData.Instance ().GetCoins ()) {
			currentCoin = UserData.Instance ().GetCoins ();
			coinText.text=currentCoin+string.Empty;
		}
	}

	/// <summary>
	/// Full entry into the shop on the landing view, also re-run by BackBtn to leave a category and
	/// return to the landing panel.
	/// </summary>
	public override void OnAppear (){
		base.OnAppear ();
		BackAndroidButtCtrl.shopNotification = this;
		// Registers this screen and its status value with the back-button controller.
		BackAndroidButtCtrl.status = 7; 
		Control.trackState = TRACK_STATE.SHOP;
		FlurryBinding.logEvent ("ON_SHOP", false);
		currentCoin = UserData.Instance ().GetCoins ();
		coinText.text = currentCoin+string.Empty;
		backButton.gameObject.SetActiveRecursively (false);
		startMenuItem.gameObject.SetActiveRecursively (false);
		maskShop.active = false;
		renderTexture.active = false;
		Debug.Log ("openshop");
		// Every category panel is closed here, which is what returns the screen to the landing
		// view when coming back from a category.
		buyCoinNotification.OnDisappear();
		buyBallNotification.OnDisappear();
		buyDecorateballNotification.OnDisappear();
		buyDecorateshieldNotification.OnDisappear();
		buyUtillityballNotification.OnDisappear();
		buyConsumeableNotification.OnDisappear();
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Shop");
		window.SetMenu(this);
		// When returning through BackBtn the window is already showing, so its appear animation is
		// not replayed.
		if (!tabBackBtn) {
			window.OnAppear();
		}
		tabBackBtn = false;
		defaultShopNotification.SetActiveRecursively (true);
		// Slides to y 0 over half a second even while the game time scale is paused, then calls
		// AfterAppear on this object by name.
		iTween.MoveTo(gameObject, new Hash{{"y",0},{"time",0.5f},{"easetype","EaseOutBack"},{"oncomplete","AfterAppear"},{"ignoretimescale",true}});
		// Ads are shown only to players with no recorded in-app purchase, either reusing an
		// already loaded ad or starting its initialisation.
		if (!UserData.Instance().GetIsPlayerPurchaseIAP()) {
			if(Control.isMopubLoad){
				Control.setShowMopub(true);
			}else{
				Control.InitMoPub();
			}
		}
		CheckBuyAble();
	}
	/// <summary>
	/// Same setup as OnAppear, but it keeps the landing panel hidden and does not register with the
	/// back-button controller. It then opens the requested category only after the slide-in
	/// completes.
	/// </summary>
	public virtual void OnAppearWithShop (ShopType shop){
		base.OnAppear();
		defaultShopNotification.SetActiveRecursively (false);
		shopOpen = shop;
		Control.trackState = TRACK_STATE.SHOP;
		FlurryBinding.logEvent ("ON_SHOP", false);
		currentCoin = UserData.Instance ().GetCoins ();
		coinText.text = currentCoin+string.Empty;
		backButton.gameObject.SetActiveRecursively (false);
		startMenuItem.gameObject.SetActiveRecursively (false);
		maskShop.active = false;
		renderTexture.active = false;
		Debug.Log ("openshop");
		buyCoinNotification.OnDisappear();
		buyBallNotification.OnDisappear();
		buyDecorateballNotification.OnDisappear();
		buyDecorateshieldNotification.OnDisappear();
		buyUtillityballNotification.OnDisappear();
		buyConsumeableNotification.OnDisappear();
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Shop");
		window.SetMenu(this);
		if (!tabBackBtn) {
			window.OnAppear();
		}
		tabBackBtn = false;
		// The completion callback AfterAppearWithShop opens the category saved in shopOpen.
		iTween.MoveTo(gameObject, new Hash{{"y",0},{"time",0.5f},{"easetype","EaseOutBack"},{"oncomplete","AfterAppearWithShop"},{"ignoretimescale",true}});
		if (!UserData.Instance().GetIsPlayerPurchaseIAP()) {
			if(Control.isMopubLoad){
				Control.setShowMopub(true);
			}else{
				Control.InitMoPub();
			}
		}
		CheckBuyAble();
	}

	public virtual void AfterAppearWithShop (){
		OpenShop (shopOpen);
	}

	/// <summary>
	/// Resets the back-button status, tracking and game state to the main menu, then starts the
	/// upward slide. Deactivation waits for AfterDisappear so the exit animation can play.
	/// </summary>
	public override void OnDisappear (){
		BackAndroidButtCtrl.status = 0;
		Control.trackState = TRACK_STATE.TITLE;
		window.OnDisappear();
		Control.ChangeState(GameState.MAINMENU);
		iTween.MoveTo(gameObject,new Hash{{"y",10},{"time",0.5f},{"easetype","EaseInBack"},{"oncomplete","AfterDisappear"},{"ignoretimescale",true}});
		startMenuItem.gameObject.SetActiveRecursively (true);
		Control.setShowMopub(false);
	}

	/// <summary>
	/// Restores the screen the shop was opened over: the end-game screen gets its camera reopened,
	/// and the buy-life screen gets its menu re-enabled and its timer reset.
	/// </summary>
	public virtual void AfterDisappear (){
		if (EndgameNotification.instance.gameObject.active) {
			Clip.instance.OpenCam();
		}
		if (BuyLifeNotification.instance.gameObject.active) {
			BuyLifeNotification.instance.menuActivate = true;
			BuyLifeNotification.instance.ResetTimeLeft ();
		}
		renderTexture.active = false;
		maskShop.active = false;
		shopCam.active = false;
		isAppear = false;
		gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Every category button follows the same steps: it shows the back button, plays the click
	/// sound, hides the landing panel, opens one purchase panel, then enables the render texture,
	/// shop camera and mask for the preview.
	/// </summary>
	public virtual void BallBtn (){
		Debug.Log("BallBtn");
		backButton.gameObject.SetActiveRecursively (true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
		defaultShopNotification.SetActiveRecursively (false);
		buyBallNotification.OnAppear ();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	public virtual void StyleBtn (){
		Debug.Log("StyleBtn");
		backButton.gameObject.SetActiveRecursively (true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
		defaultShopNotification.SetActiveRecursively (false);
		buyDecorateballNotification.OnAppear ();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	public virtual void StyleShieldBtn (){
		Debug.Log("StyleShieldBtn");
		backButton.gameObject.SetActiveRecursively (true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
		defaultShopNotification.SetActiveRecursively (false);
		buyDecorateshieldNotification.OnAppear ();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	public virtual void ItemBtn (){
		Debug.Log ("ItemBtn");
		backButton.gameObject.SetActiveRecursively (true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
		defaultShopNotification.SetActiveRecursively (false);
		buyConsumeableNotification.OnAppear ();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	public virtual void UtilityBtn (){
		Debug.Log ("BallBtn");
		backButton.gameObject.SetActiveRecursively (true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
		defaultShopNotification.SetActiveRecursively (false);
		buyUtillityballNotification.OnAppear ();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	/// <summary>
	/// Opens the same utility panel as UtilityBtn, matching the PLAYERUPGRADE case in OpenShop.
	/// </summary>
	public virtual void PlayerBtn (){
		Debug.Log ("BallBtn");
		backButton.gameObject.SetActiveRecursively (true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
		defaultShopNotification.SetActiveRecursively (false);
		buyUtillityballNotification.OnAppear ();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	public virtual void CoinBtn (){
		Debug.Log("CoinBtn");
		backButton.gameObject.SetActiveRecursively (true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
		defaultShopNotification.SetActiveRecursively (false);
		buyCoinNotification.OnAppear ();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	/// <summary>
	/// Ignored while the coin panel reports a purchase in progress. Otherwise it re-runs OnAppear
	/// with tabBackBtn set, so the categories close without replaying the window animation.
	/// </summary>
	public virtual void BackBtn (){
		if (!BuyCoinsNotification.instance.buying){
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
			MainAudioSource.mainAudioSource.Play ();
			tabBackBtn = true;
			OnAppear();
		}
	}
	/// <summary>
	/// For each of the five categories, the Add call runs before the GetBuyAble read for the same
	/// type, and the result is written into that category's badge label.
	/// </summary>
	public virtual void CheckBuyAble (){
		PriceCountManager.AddShieldDecPrice();
		bShieldDec.Text = string.Empty + PriceCountManager.GetBuyAble(PRICETYPE.SHIELDDEC);
		PriceCountManager.AddBallDecPrice();
		bBallDec.Text = string.Empty + PriceCountManager.GetBuyAble(PRICETYPE.BALLDEC);
		PriceCountManager.AddItemPrice();
		bItem.Text = string.Empty + PriceCountManager.GetBuyAble(PRICETYPE.ITEM);
		PriceCountManager.AddPlayerUpgradePrice();
		bPlayerUpgrade.Text = string.Empty + PriceCountManager.GetBuyAble(PRICETYPE.PLAYERUPGRADE);
		PriceCountManager.AddBallPrice();
		bBallUpgrade.Text = string.Empty + PriceCountManager.GetBuyAble(PRICETYPE.BALL);
	}
	/// <summary>
	/// Gives the same visibility switches as the category buttons, without sound. Shop types not
	/// listed in the switch open no panel and leave the landing panel hidden.
	/// </summary>
	public virtual void OpenShop (ShopType shop){
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
		backButton.gameObject.SetActiveRecursively (true);
		defaultShopNotification.SetActiveRecursively (false);
		switch (shop) {
		case ShopType.COIN:
			buyCoinNotification.OnAppear();
			break;
		case ShopType.PLAYERUPGRADE:
			buyUtillityballNotification.OnAppear();
			break;
		case ShopType.ITEM:
			buyConsumeableNotification.OnAppear();
			break;
		case ShopType.BALLPOWER:
			buyBallNotification.OnAppear();
			break;
		case ShopType.BALLDEC:
			buyDecorateballNotification.OnAppear();
			break;
		case ShopType.SHIELDDEC:
			buyDecorateshieldNotification.OnAppear();
			break;
		}
	}
}
