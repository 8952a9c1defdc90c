/*
 * Drives the ball and shield style shops through their buy buttons and checks the coins, the saved
 * unlock and equip keys, the button captions and the equipped ball texture. Rows come from Row:
 * either registered as the prefabs the menus spawn on OnAppear, or placed by OlderRow into the
 * first slot of the older item shop. The coins chain through the first test. 6000 less 4000 leaves
 * 2000, which is too little for the 5000 ball style. The 2000 helmet then brings the coins to 0,
 * which refuses the 1000 shield.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 22: ball and shield styles bought and equipped in the shop.</summary>
public class StyleTests : GameTest
{
	[Fact]
	public void TappedStyleRowsBuyThenEquipAndRefuseWithoutCoins()
	{
		BallUpgradeTests.ShopScene(6000);
		Add<PriceCountManager>();
		var decorate = Add<DecorateManager>();
		// Fifteen textures named ball_dec_0 to ball_dec_14 are loaded, so equipping style 3 can
		// show ball_dec_3.
		decorate.ballShopTextures = Enumerable.Range(0, 15).Select(i => (Texture)Resources.Load("ball_dec_" + i, typeof(Texture2D))).ToArray();
		var ball = new GameObject("Ball");
		ball.SetActive(false);	// waiting in the cannon
		ball.AddComponent<MeshRenderer>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Ball>().ballType = BallType.NORMAL;
		Add<ControlCannon>().ball = ball;
		Resources.Register("ShopBallDec", Row("StyleRowTabbed"));
		Resources.Register("ShopShieldDec", Row("StyleRowTabbed"));
		var balls = Menu<BuyDecorateballNotification>(26);
		var shields = Menu<BuyShieldDecorateNotification>(16);
		balls.OnAppear();
		shields.OnAppear();
		Run(0.1f);
		var rows = Object.FindObjectsOfType(typeof(ShopTabItem)).Cast<ShopTabItem>().ToList();
		// Single throws unless exactly one spawned row matches both menu and index, so a missing
		// or doubled row fails here.
		System.Func<VALVIVEXMenuShop, int, ShopTabItem> row = (menu, index) => rows.Single(r => r.menuShop == menu && r.indexItem == index);

		var teflon = row(balls, 3);
		Assert.Equal("BUY", teflon.buyText.text);
		teflon.buyBT.notifyOnRelease();	// 4000
		Assert.Equal(2000, PlayerPrefs.GetInt("COIN"));
		Assert.Equal(1, PlayerPrefs.GetInt("BALLSTYLEUNLOCK03"));
		Assert.Equal("USE", teflon.buyText.text);
		teflon.buyBT.notifyOnRelease();	// equip
		Assert.Equal(3, PlayerPrefs.GetInt("BALLSTYLE"));
		Assert.Equal("ball_dec_3", ball.renderer.material.mainTexture.name);
		Assert.Equal("USED", teflon.buyText.text);
		// Once style 3 is equipped, the row with index -1 offers USE.
		Assert.Equal("USE", row(balls, -1).buyText.text);
		row(balls, 2).buyBT.notifyOnRelease();	// 5000 wanted
		Assert.Equal(0, PlayerPrefs.GetInt("BALLSTYLEUNLOCK02"));
		// A refused buy plays the refused clip and writes no unlock key.
		Assert.Equal("refused", MainAudioSource.mainAudioSource.clip.name);

		var helmet = row(shields, 1);
		helmet.buyBT.notifyOnRelease();	// 2000, all the coins left
		Assert.Equal(0, UserData.Instance().GetCoins());
		Assert.Equal(1, PlayerPrefs.GetInt("SHIELDSTYLEUNLOCK01"));
		helmet.buyBT.notifyOnRelease();	// equip
		Assert.Equal(1, PlayerPrefs.GetInt("SHIELDSTYLE"));
		Assert.Equal("USED", helmet.buyText.text);
		row(shields, 0).buyBT.notifyOnRelease();	// 1000 wanted
		Assert.Equal(0, PlayerPrefs.GetInt("SHIELDSTYLEUNLOCK00"));
		Assert.Equal("BUY", row(shields, 0).buyText.text);

		// The older style shop's rows are set in the scene: with no coins left, a tap unlocks and the next equips.
		var visor = OlderRow(ShopType.SHIELDDEC, 2);
		Run(0.1f);
		visor.buyBT.notifyOnRelease();
		Assert.Equal(1, PlayerPrefs.GetInt("SHIELDSTYLEUNLOCK02"));
		visor.buyBT.notifyOnRelease();	// equip
		Assert.Equal(2, PlayerPrefs.GetInt("SHIELDSTYLE"));
		Assert.Equal("USED", visor.buyText.text);
		Run(0.1f);
	}

	[Fact]
	public void TheOlderStyleShopEquipsABallWhileTheCannonHasNone()
	{
		BallUpgradeTests.ShopScene(0);
		var ball = new GameObject("Ball") { tag = "Ball" };
		ball.AddComponent<Rigidbody>();
		Add<ControlCannon>().ball = ball;
		var pirate = OlderRow(ShopType.BALLDEC, 0);
		Run(0.1f);
		Object.Destroy(ball);	// the round's end clears the balls: none loaded
		Run(0.1f);
		pirate.buyBT.notifyOnRelease();	// unlock
		pirate.buyBT.notifyOnRelease();	// equip
		// NoErrors checks that equipping went through without errors while the cannon's ball was
		// destroyed.
		NoErrors();
		// The default of -1 tells a saved 0 apart from a key that was never written.
		Assert.Equal(0, PlayerPrefs.GetInt("BALLSTYLE", -1));
		Assert.Equal("USED", pirate.buyText.text);
	}

	// A row of the older style shop, whose rows are set in the scene.
	static ShopTabItem OlderRow(ShopType type, int index)
	{
		var items = Menu<BuyItemNotification>(1);
		var row = Row("ItemRowTabbed").GetComponent<ShopTabItem>();
		row.menuShop = items;
		row.shopType = type;
		row.indexItem = index;
		items.shopItem[0] = row;
		return row;
	}

	static T Menu<T>(int rows) where T : VALVIVEXMenuShop
	{
		var menu = Add<T>();
		menu.button = new VALVIVEXButton[0];
		var window = Add<UI_window>();
		window.menuText = Add<TextMesh>();
		// GetField finds public fields only; for a wrong name it returns null, and SetValue then
		// throws, so the test fails during setup.
		typeof(T).GetField("window").SetValue(menu, window);
		// The slots start as nulls, sized by the caller: 26 for balls, 16 for shields and 1 for
		// the older shop.
		typeof(T).GetField("shopItem").SetValue(menu, new ShopTabItem[rows]);
		return menu;
	}

	// The ShopBallDec/ShopShieldDec prefab: a style row whose buy item's release notification
	// reaches the row's Tabbed.
	static GameObject Row(string notification)
	{
		var root = new GameObject("StyleRow");
		// The row stays inactive until every field is wired, so its start-up code sees its
		// children and its button.
		root.SetActive(false);
		var row = root.AddComponent<ShopTabItem>();
		row.sprite = Child<VALVIVEXSprite>(root);
		row.ballMatt = Child<MeshRenderer>(root);
		row.textDiscription = Child<TextMesh>(root);
		row.textPrice = Child<TextMesh>(root);
		row.buyText = Child<TextMesh>(root);
		var button = ShopTests.TabItem(root, notification, "Tabbed");
		row.buyBT = button.GetComponent<VALVIVEXMenuItem>();
		row.button = new[] { button };
		root.SetActive(true);
		return root;
	}
}
