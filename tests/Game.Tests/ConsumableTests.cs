/*
 * Tests consumables from purchase to use. The item shop, built from the registered ShopTabItem
 * row, sells five items, and buying first aid and C4 from 1300 coins leaves 100, too few for the
 * poison cloud. The slot bar is then wired with five buttons, count texts and items. Heal adds a
 * life and starts a cooldown, Acid with none owned does nothing, and Bomb spends the last C4,
 * spawns a blast effect that scales out, leaves nine blast forces and recovers its button after
 * the cooldown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 23: consumables bought in the item shop and used from the slot bar in play.</summary>
public class ConsumableTests : GameTest
{
	[Fact]
	public void ItemsBoughtWithCoinsAreSpentFromTheSlotBarInPlay()
	{
		// 1300 = 800 + 400 + 100, so the third purchase, costing 400, is 300 short.
		BallUpgradeTests.ShopScene(1300);
		Add<Camera>("Cam_gui");
		Add<UI_window>().menuText = Add<TextMesh>();
		Resources.Register("ShopTabItem", Row());
		var shop = Add<ConsumeableMenuNotification>();
		shop.button = new VALVIVEXButton[0];
		shop.OnAppear();
		Run(0.1f);
		// Sorted by index because FindObjectsOfType promises no order.
		var rows = Object.FindObjectsOfType(typeof(ShopTabItem)).Cast<ShopTabItem>().OrderBy(r => r.indexItem).ToArray();
		Assert.Equal(new[] { 800, 400, 400, 400, 400 }, rows.Select(r => r.price));
		rows[0].buyBT.notifyOnRelease();	// first aid, 800
		rows[1].buyBT.notifyOnRelease();	// C4, 400
		rows[2].buyBT.notifyOnRelease();	// poison cloud: 100 coins left, refused
		Assert.Equal(100, PlayerPrefs.GetInt("COIN"));
		Assert.Equal(new[] { 1, 1, 0 }, new[] { "HEAL", "BOMB", "ACID" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("1", rows[0].itemCount.Text);
		Assert.Equal("0", rows[2].itemCount.Text);
		Assert.Equal("refused", MainAudioSource.mainAudioSource.clip.name);

		// In play: the slot bar with its five buttons and the caption.
		var fx = new GameObject("BallFx");
		// The effect prefab is wired while inactive, then registered so the bomb can instantiate
		// it.
		fx.SetActive(false);
		fx.AddComponent<MeshRenderer>();
		fx.AddComponent<BallFx>().meshRenderer = fx.GetComponent<MeshRenderer>();
		fx.SetActive(true);
		Resources.Register("BallFx", fx);
		var caption = Add<ActivateText>();
		caption.txt = caption.gameObject.AddComponent<fgSpriteTextMesh>();
		caption.group = new GameObject("group");
		var bar = new GameObject("ItemSlot");
		bar.SetActive(false);
		var slot = bar.AddComponent<ItemSlotNotification>();
		string[] names = { "Heal", "Bomb", "Acid", "Thunder", "Slow" };
		slot.button = names.Select(n => Button(bar, n, n + "Tab")).ToArray();
		var texts = names.Select(n => Child<fgSpriteTextMesh>(bar)).ToArray();
		var items = names.Select(n => Item(n)).ToArray();
		slot.healCountText = texts[0]; slot.bombCountText = texts[1]; slot.acidCountText = texts[2];
		slot.thunderCountText = texts[3]; slot.slowCountText = texts[4];
		slot.healBtn = items[0]; slot.bombBtn = items[1]; slot.acidBtn = items[2];
		slot.thunderBtn = items[3]; slot.slowBtn = items[4];
		bar.SetActive(true);
		Control.gameState = "PLAY";
		// Starts at 2, so the heal's one added life reads as 3.
		Control.life = 2;
		Run(0.1f);
		Assert.Equal("1", texts[0].Text);

		Tap("Heal");
		Assert.Equal(3, Control.life);
		Assert.Equal("FIRST AID KIT", caption.txt.Text);
		Assert.False(slot.healBtn.buttonActive);	// 60 s cooldown
		Run(2f);
		Tap("Acid");	// none owned: nothing happens
		Tap("Bomb");
		Assert.Equal("C4", caption.txt.Text);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "HEAL", "BOMB", "ACID" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("0", texts[1].Text);
		Assert.NotNull(GameObject.Find("BallFx(Clone)"));
		Run(1.5f);
		Assert.Null(GameObject.Find("BallFx(Clone)"));	// scaled out and deleted
		Assert.Equal(9, Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "BlastForce(Clone)"));
		// Still 3: the bomb adds no life.
		Assert.Equal(3, Control.life);
		Assert.True(slot.bombBtn.buttonActive == false && slot.acidBtn.buttonActive);
		Run(10f);
		Assert.True(slot.bombBtn.buttonActive);	// cooldown over
	}

	// The ShopTabItem prefab: texts, icon, count and a buy item whose release reaches the row's Tabbed.
	static GameObject Row()
	{
		var root = new GameObject("ShopTabItem");
		root.SetActive(false);
		var row = root.AddComponent<ShopTabItem>();
		row.sprite = Child<VALVIVEXSprite>(root);
		row.textDiscription = Child<TextMesh>(root);
		row.textPrice = Child<TextMesh>(root);
		row.itemCount = Child<fgSpriteTextMesh>(root);
		// The buy item gets its own collider child and is wired to it, and its release sends
		// ItemRow, which the row's button turns into Tabbed.
		row.buyBT = Child<BoxCollider>(root).gameObject.AddComponent<VALVIVEXMenuItem>();
		row.buyBT.collider = row.buyBT.GetComponent<BoxCollider>();
		row.buyBT.onReleaseNotification = "ItemRow";
		row.button = new[] { Button(root, "ItemRow", "Tabbed") };
		root.SetActive(true);
		return root;
	}
}
