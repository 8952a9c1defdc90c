using UnityEngine;

/// <summary>
/// Scene singleton that turns the pointer (first touch, or the left mouse button when no finger
/// is down) into the drag values Scroll reads each frame.
/// </summary>
public class InputManager : MonoBehaviour
{
	[System.NonSerialized]
	public static InputManager instance;

	/// <summary>
	/// True while a finger or the left mouse button is down.
	/// </summary>
	public bool inputActive;

	/// <summary>
	/// The pointer's motion since the last frame in pixels, reversed (last position minus this
	/// one), so that a camera moved by it drags the world along with the finger. Zero on the
	/// frame a press starts and while nothing is pressed.
	/// </summary>
	public Vector2 inputPositionDelta;

	/// <summary>
	/// Screen pixels per world unit of the main camera (its pixel height over its orthographic
	/// height), the same on both axes; (1, 1) when there is no main camera.
	/// </summary>
	public Vector2 worldAndCameraSizeRatio = new Vector2(1f, 1f);

	Vector2 lastPosition;
	bool touching;
	bool mouseDown;

	void Awake ()
	{
		instance = this;
	}

	void Update ()
	{
		Camera cam = Camera.main;
		if (cam != null && cam.orthographicSize > 0f)
		{
			float ratio = Screen.height / (2f * cam.orthographicSize);
			worldAndCameraSizeRatio = new Vector2(ratio, ratio);
		}

		inputPositionDelta = Vector2.zero;

		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			Vector2 position = touch.position;
			if (touch.phase == TouchPhase.Began)
			{
				inputActive = true;
				touching = true;
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				inputActive = false;
				touching = false;
			}
			else if (touching)
			{
				inputPositionDelta = lastPosition - position;
			}
			lastPosition = position;
			return;
		}

		if (touching)
		{
			// The finger left without an Ended phase.
			touching = false;
			inputActive = false;
		}

		Vector2 mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0))
		{
			mouseDown = true;
			inputActive = true;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			mouseDown = false;
			inputActive = false;
		}
		else if (mouseDown)
		{
			inputPositionDelta = lastPosition - mousePosition;
		}
		lastPosition = mousePosition;
	}
}
