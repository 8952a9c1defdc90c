/*
 * Tests collectible boxes and the gallery. Box builds a box with its collider, spin group and
 * animation, and Ball builds a tagged ball collider with a chosen name. Two boxes are hit through
 * OnTriggerEnter: early hits and a mini ball open nothing, and the two opened boxes grant one
 * collectible each from the range the game mode selects, with banners carrying their names. The
 * gallery opened from the title menu then lists 45 buttons, showing counts and names only for
 * owned collectibles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectibleTests : GameTest
{
	static CollectibleBox Box()
	{
		return Make("CollectibleBox", g => {
			var box = g.AddComponent<CollectibleBox>();
			box.bCollider = g.AddComponent<BoxCollider>();
			box.spinGroup = new GameObject("spin").transform;
			box.animate = g.AddComponent<Animation>();
		}, false).GetComponent<CollectibleBox>();
	}

	/// <summary>
	/// The name matters: the fact passes "MiniBall(Clone)" to show that a ball with that name opens
	/// no box.
	/// </summary>
	static Collider Ball(string name)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		g.tag = "Ball";
		g.AddComponent<Ball>();
		return g.AddComponent<BoxCollider>();
	}

	[Fact]
	public void PickedUpCollectiblesShowInTheGallery()
	{
		Add<UserData>();
		Add<DecorateManager>();
		TutorialTests.Sound();
		Make("CollectibleItem", g => {
			var item = g.AddComponent<CollectibleItem>();
			item.ballLight = new GameObject("light").transform;
			item.ballLight.parent = g.transform;
			item.moveGroup = Child<Transform>(g, "move").gameObject;
			item.sprite = Child<VALVIVEXSprite>(g, "sprite");
		}, true);
		Make("GotCollectible", g => {
			var got = g.AddComponent<GotCollectible>();
			got.sprite = Child<VALVIVEXSprite>(g, "sprite");
			got.text = Child<fgSpriteTextMesh>(g, "text");
		}, true);
		Make("CollectButton", g => {
			var b = g.AddComponent<CollectibleButton>();
			b.collectibleSprite = Child<VALVIVEXSprite>(g, "sprite");
			b.count = Child<TextMesh>(g, "count");
			b.nameText = Child<fgSpriteTextMesh>(g, "name");
		}, true);

		// Two boxes dropped by enemies; a hit before the box is ready, or by a mini ball, opens nothing.
		var boxes = new[] { Box(), Box() };
		Run(0.02f);
		boxes[0].gameObject.SendMessage("OnTriggerEnter", Ball("Ball"));
		// The half-second wait puts the mini-ball hit after the box is ready, so only the ball's
		// name can explain why no item appears.
		Run(0.5f);
		boxes[1].gameObject.SendMessage("OnTriggerEnter", Ball("MiniBall(Clone)"));
		Run(0.1f);
		Assert.Empty(Object.FindObjectsOfType(typeof(CollectibleItem)));
		boxes[0].gameObject.SendMessage("OnTriggerEnter", Ball("Ball"));
		Run(0.3f);
		// Set only before the second hit, so the two draws come from different ranges, which the
		// index check below relies on.
		Control.gameMode = GameMode.HELL;                // the second box opens in a HELL run
		boxes[1].gameObject.SendMessage("OnTriggerEnter", Ball("Ball"));
		Run(0.3f);
		var banners = Object.FindObjectsOfType(typeof(GotCollectible)).Cast<GotCollectible>().Select(b => b.text.Text).ToList();
		Assert.Equal(2, banners.Count);
		Run(4f);
		Assert.Empty(Object.FindObjectsOfType(typeof(CollectibleBox)));
		Assert.Empty(Object.FindObjectsOfType(typeof(CollectibleItem)));
		// Scans all 45 slots. A sum of 2, with one index under 15 and one at 30 or above, means
		// each box granted exactly one item.
		var owned = Enumerable.Range(0, 45).Where(i => UserData.Instance().GetCollectible(i) > 0).ToList();
		Assert.Equal(2, owned.Sum(i => UserData.Instance().GetCollectible(i)));
		Assert.Equal(2, Control.collectibleCount);
		Assert.True(owned[0] < 15 && owned[1] >= 30);   // NORMAL draws the first fifteen, HELL the last
		Assert.True(owned.All(i => banners.Contains((string)DecorateManager.instance.GetCollectibleName(i))));

		// The gallery, opened from the title menu.
		var menu = Make("Collectibles", g => {
			var m = g.AddComponent<CollectibleMenuNotification>();
			m.button = new VALVIVEXButton[0];
			m.window = Child<UI_window>(g, "window");
			m.window.menuText = Child<TextMesh>(m.window.gameObject, "title");
			m.window.ms_Exit = Child<UI_WindowExitButton>(m.window.gameObject, "exit");
			m.window.ms_Exit.onClickNotification = m.window.ms_Exit.onReleaseNotification = "";
			m.window.bgBackground = Child<BGMultiply>(m.window.gameObject, "bg");
			m.renderTexture = Child<CollectibleRenderTexture>(g, "render").gameObject;
			m.shopCam = Child<Camera>(g, "cam").gameObject;
			m.scrollGroup = new GameObject("group");
			m.scroll = Child<Scroll>(g, "scroll");
			m.scroll.bound = new Boundary();
			m.bgMultiply = Child<BGMultiply>(g, "bgm");
		}, false).GetComponent<CollectibleMenuNotification>();
		Add<InputManager>();
		menu.OnAppear();
		Run(1f);
		var buttons = Object.FindObjectsOfType(typeof(CollectibleButton)).Cast<CollectibleButton>().ToList();
		Assert.Equal(45, buttons.Count);
		// Each button sits two levels below the scroll group, under its own parent.
		Assert.True(buttons.All(b => b.transform.parent.parent == menu.scrollGroup.transform));
		Assert.Equal("COLLECTIBLES", menu.window.menuText.text);
		foreach (var b in buttons)
		{
			int count = UserData.Instance().GetCollectible(b.index);
			// Unowned slots must show an empty count, and only owned ones are also checked for
			// their name.
			Assert.Equal(count > 0 ? count.ToString() : "", b.count.text);
			if (count > 0) Assert.Equal(DecorateManager.instance.GetCollectibleName(b.index), b.nameText.Text);
		}
	}
}
