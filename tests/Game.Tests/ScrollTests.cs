/*
 * Tests that Scroll moves the main camera against a drag, resists and springs back past its
 * bounds, coasts after a mouse release, and ignores input when disabled. It also checks that Clip
 * sets the clip camera's viewport for the default and ranking masks. Touch feeds a single touch
 * and advances one frame, so every drag step is handled by InputManager before the camera position
 * is checked.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 9: a drag scrolls the camera through InputManager within Scroll's bounds; Clip masks a camera.</summary>
public class ScrollTests : GameTest
{
	[Fact]
	public void DragScrollsCameraWithinBoundsAndClipMasksList()
	{
		Add<InputManager>();
		var cam = Add<Camera>("Cam_main"); // 640 px over 10 units: 64 px a unit
		cam.gameObject.tag = "MainCamera";
		var scroll = cam.gameObject.AddComponent<Scroll>();
		// The camera may rest between x -4 and 1. With scrollY off, y stays at 0 throughout.
		scroll.bound = new Boundary();
		scroll.xMin = -4f;
		scroll.xMax = 1f;
		scroll.scrollY = false;

		// The drag starts at x 480 on the 320-pixel row used for every touch.
		Touch(480f, TouchPhase.Began);
		Touch(416f, TouchPhase.Moved);
		Assert.Equal(1f, cam.transform.position.x, 4); // finger 64 px left: camera 1 unit right
		Touch(352f, TouchPhase.Moved);
		Touch(288f, TouchPhase.Moved);
		Assert.Equal(2.5f, cam.transform.position.x, 4); // past xMax at half speed
		Touch(288f, TouchPhase.Ended);
		Run(3f);
		// After 3 s the spring-back has settled exactly on xMax.
		Assert.Equal(1f, cam.transform.position.x); // sprung back onto the edge

		// The same kind of drag by mouse: 16 px to the right moves the camera a quarter unit left,
		// and releasing leaves momentum that keeps it moving.
		Input.SetMousePosition(new Vector3(480f, 320f, 0f));
		Input.SetMouseButtonDown(0);
		EngineLoop.Frame();
		Input.SetMousePosition(new Vector3(496f, 320f, 0f));
		EngineLoop.Frame();
		Input.SetMouseButtonUp(0);
		Run(2f);
		Assert.Equal(-1.5f, cam.transform.position.x, 2); // 0.75, then coasting 2.25 more
		Assert.Equal(0f, cam.transform.position.y);

		// Once disabled, a 180 px drag leaves the camera where it was.
		scroll.Enable(false);
		Touch(480f, TouchPhase.Began);
		Touch(300f, TouchPhase.Moved);
		Assert.Equal(-1.5f, cam.transform.position.x, 2);

		var clipObject = new GameObject("Cam_clip");
		// The camera object is kept inactive until Clip has its textLog, so Clip's startup sees a
		// wired component.
		clipObject.SetActive(false);
		var clipCam = clipObject.AddComponent<Camera>();
		clipObject.AddComponent<Clip>().textLog = clipObject.AddComponent<TextMesh>();
		clipObject.SetActive(true);
		Run(0.1f);
		// Clip starts with its camera off and a viewport from y 0.175 with height 0.525.
		Assert.False(clipCam.enabled);
		AssertRect(0f, 0.175f, 1f, 0.525f, clipCam.rect);
		Clip.instance.SetRankingMask();
		Clip.instance.OpenCam();
		Assert.True(clipCam.enabled);
		AssertRect(0f, 0.2625f, 1f, 0.21875f, clipCam.rect);
	}

	static void Touch(float x, TouchPhase phase)
	{
		Input.SetTouches(new Touch(0, new Vector2(x, 320f), Vector2.zero, phase));
		EngineLoop.Frame();
	}

	/// <summary>
	/// Passes when the four absolute differences add up to less than 0.001, and reports the actual
	/// rect on failure.
	/// </summary>
	static void AssertRect(float x, float y, float width, float height, Rect rect)
	{
		Assert.True(Mathf.Abs(rect.x - x) + Mathf.Abs(rect.y - y) + Mathf.Abs(rect.width - width) + Mathf.Abs(rect.height - height) < 0.001f,
			rect.x + " " + rect.y + " " + rect.width + " " + rect.height);
	}
}
