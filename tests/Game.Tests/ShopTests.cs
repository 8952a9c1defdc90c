/*
 * Tests the shop flow. It opens the shop and counts the goods 450 coins can buy, switches to the
 * item tab and back, and then lets a hint popup open the item tab from the title screen. Every
 * panel is built inactive, wired, then activated. The ShopTabItem prefab is registered so the item
 * tab can create its rows. Tab finds a button by its handler and fires its menu item's release,
 * which the menu's button routes to that handler.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 19: shop browsing, its tabs, the affordable counts and the hint popup opening a tab.</summary>
public class ShopTests : GameTest
{
	[Fact]
	public void ShopCountsAffordableGoodsSwitchesTabsAndAHintOpensItsTab()
	{
		// This coin amount fixes every affordable count checked below.
		PlayerPrefs.SetInt("COIN", 450);
		Add<UserData>().LoadCoinsData();
		var bank = Add<SoundBank>();
		bank.audioSource = bank.gameObject.AddComponent<AudioSource>();
		bank.sound = new AudioClip[40];
		Add<AudioSource>("MainAudio").gameObject.AddComponent<MainAudioSource>();
		Add<PriceCountManager>();
		Add<Camera>("Cam_gui").gameObject.AddComponent<UICam>();
		var clipCam = Inactive("ClipCam", null);
		var clip = clipCam.AddComponent<Clip>();
		clip.textLog = Child<TextMesh>(clipCam);
		clipCam.AddComponent<Camera>();
		clipCam.SetActive(true);
		// The shop spawns its item rows from this registered prefab, so Rows can count them.
		Resources.Register("ShopTabItem", Row());
		var title = Title();
		var shop = Shop();
		Run(0.1f);
		title.gameObject.SetActive(false);	// the title screen is left for play

		shop.OnAppear();
		// 0.6 s lets the shop's opening transition finish before its texts are read.
		Run(0.6f);
		Assert.Equal("450", shop.coinText.text);
		// balls: the duration and radius rows of all six powers the ball shop sells, shotgun too
		Assert.Equal(new[] { "4", "5", "12", "0", "0" }, new[] { shop.bItem, shop.bPlayerUpgrade, shop.bBallUpgrade, shop.bBallDec, shop.bShieldDec }.Select(t => t.Text));
		// Opening the item tab hides the default panel, shows the back button and shop camera, and
		// creates five ITEM rows.
		Tab(shop, "ItemBtn");
		Assert.False(shop.defaultShopNotification.active);
		Assert.True(shop.backButton.gameObject.active, "back");
		Assert.True(shop.shopCam.active, "cam");
		Assert.Equal(5, Rows().Length);
		Tab(shop, "BackBtn");
		Run(0.6f);
		Assert.True(shop.defaultShopNotification.active, "default");
		Assert.Empty(Rows());

		var hint = Hint();
		// Searches seeds 0 to 999 for the first one whose draw of Random.Range(0, 15) is below 5.
		// Setting Random.seed to it again afterwards rewinds the generator, so the hint's own draw
		// repeats that value.
		Random.seed = Enumerable.Range(0, 1000).First(s => { Random.seed = s; return Random.Range(0, 15) < 5; });
		hint.gameObject.SetActive(true);	// an item hint: ids 5 to 9
		Assert.Equal("GET ITEMS", hint.textButton.text);
		// While the hint shows, the clip camera stays disabled.
		Assert.False(clip.camera.enabled);
		Run(0.5f);
		Tab(hint, "GoToTabbed");
		Run(1f);
		Assert.True(title.gameObject.active, "title");
		Assert.Equal("21", title.fg_buyableCount.Text);	// 4 + 5 + 12 + 0 + 0, as in the shop
		Assert.False(shop.defaultShopNotification.active);
		Assert.Equal(5, Rows().Length);
		// Going to the tab destroys the hint and clears Control.hintShow.
		Assert.True(hint == null);
		Assert.False(Control.hintShow);
	}

	static ShopTabItem[] Rows()
	{
		// Only ITEM rows are counted, so rows of any other shop type don't affect the checks.
		return Object.FindObjectsOfType(typeof(ShopTabItem)).Cast<ShopTabItem>().Where(r => r.shopType == ShopType.ITEM).ToArray();
	}

	// Taps a tab of the menu: an item posts its release notification, the menu's button routes it.
	static void Tab(VALVIVEXMenu menu, string handler)
	{
		// Single throws unless exactly one button has this handler, so a misnamed tab fails
		// loudly.
		menu.button.Single(b => b.onReleaseEventName == handler).GetComponent<VALVIVEXMenuItem>().notifyOnRelease();
	}

	static VALVIVEXButton[] Tabs(GameObject parent, params string[] handlers)
	{
		// Each notification is named after its parent plus the handler, which keeps the names of
		// different menus apart.
		return handlers.Select(h => TabItem(parent, parent.name + h, h)).ToArray();
	}

	// A tappable item (collider, menu item) whose release notification its own button routes to handler.
	internal static VALVIVEXButton TabItem(GameObject parent, string notification, string handler)
	{
		// Child adds a child with a BoxCollider. The menu item keeps that collider as the area a
		// tap must hit.
		var go = Child<BoxCollider>(parent).gameObject;
		var item = go.AddComponent<VALVIVEXMenuItem>();
		item.collider = (BoxCollider)go.collider;
		item.onReleaseNotification = notification;
		var button = go.AddComponent<VALVIVEXButton>();
		button.onClickNotification = "";
		button.onReleaseNotification = notification;
		button.onReleaseEventName = handler;
		return button;
	}

	static TitleMenuNotification Title()
	{
		var root = Inactive("Title", null);
		var title = root.AddComponent<TitleMenuNotification>();
		title.button = new VALVIVEXButton[0];
		title.fg_buyableCount = Child<fgSpriteTextMesh>(root);
		// One child object fills all seven title fields, because they are only shown and hidden
		// here.
		title.startButtonMove = title.logo = title.smoke = title.main = title.collect = title.shop = title.difficulty = Child<Transform>(root).gameObject;
		// One panel serves all four notifications the title can open.
		title.shopNotification = title.ingameNotification = title.selectModeNotification = title.collectNotification = Panel<VALVIVEXMenu>();
		root.SetActive(true);
		return title;
	}

	static ShopNotification Shop()
	{
		var window = Inactive("Window", null);
		var ui = window.AddComponent<UI_window>();
		ui.menuText = Child<TextMesh>(window);
		ui.ms_Exit = Child<UI_WindowExitButton>(window);
		ui.ms_Exit.onClickNotification = ui.ms_Exit.onReleaseNotification = "";
		ui.bgBackground = Child<BGMultiply>(window);
		window.SetActive(true);
		var root = Inactive("Shop", null);
		var shop = root.AddComponent<ShopNotification>();
		shop.window = ui;
		shop.button = Tabs(root, "ItemBtn", "BackBtn");
		shop.defaultShopNotification = Child<Transform>(root).gameObject;
		shop.renderTexture = Child<Transform>(root).gameObject;
		shop.maskShop = Child<Transform>(root).gameObject;
		shop.shopCam = Child<Transform>(root).gameObject;
		shop.coinText = Child<TextMesh>(root);
		shop.bItem = Child<fgSpriteTextMesh>(root);
		shop.bPlayerUpgrade = Child<fgSpriteTextMesh>(root);
		shop.bBallUpgrade = Child<fgSpriteTextMesh>(root);
		shop.bBallDec = Child<fgSpriteTextMesh>(root);
		shop.bShieldDec = Child<fgSpriteTextMesh>(root);
		// The back button and the start item each get a separate tab item, so neither is shared.
		shop.backButton = Tabs(root, "None")[0].GetComponent<VALVIVEXMenuItem>();
		shop.startMenuItem = Tabs(root, "None")[0].GetComponent<VALVIVEXMenuItem>();
		shop.buyBallNotification = Panel<BuyBallNotification>();
		shop.buyBallNotification.window = ui;
		shop.buyCoinNotification = Panel<BuyCoinsNotification>();
		shop.buyCoinNotification.window = ui;
		shop.buyCoinNotification.restorePurchasedBtn = new GameObject("Restore");
		shop.buyDecorateballNotification = Panel<BuyDecorateballNotification>();
		shop.buyDecorateballNotification.window = ui;
		shop.buyDecorateshieldNotification = Panel<BuyShieldDecorateNotification>();
		shop.buyDecorateshieldNotification.window = ui;
		shop.buyUtillityballNotification = Panel<BuyUtillityNotification>();
		shop.buyUtillityballNotification.window = ui;
		shop.buyUtillityballNotification.scroll = Inactive("ShopScroll", null).AddComponent<Scroll>();
		shop.buyConsumeableNotification = Panel<ConsumeableMenuNotification>();
		root.SetActive(true);
		return shop;
	}

	static Hint Hint()
	{
		var root = Inactive("Hint", null);
		var hint = root.AddComponent<Hint>();
		hint.button = Tabs(root, "GoToTabbed");
		hint.sprite = Child<VALVIVEXSprite>(root);
		hint.textDescription = Child<fgSpriteTextMesh>(root);
		hint.textButton = Child<TextMesh>(root);
		hint.bgm = Child<BGMultiply>(root);
		hint.bgm.mRender = hint.bgm.gameObject.AddComponent<MeshRenderer>();
		hint.close_ui = Tabs(root, "ExitHintTabbed")[0].GetComponent<VALVIVEXMenuItem>();
		return hint;
	}

	static T Panel<T>() where T : VALVIVEXMenu
	{
		// Each panel gets an empty button array, so it routes no taps.
		var panel = Add<T>();
		panel.button = new VALVIVEXButton[0];
		return panel;
	}

	// The ShopTabItem prefab: a shop row whose buy item reaches the row's Tabbed.
	static GameObject Row()
	{
		// The prefab is built inactive and only activated once fully wired.
		var root = Inactive("ShopTabItem", null);
		var row = root.AddComponent<ShopTabItem>();
		row.sprite = Child<VALVIVEXSprite>(root);
		row.textDiscription = Child<TextMesh>(root);
		row.textPrice = Child<TextMesh>(root);
		row.itemCount = Child<fgSpriteTextMesh>(root);
		row.button = Tabs(root, "Tabbed");
		row.buyBT = row.button[0].GetComponent<VALVIVEXMenuItem>();
		root.SetActive(true);
		return root;
	}

	static GameObject Inactive(string name, GameObject parent)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		// Components added to an inactive object don't run Awake or OnEnable until it is
		// activated, so callers can set fields first.
		go.SetActive(false);
		return go;
	}
}
