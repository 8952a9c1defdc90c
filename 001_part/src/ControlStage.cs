/*
 * Turns a quick horizontal flick of the first touch into a one-step tween of the stage object
 * along x. The step index lives in a static field, so every instance shares it.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class ControlStage : MonoBehaviour
{
	public float startTime;
	public Vector2 startPos;
	public bool couldBeSwipe;
	public float comfortZone;
	public float minSwipeDist;
	public float maxSwipeTime;
	
	bool touchHit;
	
	public GameObject stage;
	protected int currentDirection;
	static public int currentPosition;
	virtual public void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			// Began records where and when the touch started. Moved cancels the swipe once
			// vertical drift exceeds comfortZone, and Stationary cancels it outright. Ended
			// accepts the swipe only if it is faster than maxSwipeTime and longer than
			// minSwipeDist.
			switch (touch.phase) {
			case TouchPhase.Began:
				couldBeSwipe = true;
				startPos = touch.position;
				startTime = Time.time;
				break;
			case TouchPhase.Moved:
				if (Mathf.Abs(touch.position.y - startPos.y) > comfortZone){
					couldBeSwipe = false;
				}
				break;
			case TouchPhase.Stationary:
				couldBeSwipe = false;
				break;
			case TouchPhase.Ended:
				float swipeTime = Time.time - startTime;
				float swipeDist = (touch.position - startPos).magnitude;
				
				if(couldBeSwipe && (swipeTime < maxSwipeTime) && (swipeDist > minSwipeDist)){
					// It's a swipe
					float direction = Mathf.Sign(touch.position.x - startPos.x);
					Swipe((int)direction);
					Debug.Log("Swipe "+(direction));
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// A rightward swipe moves the stage one unit left. The tween targets the absolute x equal to
	/// currentPosition (shared with GUI_SelectStageBtn) and runs for 1 second.
	/// </summary>
	virtual public void Swipe (int direction)
	{
		if (direction > 0) {
			currentPosition--;
			iTween.MoveTo(stage.gameObject, (new Hashtable(){{"x", currentPosition}, {"time", 1}}));
		} else if (direction < 0) {
			currentPosition++;
			iTween.MoveTo(stage.gameObject, (new Hashtable(){{"x", currentPosition}, {"time", 1}}));
		}
	}
}
