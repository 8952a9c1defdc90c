/*
 * Drives one entry in a shop list. An Init method sets the type, index, price and texts and picks
 * the icon or ball material. Start then writes the labels, and UpdateTabItem sets the button
 * caption, price and item count from the player's saved data according to the type. When the buy
 * button's notification arrives, Tabbed forwards the index, this component and the price to the
 * owning menuShop, then refreshes. Coin entries use fixed price labels, and entry 5 hides its
 * button once doubled coins are owned.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShopTabItem : VALVIVEXMenu {
	public VALVIVEXMenuShop menuShop;
	public VALVIVEXMenuItem buyBT;
	public VALVIVEXSprite sprite;
	public TextMesh textDiscription;
	public fgSpriteTextMesh textSubDescription;
	public TextMesh textPrice;
	/// <summary>
	/// Its meaning depends on shopType: item slot 0 to 4, decoration index with -1 for the default
	/// look, or an objective ball offset by 100.
	/// </summary>
	public int indexItem;
	public int price;
	public string text;
	public string description;
	public fgSpriteTextMesh itemCount;
	public TextMesh buyText;
	/// <summary>
	/// The buy caption's original scale, captured once so scaled captions are always relative to it
	/// and never compound across calls.
	/// </summary>
	protected Vector3 buyTextSize;
	public MeshRenderer ballMatt;
	public VALVIVEXSprite coinPic;
	public ShopType shopType;
	public VALVIVEXSprite switchSprite;
	/// <summary>
	/// Defaults text to empty so Start writes an empty label when no Init method ran.
	/// </summary>
	public ShopTabItem() {
		text = string.Empty;
	}
	
	/// <summary>
	/// InitBuyText must run before UpdateTabItem, because the scaled ChangeBuyText overload
	/// multiplies the captured size.
	/// </summary>
	public override void Start (){
		base.Start();
		InitBuyText();
		textDiscription.text = text;
		if (shopType != ShopType.COIN) {
			textPrice.text = string.Empty + price;
		} else {
			textPrice.text = GetCoinPrice (indexItem);
			// Coin entry 5 is removed from sale once doubled coins are owned: the button is hidden
			// and the price is blanked.
			if ((indexItem == 5 &&  UserData.Instance().IsCoin2X())){
				buyBT.gameObject.SetActiveRecursively(false);
				textPrice.text = string.Empty;
			}
		}
		if (textSubDescription != null) {
			textSubDescription.Text = description;
		}
		UpdateTabItem ();
	}
	public virtual void OnEnable (){
	}
	public virtual void OnDisable (){
	}
	/// <summary>
	/// Only item entries refresh here, because their owned counts change with purchases;
	/// base.OnAppear is not called.
	/// </summary>
	public override void OnAppear (){
		if (shopType == ShopType.ITEM) {
			UpdateTabItem();
		}
	}
	/// <summary>
	/// Reacts only when the notification's object is this entry's own buy button, so sibling
	/// entries sharing the notification ignore it.
	/// </summary>
	public virtual void Tabbed ( VALVIVEXNotification notif ){
		if( buyBT as System.Object == notif.obj ){
			menuShop.ReceiveButton( indexItem, (ShopTabItem)gameObject.GetComponent(typeof(ShopTabItem)), price);
			UpdateTabItem();
		}
	}
	public virtual void InitBuyText (){
		if (buyText) {
			buyTextSize = buyText.transform.localScale;
		}
	}
	public virtual void ChangeBuyText ( string str ){
		buyText.text = string.Empty+str;
	}
	/// <summary>
	/// The size is a factor of the captured scale: a factor of 0.65 gives 0.65 of the original,
	/// whatever caption was shown before.
	/// </summary>
	public virtual void ChangeBuyText ( string str, float size ){
		buyText.transform.localScale = buyTextSize * size;
		ChangeBuyText(str);
	}
	/// <summary>
	/// The equipped check comes before the unlocked check, so an equipped decoration shows USED
	/// rather than USE. Only locked ones show BUY with a price.
	/// </summary>
	public virtual void UpdateTabItem (){
		switch(shopType){
		case ShopType.BALLDEC:
			if(UserData.Instance().GetEquipBall() == indexItem){
				ChangeBuyText("USED");
				textPrice.text = string.Empty;
				HideCoinPic();
			}else if(UserData.Instance().GetUnlockBall(indexItem)){
				ChangeBuyText("USE");
				textPrice.text = string.Empty;
				HideCoinPic();
			}else{
				ChangeBuyText("BUY");
				textPrice.text = string.Empty+price;
			}
			break;
		// Objective balls never show a price. A locked one reads LOCKED in a smaller caption
		// instead of BUY.
		case ShopType.BALLOBJDEC:
			textPrice.text = string.Empty;
			if(coinPic){
				coinPic.gameObject.active = false;
			}
			if(UserData.Instance().GetEquipBall() == indexItem){
				ChangeBuyText("USED");
			}else if(UserData.Instance().GetUnlockBall(indexItem)){
				ChangeBuyText("USE");
			}else{
				ChangeBuyText("LOCKED", 0.65f);
			}
			break;
		case ShopType.SHIELDDEC:
			if(UserData.Instance().GetEquipShield() == indexItem){
				ChangeBuyText("USED");
				textPrice.text = string.Empty;
				HideCoinPic();
			}else if(UserData.Instance().GetUnlockShield(indexItem)){
				ChangeBuyText("USE");
				textPrice.text = string.Empty;
				HideCoinPic();
			}else{
				textPrice.text = string.Empty+price;
				ChangeBuyText("BUY");
			}
			break;
		// Indices outside 0 to 4 leave the count label untouched.
		case ShopType.ITEM:
			switch (indexItem) {
			case 0:
				itemCount.Text = string.Empty+UserData.Instance().GetItem(ITEM.HEAL);
				break;
			case 1:
				itemCount.Text = string.Empty+UserData.Instance().GetItem(ITEM.BOMB);
				break;
			case 2:
				itemCount.Text = string.Empty+UserData.Instance().GetItem(ITEM.ACID);
				break;
			case 3:
				itemCount.Text = string.Empty+UserData.Instance().GetItem(ITEM.THUNDER);
				break;
			case 4:
				itemCount.Text =string.Empty+ UserData.Instance().GetItem(ITEM.SLOW);
				break;
			}
			break;
		case ShopType.COIN:
			switch (indexItem) {
			case 5:
				if(UserData.Instance().IsCoin2X()){
					buyBT.gameObject.SetActive(false);
					textPrice.text = string.Empty;
				}
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Maps a coin entry index to a fixed price label and returns null for unlisted indices. For
	/// index 5 it also hides the buy button when doubled coins are owned.
	/// </summary>
	public virtual string GetCoinPrice ( int _id ){
		string mPriceText;
		switch(_id){
		case 0:
			mPriceText = "$0.99";
		
			break;
		case 1:
			mPriceText = "$1.99";
			
			break;
		case 2:
			mPriceText = "$4.99";
			
			break;
		case 3:
			mPriceText = "$9.99";
			
			break;
		case 4:
			mPriceText = "$19.99";
			
			break;
		case 5:
			if(UserData.Instance().IsCoin2X()){
				buyBT.gameObject.SetActiveRecursively(false);
				mPriceText = string.Empty;
			}else{
				mPriceText = "$1.99";
			}
			break;
		case 6:
			mPriceText = "$0.99";

			break;
		case 7:
			mPriceText = "$4.99";
			
			break;
		case 8:
			mPriceText = "$9.99";
			
			break;
		case 9:
			mPriceText = "$19.99";

			break;
		case 10:
			mPriceText = "$39.99";
			
			break;
		default:
			mPriceText = null;
			break;
		}
		return mPriceText;
	}
	/// <summary>
	/// SetShopItem writes the price label immediately, before Start runs; the icon frame is picked
	/// by slot 0 to 4.
	/// </summary>
	public virtual void InitItem ( int _index, int _price, string _text, string _description ){
		SetShopType(ShopType.ITEM);
		SetShopItem(_index, _price, _text, _description);
		switch (indexItem) {
		case 0:
			sprite.displayFrame("shop_icon_heart.png");
			break;
		case 1:
			sprite.displayFrame("shop_icon_bomb.png");
			break;
		case 2:
			sprite.displayFrame("shop_icon_poison.png");
			break;
		case 3:
			sprite.displayFrame("shop_icon_thunder.png");
			break;
		case 4:
			sprite.displayFrame("icon_slow.png");
			break;
		}
	}
	public virtual void InitBallDec ( int _index, int _price , string _text, string _description ){
		SetShopType(ShopType.BALLDEC);
		SetShopItem(_index, _price, _text, _description);
		// Index -1 loads the default ball material; otherwise the index is zero-padded to three
		// digits, so 7 loads ball_dec_007.
		if (indexItem == -1) {
			ballMatt.material = (Material)Resources.Load("Materials/ball_default",typeof(Material));
		}else{
			ballMatt.material = (Material)Resources.Load(string.Format("Materials/ball_dec_{0:000}", indexItem),typeof(Material));
		}
	}
	public virtual void InitBallObjective( int _index, string _text, string _description ){
		SetShopType(ShopType.BALLOBJDEC);
		SetIndexItem(_index);
		SetText(_text);
		SetDescription(_description);
		// The objective index is offset by 100, so index 103 loads ball_lv_003. No price is set
		// for these entries.
		ballMatt.material = (Material)Resources.Load(string.Format("Materials/ball_lv_{0:000}", indexItem-100),typeof(Material));
	}
	public virtual void InitShieldDec ( int _index, int _price , string _text, string _description ){
		SetShopType(ShopType.SHIELDDEC);
		SetShopItem(_index, _price, _text, _description);
		if (indexItem == -1) {
			sprite.displayFrame("shield_bin.png");
		}else{
			// Shield frames use the same scheme: -1 shows the empty frame, and 12 shows
			// shield_dec_012.png.
			sprite.displayFrame(string.Format("shield_dec_{0:000}.png", indexItem));
		}
	}
	public virtual void SetMenu ( VALVIVEXMenuShop _menuShop ){
		menuShop = _menuShop;
	}
	public virtual void SetShopItem ( int _index, int _price, string _text, string _description ){
		SetIndexItem(_index);
		SetPrice(_price);
		SetText(_text);
		SetDescription(_description);
	}
	public virtual void SetPrice ( int _price ){
		price = _price;
		textPrice.text = string.Empty + price;
	}
	public virtual void SetText ( string _text ){
		text = _text;
	}
	public virtual void SetDescription ( string _text ){
		description = _text;
	}
	/// <summary>
	/// Accepts a boxed value and unboxes it to int through the Boo runtime.
	/// </summary>
	public virtual void SetIndexItem ( System.Object _index ){
		indexItem = RuntimeServices.UnboxInt32(_index);
	}
	public virtual void SetShopType ( ShopType _shopType ){
		shopType = _shopType;
	}
	public virtual void HideCoinPic (){
		if (coinPic) {
			coinPic.gameObject.active = false;
		}
	}
	public virtual void SetSwitch ( bool _on ){
		if (_on) {
			switchSprite.displayFrame("upgrade_switch_0001.png");
		} else {
			switchSprite.displayFrame("upgrade_switch_0000.png");
		}
	}
	/// <summary>
	/// Hides the buy button and price once doubled coins are owned, for entries told about a
	/// completed purchase.
	/// </summary>
	public virtual void OnAnyPurchases (){
		if (UserData.Instance().IsCoin2X()){
			buyBT.gameObject.SetActiveRecursively(false);
			textPrice.text = string.Empty;
		}
	}
}
