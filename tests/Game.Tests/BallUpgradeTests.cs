/*
 * Tests ball upgrades from the power-up shop. ShopScene seeds the saved coins, the sound bank and
 * the main audio source, and Row builds the row prefab the shop instantiates. The fact presses
 * rows' buy items directly through notifyOnRelease. It follows coins through a four-step upgrade
 * to its cap, a ball unlock and a purchase refused for lack of coins, checking PlayerPrefs keys,
 * price texts and the clip left on the main audio source.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 20: ball upgrades bought from the rows of the power-up shop.</summary>
public class BallUpgradeTests : GameTest
{
	[Fact]
	public void TappedRowsUpgradeAndUnlockBallsUntilTheCapOrTheCoinsStopThem()
	{
		// 3600 coins pay exactly for the four cannon steps (1000), the acid unlock (2500) and one
		// ice step (100), leaving 0.
		ShopScene(3600);
		Resources.Register("BallPowerShopItem", Row("BallPowerShopItem", "BallRowTabbed"));
		var shop = Add<BuyBallNotification>();
		shop.button = new VALVIVEXButton[0];
		shop.window = Add<UI_window>();
		shop.window.menuText = Add<TextMesh>();
		shop.OnAppear();
		Run(0.1f);
		var rows = Object.FindObjectsOfType(typeof(BallShopTabItem)).Cast<BallShopTabItem>().ToArray();
		Assert.Equal(18, rows.Length);
		// Single throws if no row or several rows match a type and index, so a miswired shop fails
		// here rather than at a later assertion.
		System.Func<BallType, int, BallShopTabItem> row = (type, index) => rows.Single(r => r.upgradeBallType == type && r.indexItem == index);
		var cannonTime = row(BallType.CANNON, 0);
		Assert.Equal("100", cannonTime.textPrice.text);

		for (int i = 0; i < 4; i++) cannonTime.buyBT.notifyOnRelease();	// 100 + 200 + 300 + 400
		Assert.Equal(2600, UserData.Instance().GetCoins());
		Assert.Equal(4, PlayerPrefs.GetInt("CANNON_TIME"));
		Assert.Equal("MAX", cannonTime.textPrice.text);
		Assert.False(cannonTime.buyButton.active);
		cannonTime.buyBT.notifyOnRelease();	// at the cap
		Assert.Contains("Log: Upgrade Full", EngineLoop.Log);
		Assert.Equal("refused", MainAudioSource.mainAudioSource.clip.name);

		var acidUnlock = row(BallType.ACID, 6);
		acidUnlock.buyBT.notifyOnRelease();
		Assert.Equal(100, UserData.Instance().GetCoins());
		Assert.Equal(1, PlayerPrefs.GetInt("ACTIVATE_ACID"));
		Assert.True(Control.activateAcid);
		Assert.False(Control.activateIce);
		Assert.Equal("1/1", acidUnlock.textProcess.text);
		acidUnlock.buyBT.notifyOnRelease();	// already unlocked
		Assert.Contains("Log: this ball already unlock", EngineLoop.Log);

		var iceArea = row(BallType.ICE, 1);
		iceArea.buyBT.notifyOnRelease();	// 100
		iceArea.buyBT.notifyOnRelease();	// 200 wanted, none left
		Assert.Contains("Log: Not have enough coins", EngineLoop.Log);
		Assert.Equal(1, PlayerPrefs.GetInt("ICE_AREA"));
		// Read from PlayerPrefs rather than UserData, so the check covers the saved key after the
		// last spend.
		Assert.Equal(0, PlayerPrefs.GetInt("COIN"));
		Assert.Equal("200", iceArea.textPrice.text);
		Run(0.1f);
	}

	// The shop scene's save data holding these coins, its "bought" and "refused" sounds and the main audio source.
	internal static void ShopScene(int coins)
	{
		PlayerPrefs.SetInt("COIN", coins);
		// Loaded after the key is set, so UserData starts from these coins.
		Add<UserData>().LoadCoinsData();
		var bank = Add<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new AudioClip[40];
		bank.sound[35] = (AudioClip)Resources.Load("bought", typeof(AudioClip));
		bank.sound[36] = (AudioClip)Resources.Load("refused", typeof(AudioClip));
		Add<AudioSource>("MainAudio").gameObject.AddComponent<MainAudioSource>();
	}

	// The BallPowerShopItem/UpgradeShopItem prefab: a row with its sprites, texts, gauge and a buy item whose
	// release notification reaches the row's Tabbed.
	internal static GameObject Row(string name, string notification)
	{
		var root = new GameObject(name);
		// Kept inactive while its fields are wired, so component startup runs only once the row is
		// complete at the SetActive(true) below.
		root.SetActive(false);
		var row = root.AddComponent<BallShopTabItem>();
		row.sprite = Child<VALVIVEXSprite>(root);
		row.upgradeTypeSprite = Child<VALVIVEXSprite>(root);
		row.powerSwitch = Child<VALVIVEXSprite>(root);
		row.textDiscription = Child<TextMesh>(root);
		row.textPrice = Child<TextMesh>(root);
		row.textProcess = Child<TextMesh>(root);
		row.gaugebg = Child<Transform>(root).gameObject;
		row.gaugeBar = Enumerable.Range(0, 5).Select(i => Child<Transform>(root).gameObject).ToArray();
		var button = ShopTests.TabItem(root, notification, "Tabbed");
		row.buyButton = button.gameObject;
		row.buyBT = button.GetComponent<VALVIVEXMenuItem>();
		row.button = new[] { button };
		root.SetActive(true);
		return root;
	}
}
