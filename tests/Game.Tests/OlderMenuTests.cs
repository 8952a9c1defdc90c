using UnityEngine;
using Xunit;

public class OlderMenuTests : GameTest
{
	static void Touch(TouchPhase phase, Vector2 position, Vector2 delta)
	{
		Input.SetTouches(new Touch(0, position, delta, phase));
		EngineLoop.Frame();
	}

	[Fact]
	public void TappedButtonLoadsItsSceneAndADragDoesNot()
	{
		var button = new GameObject("Back");
		button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 50);
		button.AddComponent<GUI_StageBack>().goToScene = "SelectStage";
		EngineLoop.Frame();

		// A drag that starts on the button is no tap.
		Touch(TouchPhase.Began, new Vector2(10, 10), Vector2.zero);
		Touch(TouchPhase.Moved, new Vector2(40, 10), new Vector2(30, 0));
		Touch(TouchPhase.Ended, new Vector2(40, 10), Vector2.zero);
		Assert.NotEqual("SelectStage", Application.loadedLevelName);

		Touch(TouchPhase.Began, new Vector2(10, 10), Vector2.zero);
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
		control.minSwipeDist = 100;
		control.maxSwipeTime = 1;
		EngineLoop.Frame();

		Touch(TouchPhase.Began, new Vector2(500, 300), Vector2.zero);
		Touch(TouchPhase.Moved, new Vector2(300, 305), new Vector2(-200, 5));
		Touch(TouchPhase.Ended, new Vector2(300, 305), Vector2.zero);
		Run(1.1f);
		Assert.Equal(1f, stages.transform.position.x, 3);

		// Too short a move is no swipe.
		Touch(TouchPhase.Began, new Vector2(500, 300), Vector2.zero);
		Touch(TouchPhase.Ended, new Vector2(450, 300), Vector2.zero);
		Run(1.1f);
		Assert.Equal(1f, stages.transform.position.x, 3);
	}
}
