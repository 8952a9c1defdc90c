using System.Linq;
using UnityEngine;
using Xunit;

public class CollectibleTests : GameTest
{
	static T Child<T>(Transform parent, string name) where T : Component
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		if (typeof(T) == typeof(VALVIVEXSprite)) { g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>(); }
		return g.AddComponent<T>();
	}

	// Builds an inactive object, lets fill set it up, then registers it as a prefab or switches it on.
	static GameObject Make(string name, System.Action<GameObject> fill, bool prefab)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		fill(g);
		if (prefab) Resources.Register(name, g);
		g.SetActive(true);
		return g;
	}

	static CollectibleBox Box()
	{
		return Make("CollectibleBox", g => {
			var box = g.AddComponent<CollectibleBox>();
			box.bCollider = g.AddComponent<BoxCollider>();
			box.spinGroup = new GameObject("spin").transform;
			box.animate = g.AddComponent<Animation>();
		}, false).GetComponent<CollectibleBox>();
	}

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
		Make("Sound", g => {
			var source = g.AddComponent<AudioSource>();
			g.AddComponent<MainAudioSource>();
			var bank = g.AddComponent<SoundBank>();
			bank.sound = new AudioClip[60];
			bank.audioSource = source;
		}, false);
		Make("CollectibleItem", g => {
			var item = g.AddComponent<CollectibleItem>();
			item.ballLight = new GameObject("light").transform;
			item.ballLight.parent = g.transform;
			item.moveGroup = Child<Transform>(g.transform, "move").gameObject;
			item.sprite = Child<VALVIVEXSprite>(g.transform, "sprite");
		}, true);
		Make("GotCollectible", g => {
			var got = g.AddComponent<GotCollectible>();
			got.sprite = Child<VALVIVEXSprite>(g.transform, "sprite");
			got.text = Child<fgSpriteTextMesh>(g.transform, "text");
		}, true);
		Make("CollectButton", g => {
			var b = g.AddComponent<CollectibleButton>();
			b.collectibleSprite = Child<VALVIVEXSprite>(g.transform, "sprite");
			b.count = Child<TextMesh>(g.transform, "count");
			b.nameText = Child<fgSpriteTextMesh>(g.transform, "name");
		}, true);

		// Two boxes dropped by enemies; a hit before the box is ready, or by a mini ball, opens nothing.
		var boxes = new[] { Box(), Box() };
		Run(0.02f);
		boxes[0].gameObject.SendMessage("OnTriggerEnter", Ball("Ball"));
		Run(0.5f);
		boxes[1].gameObject.SendMessage("OnTriggerEnter", Ball("MiniBall(Clone)"));
		Run(0.1f);
		Assert.Empty(Object.FindObjectsOfType(typeof(CollectibleItem)));
		foreach (var box in boxes) box.gameObject.SendMessage("OnTriggerEnter", Ball("Ball"));
		Run(0.3f);
		var banners = Object.FindObjectsOfType(typeof(GotCollectible)).Cast<GotCollectible>().Select(b => b.text.Text).ToList();
		Assert.Equal(2, banners.Count);
		Run(4f);
		Assert.Empty(Object.FindObjectsOfType(typeof(CollectibleBox)));
		Assert.Empty(Object.FindObjectsOfType(typeof(CollectibleItem)));
		var owned = Enumerable.Range(0, 45).Where(i => UserData.Instance().GetCollectible(i) > 0).ToList();
		Assert.Equal(2, owned.Sum(i => UserData.Instance().GetCollectible(i)));
		Assert.Equal(2, Control.collectibleCount);
		Assert.True(owned.All(i => i < 15));   // normal mode draws the first fifteen
		Assert.True(owned.All(i => banners.Contains((string)DecorateManager.instance.GetCollectibleName(i))));

		// The gallery, opened from the title menu.
		var menu = Make("Collectibles", g => {
			var m = g.AddComponent<CollectibleMenuNotification>();
			m.button = new VALVIVEXButton[0];
			m.window = Child<UI_window>(g.transform, "window");
			m.window.menuText = Child<TextMesh>(m.window.transform, "title");
			m.window.ms_Exit = Child<UI_WindowExitButton>(m.window.transform, "exit");
			m.window.ms_Exit.onClickNotification = m.window.ms_Exit.onReleaseNotification = "";
			m.window.bgBackground = Child<BGMultiply>(m.window.transform, "bg");
			m.renderTexture = Child<CollectibleRenderTexture>(g.transform, "render").gameObject;
			m.shopCam = Child<Camera>(g.transform, "cam").gameObject;
			m.scrollGroup = new GameObject("group");
			m.scroll = Child<Scroll>(g.transform, "scroll");
			m.scroll.bound = new Boundary();
			m.bgMultiply = Child<BGMultiply>(g.transform, "bgm");
		}, false).GetComponent<CollectibleMenuNotification>();
		Add<InputManager>();
		menu.OnAppear();
		Run(1f);
		var buttons = Object.FindObjectsOfType(typeof(CollectibleButton)).Cast<CollectibleButton>().ToList();
		Assert.Equal(45, buttons.Count);
		Assert.True(buttons.All(b => b.transform.parent.parent == menu.scrollGroup.transform));
		Assert.Equal("COLLECTIBLES", menu.window.menuText.text);
		foreach (var b in buttons)
		{
			int count = UserData.Instance().GetCollectible(b.index);
			Assert.Equal(count > 0 ? count.ToString() : "", b.count.text);
			if (count > 0) Assert.Equal(DecorateManager.instance.GetCollectibleName(b.index), b.nameText.Text);
		}
	}
}
