/*
 * Checks that touches on a VALVIVEXMenuItem reach a VALVIVEXButton and a VALVIVEXMenu that listen
 * for the same notification names. It also checks that an item started inactive is drawn dimmed.
 * Each Touch call sets one touch and runs one engine frame, so a touch sequence spans several
 * frames. Hits counts the exact log line that each routed press is expected to write.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 6: a touched VALVIVEXMenuItem posts through VALVIVEXNotificationCenter to its observers.</summary>
public class MenuRoutingTests : GameTest
{
	[Fact]
	public void TouchOnItemReachesObservingButtonAndMenuByName()
	{
		// The camera sits 10 units behind the origin, which puts the face at x = 3 around screen
		// point (672, 320), as the comment below states.
		Add<Camera>("Cam_gui").transform.position = new Vector3(0f, 0f, -10f);
		var face = new GameObject("face");
		face.AddComponent<MeshFilter>();
		face.AddComponent<MeshRenderer>();
		var sprite = face.AddComponent<VALVIVEXSprite>();
		face.transform.position = new Vector3(3f, 0f, 0f); // 2 x 2 units around screen point (672, 320)
		face.transform.localScale = new Vector3(2f, 2f, 1f);
		var itemObject = new GameObject("item");
		// Components on an inactive object start only when it is activated, so the sprite and
		// notification names are set before the item starts.
		itemObject.SetActive(false);
		var item = itemObject.AddComponent<VALVIVEXMenuItem>();
		item.normalSprite = sprite;
		item.onClickNotification = "Press";
		item.onReleaseNotification = "Close";
		itemObject.SetActive(true);

		var button = Add<VALVIVEXButton>("button"); // press: its own OnHit
		button.onClickNotification = "Press";
		button.onReleaseNotification = "Close";
		button.onReleaseEventName = "OnDisappear"; // release: the menu's handler
		var menu = Add<VALVIVEXMenu>("menu");
		menu.button = new[] { button };
		menu.SetAppear(true);

		// The touch begins on the item, moves off and ends off it: the press is counted, but no
		// release reaches the menu.
		Touch(0, 672f, 320f, TouchPhase.Began);
		Touch(0, 100f, 100f, TouchPhase.Moved);
		Touch(0, 100f, 100f, TouchPhase.Ended); // lifted off the item: no release
		Assert.Equal(1, Hits());
		Assert.True(menu.isAppear);

		// Both points lie on the item, so the press and the release route: Hits becomes 2 and the
		// release hides the menu through OnDisappear.
		Touch(1, 650f, 300f, TouchPhase.Began);
		Touch(1, 700f, 340f, TouchPhase.Ended);
		Assert.Equal(2, Hits());
		Assert.False(menu.isAppear);
		Assert.False(menu.gameObject.active);

		Object.Destroy(button.gameObject); // its observers go with it
		// Unity destroys objects at the end of a frame, so a frame runs before the item is touched
		// again.
		EngineLoop.Frame();
		Touch(2, 672f, 320f, TouchPhase.Began);
		Touch(2, 672f, 320f, TouchPhase.Ended);
		Assert.Equal(2, Hits());
		NoErrors();
	}

	[Fact]
	public void AnItemStartedOffWithoutASelectedSpriteIsDimmed()
	{
		Add<Camera>("Cam_gui");
		var itemObject = new GameObject("item");
		itemObject.SetActive(false);
		var item = itemObject.AddComponent<VALVIVEXMenuItem>();
		item.normalSprite = Child<VALVIVEXSprite>(itemObject, "face");
		// The item is switched off before it starts; after 0.1 s its sprite has alpha 0.5 and is
		// still visible.
		item.buttonActive = false;
		itemObject.SetActive(true);
		Run(0.1f);
		Assert.Equal(0.5f, item.normalSprite.color.a);
		Assert.True(item.normalSprite.visible);
	}

	internal static void Touch(int finger, float x, float y, TouchPhase phase)
	{
		// It is internal so that other test classes can reuse it.
		Input.SetTouches(new Touch(finger, new Vector2(x, y), Vector2.zero, phase));
		EngineLoop.Frame();
	}

	static int Hits()
	{
		return EngineLoop.Log.Count(line => line == "Log: touch VALVIVEXMenu button");
	}
}
