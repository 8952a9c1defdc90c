using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 24: real-money packs: the store is asked, only a billing success grants the pack.</summary>
public class RealMoneyPackTests : GameTest
{
	[Fact]
	public void PacksAreGrantedOnlyByTheBillingSuccessEvent()
	{
		PlayerPrefs.SetInt("COIN", 500);
		Add<UserData>().LoadCoinsData();
		Add<Camera>("Cam_gui");
		Add<UI_window>().menuText = Add<TextMesh>();
		var load = Loading();
		Add<BuyLifeNotification>().button = new VALVIVEXButton[0];
		var go = new GameObject("BuyCoins");
		go.SetActive(false);
		var shop = go.AddComponent<BuyCoinsNotification>();
		shop.button = new VALVIVEXButton[0];
		shop.window = UI_window.instance;
		shop.crossText = Add<TextMesh>();
		shop.restorePurchasedBtn = new GameObject("Restore");
		var rows = new[] { 0, 5, 6 }.Select(i => Row(shop, i)).ToArray();
		shop.coinButton = rows[1];
		go.SetActive(true);
		shop.OnAppear();
		Run(0.1f);
		Assert.Equal(new[] { "$0.99", "$1.99", "$0.99" }, rows.Select(r => r.textPrice.text));
		Assert.Equal("x 0", shop.crossText.text);

		rows[0].buyBT.notifyOnRelease();	// a coin pile: the store is asked
		Assert.True(shop.buying);
		Assert.Equal("CONNECTING...", load.loadText.text);
		rows[2].buyBT.notifyOnRelease();	// ignored while a purchase is pending
		Assert.Single(EngineLoop.Log, l => l.StartsWith("Log: GoogleIAB: purchaseProduct"));
		EngineLoop.Frame();	// billing answers: not paid
		NoErrors();
		Assert.False(shop.buying);
		Assert.False(load.gameObject.active);
		Assert.Contains(EngineLoop.Log, l => l.StartsWith("Log: NativeAlertView: Transaction error"));
		Assert.Equal(500, PlayerPrefs.GetInt("COIN"));
		Assert.False(UserData.Instance().GetIsPlayerPurchaseIAP());

		rows[2].buyBT.notifyOnRelease();	// a cross pack, paid this time: the bought pack is consumed
		var pack = new GooglePurchase { productId = IAPHelper.productIdentifiers[6] };
		GoogleIABManager.RaisePurchaseSucceeded(pack);
		Assert.Contains("Log: GoogleIAB: consumeProduct " + pack.productId, EngineLoop.Log);
		GoogleIABManager.RaiseConsumePurchaseSucceeded(pack);
		Assert.Equal(5, PlayerPrefs.GetInt("CROSS"));
		Assert.Equal("x 5", shop.crossText.text);
		Assert.Contains("Log: Flurry: logEvent ON_SHOP_GETCOINSWHENDEAD_CROSS_PACK1", EngineLoop.Log);	// bought over the buy-life screen
		Assert.True(UserData.Instance().GetIsPlayerPurchaseIAP());
		Assert.False(shop.buying);
		GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase { productId = IAPHelper.productIdentifiers[1] });
		Assert.Equal(30500, PlayerPrefs.GetInt("COIN"));
		GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase { productId = IAPHelper.productIdentifiers[5] });
		Assert.True(UserData.Instance().IsCoin2X());
		Assert.Equal(1, PlayerPrefs.GetInt("COIN2X"));
		Assert.False(rows[1].buyBT.gameObject.active);	// the doubler is bought once
		Assert.Equal(30500, UserData.Instance().GetCoins());
		Run(0.1f);
	}

	// The loading overlay a purchase shows, with the fade prefab it uses.
	internal static LoadScreen Loading()
	{
		var fade = new GameObject("FadeIn");
		fade.AddComponent<GUITexture>();
		fade.AddComponent<Fade>();
		Resources.Register("FadeIn", fade);
		var load = Add<LoadScreen>();
		load.loadText = Add<TextMesh>();
		load.fadeBg = load.gameObject.AddComponent<MeshRenderer>();
		load.spinSprite = Child<VALVIVEXSprite>(load.gameObject);
		return load;
	}

	// A coin row of the shop scene: price, count and a buy item whose release reaches the row's Tabbed.
	static ShopTabItem Row(BuyCoinsNotification shop, int index)
	{
		var root = new GameObject("CoinRow" + index);
		root.SetActive(false);
		root.transform.parent = shop.transform;
		var row = root.AddComponent<ShopTabItem>();
		row.shopType = ShopType.COIN;
		row.indexItem = index;
		row.menuShop = shop;
		row.textDiscription = Child<TextMesh>(root);
		row.textPrice = Child<TextMesh>(root);
		row.buyBT = Child<BoxCollider>(root).gameObject.AddComponent<VALVIVEXMenuItem>();
		row.buyBT.collider = row.buyBT.GetComponent<BoxCollider>();
		row.buyBT.onReleaseNotification = "CoinRow";
		var b = Child<VALVIVEXButton>(root);
		b.onClickNotification = "";
		b.onReleaseNotification = "CoinRow";
		b.onReleaseEventName = "Tabbed";
		row.button = new[] { b };
		root.SetActive(true);
		return row;
	}
}
