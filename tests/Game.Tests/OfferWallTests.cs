using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 25: the offer wall and the ads shown to players who have not paid.</summary>
public class OfferWallTests : GameTest
{
	[Fact]
	public void UnpaidPlayersGetBannerAndEveryThirdExitAnInterstitialAndTheOfferWallCredits()
	{
		for (int exit = 1; exit <= 3; exit++)
		{
			var pause = Scene();
			Run(0.1f);
			pause.OnAppear();	// unpaid: a banner is asked for
			Assert.Equal(exit, Count("Log: MoPub: createBanner"));
			Tap("Title");
			Assert.Equal(exit % 3, Control.restartCount);
			Assert.Equal(exit == 3 ? 1 : 0, Count("Log: ChartBoost: showInterstitial default"));
			EngineLoop.Frame();	// the title scene is loaded, the ad network answers: nothing to show
			NoErrors();
		}

		Scene();
		PlayerPrefs.SetInt("COIN", 100);
		UserData.Instance().LoadCoinsData();
		Add<Control>();
		var shop = Shop();
		Run(0.1f);
		Tap("FreeCoins");
		Assert.Equal(1, Count("Log: W3i: redeemCurrency"));
		W3iAndroidManager.RaiseRedeem(new List<W3iBalance>());	// the wall answers the redeem
		Assert.Contains("Log: W3i: showOfferWall True", EngineLoop.Log);
		W3iAndroidManager.RaiseTransferBalances(new List<W3iBalance> { new W3iBalance { { "Amount", "150" } }, new W3iBalance { { "Amount", 250 } } });
		Assert.Equal(500, PlayerPrefs.GetInt("COIN"));
		shop.ReceiveButton(0, null, 0);	// a pack is being bought: the wall is not opened meanwhile
		Tap("FreeCoins");
		Assert.Equal(1, Count("Log: W3i: redeemCurrency"));
		EngineLoop.Frame();	// billing: not paid
		Assert.False(UserData.Instance().GetIsPlayerPurchaseIAP());

		GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase { productId = IAPHelper.productIdentifiers[0] });
		Assert.True(UserData.Instance().GetIsPlayerPurchaseIAP());
		int banners = Count("Log: MoPub: createBanner");
		PauseNotification.instance.OnAppear();	// a payer sees no banner
		Assert.Equal(banners, Count("Log: MoPub: createBanner"));
		Run(0.1f);
	}

	static int Count(string line)
	{
		return EngineLoop.Log.Count(l => l.StartsWith(line));
	}

	// The game scene's part: sounds, the GUI camera, the save data, the pause screen and the restart popup.
	static PauseNotification Scene()
	{
		Add<Camera>("Cam_gui");
		Add<UserData>();
		var bank = Add<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new AudioClip[45];
		Add<AudioSource>("MainAudio").gameObject.AddComponent<MainAudioSource>();
		var restart = new GameObject("Restart");
		restart.SetActive(false);
		restart.AddComponent<RestartGameNotification>();
		restart.SetActive(true);
		var go = new GameObject("Pause");
		go.SetActive(false);
		var pause = go.AddComponent<PauseNotification>();
		pause.button = new[] { Button(go, "Title", "TitleTabbed") };
		pause.buttonMenu = new VALVIVEXMenuItem[0];
		pause.slideGroup = new GameObject("slide");
		pause.tiltMenu = Item("tilt");
		pause.touchMenu = Item("touch");
		go.SetActive(true);
		return pause;
	}

	// The coin shop with its free-coins button, the loading overlay it shows and the doubler row.
	static BuyCoinsNotification Shop()
	{
		RealMoneyPackTests.Loading();
		var go = new GameObject("BuyCoins");
		go.SetActive(false);
		var shop = go.AddComponent<BuyCoinsNotification>();
		shop.button = new[] { Button(go, "FreeCoins", "FreeCoinsBtn") };
		shop.coinButton = go.AddComponent<ShopTabItem>();
		shop.coinButton.shopType = ShopType.COIN;
		shop.coinButton.indexItem = 5;
		shop.coinButton.button = new VALVIVEXButton[0];
		shop.coinButton.textPrice = Child<TextMesh>(go);
		shop.coinButton.textDiscription = Child<TextMesh>(go);
		shop.coinButton.buyBT = Item("buy");
		go.SetActive(true);
		return shop;
	}
}
