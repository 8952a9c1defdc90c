/*
 * Opens the utility shop with 1000 coins and a saved shield level of 5. It then buys upgrades by
 * releasing each row's buy button and checks coins, saved levels and row texts. The buy helper
 * finds a row by its indexItem, and after each purchase it checks that UserData's coins and the
 * COIN pref agree. Each bought upgrade costs 100 except the kick delay at 500. A second delay at
 * 2000 and a shield already at its cap are refused, which leaves 100 coins and plays the refused
 * clip.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 21: player upgrades (heart, shield, power, power slot, delay, ammo) bought in the shop.</summary>
public class PlayerUpgradeTests : GameTest
{
	[Fact]
	public void TappedUpgradeRowsRaiseAndSaveLevelsUntilTheCapOrTheCoinsStopThem()
	{
		// The shield starts at level 5, so its row already shows MAX.
		PlayerPrefs.SetInt("SHIELDLEVEL", 5);
		BallUpgradeTests.ShopScene(1000);
		Add<BuyBallNotification>().button = new VALVIVEXButton[0];
		Resources.Register("UpgradeShopItem", BallUpgradeTests.Row("UpgradeShopItem", "UpgradeRowTabbed"));
		var shop = Add<BuyUtillityNotification>();
		shop.button = new VALVIVEXButton[0];
		shop.window = Add<UI_window>();
		shop.window.menuText = Add<TextMesh>();
		var cam = new GameObject("ShopCam");
		cam.SetActive(false);
		shop.scroll = cam.AddComponent<Scroll>();
		shop.OnAppear();
		Run(0.1f);
		var rows = Object.FindObjectsOfType(typeof(BallShopTabItem)).Cast<BallShopTabItem>().ToList();
		// The shop is expected to build six rows from the registered UpgradeShopItem object.
		Assert.Equal(6, rows.Count);
		System.Action<int, int> buy = (index, coinsLeft) => {
			rows.Single(r => r.indexItem == index).buyBT.notifyOnRelease();
			Assert.Equal(coinsLeft, UserData.Instance().GetCoins());
			Assert.Equal(coinsLeft, PlayerPrefs.GetInt("COIN"));
		};

		buy(3, 900);	// heart
		Assert.Equal(1, PlayerPrefs.GetInt("HEARTLEVEL"));
		// A heart takes effect at once: life becomes the start life plus one.
		Assert.Equal(Control.startLife + 1, Control.life);
		buy(5, 800);	// power slot
		buy(7, 300);	// kick delay, 500
		buy(8, 200);	// ammo
		buy(2, 100);	// kick power
		Assert.Equal(1, PlayerPrefs.GetInt("POWERSLOT"));
		Assert.Equal(1, PlayerPrefs.GetInt("DELAYLEVEL"));
		Assert.Equal(1, PlayerPrefs.GetInt("AMMOLEVEL"));
		Assert.Equal(1, PlayerPrefs.GetInt("POWERLEVEL"));
		// After one power-slot purchase, the row's progress text reads 2/5.
		Assert.Equal("2/5", rows.Single(r => r.indexItem == 5).textProcess.text);

		var delay = rows.Single(r => r.indexItem == 7);
		Assert.Equal("2000", delay.textPrice.text);
		// 100 coins left cannot pay 2000, so the coins and DELAYLEVEL stay as they were.
		buy(7, 100);	// 2000 wanted: refused
		Assert.Equal(1, PlayerPrefs.GetInt("DELAYLEVEL"));
		var shield = rows.Single(r => r.indexItem == 4);
		Assert.Equal("MAX", shield.textPrice.text);
		buy(4, 100);	// at the cap: refused
		Assert.Equal(5, PlayerPrefs.GetInt("SHIELDLEVEL"));
		Assert.Equal("refused", MainAudioSource.mainAudioSource.clip.name);
		Run(0.1f);
	}
}
