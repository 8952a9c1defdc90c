/*
 * Exercises the older GUITexture screens: a back button, stage swiping and the arrow button, a
 * store item, the held camera-rotate button, the tablet font choice, the old coin shop and saved
 * objective progress. Each test builds its objects directly, feeds single touches through the
 * local Touch helper and checks scene loads, positions, textures and PlayerPrefs. Btn places a
 * GUI_Button subclass on a 100 x 50 pixel inset starting at a given x. TapAt touches (x, 10) with
 * a Began frame and then an Ended frame.
 */
using UnityEngine;
using Xunit;

public class OlderMenuTests : GameTest
{
	/// <summary>
	/// Only finger 0 is used. The caller gives the delta, so a Moved frame can report how far the
	/// touch went.
	/// </summary>
	static void Touch(TouchPhase phase, Vector2 position, Vector2 delta)
	{
		Input.SetTouches(new Touch(0, position, delta, phase));
		EngineLoop.Frame();
	}

	[Fact]
	public void TappedButtonLoadsItsSceneAndADragDoesNot()
	{
		var button = new GameObject("Back");
		// The inset covers pixels 0 to 100 across and 0 to 50 up, so (10, 10), (12, 10) and (40,
		// 10) all lie on the button.
		button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		button.AddComponent<GUI_StageBack>().goToScene = "SelectStage";
		EngineLoop.Frame();

		// A drag that starts on the button is no tap.
		Touch(TouchPhase.Began, new Vector2(10, 10), Vector2.zero);
		// The 30-pixel move turns the touch into a drag, so ending still on the button loads
		// nothing.
		Touch(TouchPhase.Moved, new Vector2(40, 10), new Vector2(30, 0));
		Touch(TouchPhase.Ended, new Vector2(40, 10), Vector2.zero);
		Assert.NotEqual("SelectStage", Application.loadedLevelName);

		Touch(TouchPhase.Began, new Vector2(10, 10), Vector2.zero);
		// A Began frame then an Ended frame, with no Moved frame between them, counts as a tap
		// even though the point shifts 2 pixels.
		Touch(TouchPhase.Ended, new Vector2(12, 10), Vector2.zero);
		Assert.Equal("SelectStage", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void StageSelectionSwipesMoveTheStages()
	{
		var stages = new GameObject("Stages");
		var control = Add<ControlStage>();
		control.stage = stages;
		control.comfortZone = 50;
		// A swipe must cover at least 100 pixels within 1 s to count; the test also sets a
		// 50-pixel comfort zone.
		control.minSwipeDist = 100;
		control.maxSwipeTime = 1;
		EngineLoop.Frame();

		Touch(TouchPhase.Began, new Vector2(500, 300), Vector2.zero);
		// This 200-pixel leftward move within one frame exceeds the 100-pixel minimum, and after
		// 1.1 s the stages rest at x = 1.
		Touch(TouchPhase.Moved, new Vector2(300, 305), new Vector2(-200, 5));
		Touch(TouchPhase.Ended, new Vector2(300, 305), Vector2.zero);
		Run(1.1f);
		Assert.Equal(1f, stages.transform.position.x, 3);

		// Too short a move is no swipe.
		Touch(TouchPhase.Began, new Vector2(500, 300), Vector2.zero);
		// A 50-pixel move is under the 100-pixel minimum, so the stages stay at x = 1.
		Touch(TouchPhase.Ended, new Vector2(450, 300), Vector2.zero);
		Run(1.1f);
		Assert.Equal(1f, stages.transform.position.x, 3);

		// The arrow button goes on from where the swipe left the stages, up to its bound.
		var arrow = Btn<GUI_SelectStageBtn>(800);
		arrow.target = stages.transform;
		arrow.goToPos = 1;
		arrow.minX = -3;
		arrow.maxX = 2;
		EngineLoop.Frame();
		TapAt(810);
		Run(1.1f);
		Assert.Equal(2f, stages.transform.position.x, 3);
		// A second step would go from 2 to 3, past maxX 2, so the position stays at 2.
		TapAt(810);
		Run(1.1f);
		Assert.Equal(2, ControlStage.currentPosition);
		Assert.Equal(2f, stages.transform.position.x, 3);
	}

	[Fact]
	public void TappedStoreItemShowsPressedAndADragDoesNot()
	{
		var item = new GameObject("Item") { tag = "StoreItem" }.AddComponent<StoreItemScr>();
		item.background = new Texture2D();
		item.background_press = new Texture2D();
		EngineLoop.Frame();
		// A Moved frame and an Ended frame with no Began frame are not a tap, so the plain
		// background stays.
		Touch(TouchPhase.Moved, new Vector2(60, 210), new Vector2(30, 0));
		Touch(TouchPhase.Ended, new Vector2(60, 210), Vector2.zero);
		Assert.Same(item.background, item.guiTexture.texture);
		// A Began frame and an Ended frame at the same point count as a tap and switch the item to
		// the pressed texture.
		Touch(TouchPhase.Began, new Vector2(60, 210), Vector2.zero);
		Touch(TouchPhase.Ended, new Vector2(60, 210), Vector2.zero);
		Assert.Same(item.background_press, item.guiTexture.texture);
		NoErrors();
	}

	[Fact]
	public void AReleasedRotateButtonLetsTheCameraCoastToAStop()
	{
		Control.gameState = "PLAY";
		var rotate = Btn<GUI_RotateCam>(0);
		rotate.action = GUI_Button.Action.HOLD;
		rotate.target = new GameObject("Camera");
		rotate.rotatePower = 0.25f;
		rotate.rotateLost = 0.1f;                      // the power is no multiple of the loss
		rotate.rotateMax = 90;
		EngineLoop.Frame();
		Touch(TouchPhase.Began, new Vector2(10, 10), Vector2.zero);
		Touch(TouchPhase.Stationary, new Vector2(10, 10), Vector2.zero);
		Touch(TouchPhase.Ended, new Vector2(10, 10), Vector2.zero);
		// Calling SetTouches with no touches clears input, so the following frames see the button
		// released.
		Input.SetTouches();
		Run(0.5f);
		float y = rotate.target.transform.eulerAngles.y;
		Assert.Equal(0.7f, y, 3);                      // held 0.25, then 0.25, 0.15 and 0.05 coasting
		EngineLoop.Frame();
		// One more frame leaves the angle unchanged, which shows the coasting has stopped rather
		// than slowed.
		Assert.Equal(y, rotate.target.transform.eulerAngles.y);
	}

	[Fact]
	public void ATabletWideScreenGetsTheTabletFont()
	{
		var label = new GameObject("Label");
		label.SetActive(false);
		label.AddComponent<GUIText>();
		var resize = label.AddComponent<GuiTextResize>();
		resize.fontIphone = new Font();
		resize.fontIphone4 = new Font();
		resize.fontIpad = new Font();
		label.SetActive(true);
		EngineLoop.Frame();                            // the screen is 960 wide
		Assert.Same(resize.fontIpad, label.guiText.font);
	}

	static T Btn<T>(float x) where T : GUI_Button
	{
		// Each object is named after its component type.
		var g = new GameObject(typeof(T).Name);
		g.AddComponent<GUITexture>().pixelInset = new Rect(x, 0, 100, 50);
		return g.AddComponent<T>();
	}

	static void TapAt(float x)
	{
		Touch(TouchPhase.Began, new Vector2(x, 10), Vector2.zero);
		Touch(TouchPhase.Ended, new Vector2(x, 10), Vector2.zero);
	}

	[Fact]
	public void OldShopSeedsCoinsAndSpendsThemOnItemsAndUpgrades()
	{
		Add<ControlMain>();                                          // first run: 10000 coins seeded
		var coins = Add<GUIText>("Coins").gameObject.AddComponent<ShowCoin>();
		var item = Btn<GUI_BuyItemButton>(200);
		item.prefKey = "Item3";
		item.price = 500;
		item.updateCoin = coins;
		item.priceText = Add<GUIText>();
		var upgrade = Btn<GUIBallUpgradeBtn>(0);
		upgrade.prefKey = "BallPower";
		upgrade.basePrice = 5000;
		upgrade.updateCoin = coins;
		upgrade.priceText = Add<GUIText>();
		upgrade.blackMask = Add<GUITexture>();
		EngineLoop.Frame();
		Assert.Equal("10000", coins.guiText.text);
		// The tap at 210 falls inside the item's inset from 200 to 300.
		TapAt(210);
		Assert.False(item.gameObject.active);
		Assert.Equal(1, PlayerPrefs.GetInt("Item3"));
		Assert.Equal(9500, PlayerPrefs.GetInt("Coin"));
		// 9500 minus the 5000 base price leaves 4500, and the next level's price text reads 10000.
		TapAt(10);
		Assert.Equal(1, PlayerPrefs.GetInt("BallPower"));
		Assert.Equal(4500, ControlMain.coin);
		Assert.Equal("4500", coins.guiText.text);
		Assert.Equal("10000", upgrade.priceText.text);
		TapAt(10);                                                   // level 2 costs 10000: refused
		Assert.Contains("Log: Can't buy item. not enough coin", EngineLoop.Log);
		Assert.Equal(1, upgrade.level);
		Assert.Equal(4500, PlayerPrefs.GetInt("Coin"));
		NoErrors();
	}

	[Fact]
	public void ObjectiveProgressIsKeptAtTheNextLaunch()
	{
		Add<ControlMain>();                                          // first run: objectives set up at level 1
		PlayerPrefs.SetInt("Objective01", 25);                       // the level's three objectives done
		PlayerPrefs.SetInt("Objective02", 10);
		PlayerPrefs.SetInt("Objective03", 1);
		var check = Add<GUIText>("ObjectiveCheck").gameObject.AddComponent<ObjectiveCheck>();
		check.coinBounsText = Add<GUIText>();
		EngineLoop.Frame();
		// With all three saved objective values met, the check raises the saved level from 1 to 2
		// in one frame.
		Assert.Equal(2, PlayerPrefs.GetInt("ObjectiveLevel"));
		Restart();
		Add<ControlMain>();                                          // the next launch
		Assert.Equal(2, PlayerPrefs.GetInt("ObjectiveLevel"));
		// The second launch keeps both the level and the objective progress instead of seeding
		// them again.
		Assert.Equal(25, PlayerPrefs.GetInt("Objective01"));
		NoErrors();
	}
}
