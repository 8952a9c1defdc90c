using UnityEngine;

/// <summary>
/// Raises the input events once a frame for whoever listens: the first touch's phase while a
/// finger is down, otherwise the left mouse button (press, hold, release). The handlers read
/// Input.touches[0] or Input.mousePosition themselves. OnChangeState is raised only by
/// TriggerChangeState.
/// </summary>
[System.Serializable]
public class EventManager : MonoBehaviour
{
	public delegate void GameEvent();

	public static event GameEvent OnMouseClick;
	public static event GameEvent OnMouseDrag;
	public static event GameEvent OnMouseRelease;
	public static event GameEvent OnTouchBegan;
	public static event GameEvent OnTouchMoved;
	public static event GameEvent OnTouchEnded;
	public static event GameEvent OnTouchCanceled;
	public static event GameEvent OnChangeState;

	/// <summary>
	/// True from a left button press to its release; every frame between them is a drag.
	/// </summary>
	bool mouseDown;

	public virtual void Update ()
	{
		if (Input.touchCount > 0)
		{
			TouchPhase phase = Input.touches[0].phase;
			if (phase == TouchPhase.Began)
				Raise(OnTouchBegan);
			else if (phase == TouchPhase.Moved)
				Raise(OnTouchMoved);
			else if (phase == TouchPhase.Ended)
				Raise(OnTouchEnded);
			else if (phase == TouchPhase.Canceled)
				Raise(OnTouchCanceled);
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			mouseDown = true;
			Raise(OnMouseClick);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			mouseDown = false;
			Raise(OnMouseRelease);
		}
		else if (mouseDown)
		{
			Raise(OnMouseDrag);
		}
	}

	/// <summary>
	/// Tells every listener that Control.state has changed.
	/// </summary>
	public static void TriggerChangeState ()
	{
		Raise(OnChangeState);
	}

	static void Raise (GameEvent gameEvent)
	{
		// The listeners were copied when the event was read, so one that unsubscribes while it
		// runs does not disturb the others.
		if (gameEvent != null)
			gameEvent();
	}
}
