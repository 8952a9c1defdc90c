using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 20: ball upgrades bought from the rows of the power-up shop.</summary>
public class BallUpgradeTests : GameTest
{
	[Fact]
	public void TappedRowsUpgradeAndUnlockBallsUntilTheCapOrTheCoinsStopThem()
	{
		PlayerPrefs.SetInt("COIN", 3600);
		Add<UserData>().LoadCoinsData();
		var bank = Add<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new AudioClip[40];
		bank.sound[35] = (AudioClip)Resources.Load("bought", typeof(AudioClip));
		bank.sound[36] = (AudioClip)Resources.Load("refused", typeof(AudioClip));
		Add<AudioSource>("MainAudio").gameObject.AddComponent<MainAudioSource>();
		Resources.Register("BallPowerShopItem", Row("BallRowTabbed"));
		var shop = Add<BuyBallNotification>();
		shop.button = new VALVIVEXButton[0];
		shop.window = Add<UI_window>();
		shop.window.menuText = Add<TextMesh>();
		shop.OnAppear();
		Run(0.1f);
		var rows = Object.FindObjectsOfType(typeof(BallShopTabItem)).Cast<BallShopTabItem>().ToArray();
		Assert.Equal(18, rows.Length);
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
		Assert.Equal(0, PlayerPrefs.GetInt("COIN"));
		Assert.Equal("200", iceArea.textPrice.text);
		Run(0.1f);
	}

	// The BallPowerShopItem prefab: a row with its sprites, texts, gauge and a buy item whose
	// release notification reaches the row's Tabbed.
	static GameObject Row(string notification)
	{
		var root = new GameObject("BallPowerShopItem");
		root.SetActive(false);
		var row = root.AddComponent<BallShopTabItem>();
		row.sprite = Sprite(root);
		row.upgradeTypeSprite = Sprite(root);
		row.powerSwitch = Sprite(root);
		row.textDiscription = Child<TextMesh>(root);
		row.textPrice = Child<TextMesh>(root);
		row.textProcess = Child<TextMesh>(root);
		row.gaugebg = Child<Transform>(root).gameObject;
		row.gaugeBar = Enumerable.Range(0, 5).Select(i => Child<Transform>(root).gameObject).ToArray();
		var buy = Child<BoxCollider>(root);
		row.buyButton = buy.gameObject;
		row.buyBT = buy.gameObject.AddComponent<VALVIVEXMenuItem>();
		row.buyBT.collider = buy;
		row.buyBT.onReleaseNotification = notification;
		var button = buy.gameObject.AddComponent<VALVIVEXButton>();
		button.onClickNotification = "";
		button.onReleaseNotification = notification;
		button.onReleaseEventName = "Tabbed";
		row.button = new[] { button };
		root.SetActive(true);
		return root;
	}

	static T Child<T>(GameObject parent) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	static VALVIVEXSprite Sprite(GameObject parent)
	{
		var go = Child<MeshFilter>(parent).gameObject;
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<VALVIVEXSprite>();
	}
}
