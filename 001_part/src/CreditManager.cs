/*
 * Scrolls a credits text block vertically using finger drags, flings that slow by a fixed friction
 * each physics step, and a slow upward auto-scroll. A snap-back pulls the block in whenever it
 * leaves the band from minY to maxY. FixedUpdate runs touch handling, then auto-scroll, then
 * either the snap-back or the fling, with the snap-back taking priority; the yBump and slideScroll
 * flags hand control between these modes.
 */
using UnityEngine;

[System.Serializable]
public class CreditManager : MonoBehaviour
{
	public GameObject obj;
	
	public bool autoScroll = true;
	public float autoScrollSpeed = 0.001f;
	protected bool fingerMove;
	
	public float dragForce = 1f;
	
	public float slidePower = 1f;
	public float slideFriction = 0.001f;
	
	public bool isOverrideSlideVelocity;
	public float overrideSlideVelocity = 10f;
	
	public float swipeCheck = 0.5f;
	
	public float minY = -10;
	public float maxY = 10;
	
	public float bumpSpeed = 0.03f;
	
	protected float scrollVelocity;
	protected bool slideScroll;
	
	protected bool yBump;
	
	protected float vslide;
	
	public TextAsset bindata;
	public TextMesh textMesh;
	
	public GameObject bgMultiply;
	
	public float deltaY;
	
	virtual public void OnEnable() {
		LoadText();
		// Detaches bgMultiply from its parent so it stops following that parent's transform.
		if(bgMultiply != null) bgMultiply.transform.parent = null;
	}
	
	virtual public void LoadText() {		
		// Needs a TextAsset named "credits" under Resources.
		bindata = Resources.Load("credits") as TextAsset;
		textMesh.text = bindata.text;
	}
	
	virtual public void FixedUpdate() {
		ScrollTouch();
		
		AutoScroll();
		if(yBump) YBump();
		else if(slideScroll) SlideScroll();
	}
	
	/// <summary>
	/// Moves by the velocity each step and shrinks it by slideFriction until its sign would flip.
	/// Example: 0.05 with a friction of 0.001 stops after about 50 steps.
	/// </summary>
	virtual public void SlideScroll() {
		if(scrollVelocity < 0) {
			obj.gameObject.transform.Translate(new Vector3(0, scrollVelocity, 0));
			scrollVelocity += slideFriction;
			if(scrollVelocity >= 0)  {
				scrollVelocity = 0;
				slideScroll = false;
				Debug.Log("finish down scroll");
			}
		}
		else if(scrollVelocity > 0) {
			obj.gameObject.transform.Translate(new Vector3(0, scrollVelocity, 0));
			scrollVelocity -= slideFriction;
			if(scrollVelocity <= 0)  {
				scrollVelocity = 0;
				slideScroll = false;
				Debug.Log("finish up scroll");
			}
		}
		
		
		//bump
		if(obj.gameObject.transform.position.y > maxY || obj.gameObject.transform.position.y < minY) {
			Debug.Log("Bump");
			yBump = true;
			slideScroll = false;
		}
	}
	
	/// <summary>
	/// Steps back toward the band by bumpSpeed each call and clears yBump once the block is inside.
	/// </summary>
	virtual public void YBump() {
		if(obj.gameObject.transform.position.y > maxY) {
			obj.gameObject.transform.Translate(new Vector3(0, -bumpSpeed, 0));
			if(obj.gameObject.transform.position.y < maxY) yBump = false;
		} else if(obj.gameObject.transform.position.y < minY) {
			obj.gameObject.transform.Translate(new Vector3(0, bumpSpeed, 0));
			if(obj.gameObject.transform.position.y > minY) yBump = false;
		} else yBump = false;

	}
	
	virtual public void CheckYBump() {
		// A drag whose last delta is 4 units or less never triggers the snap-back, and the
		// overshoot must also exceed 4.
		if(Mathf.Abs(deltaY) <= 4) return;
		
		float distance = 0;
		if(obj.gameObject.transform.position.y > maxY) {
			distance = Mathf.Abs(obj.gameObject.transform.position.y - maxY);
			if(distance > 4) {
				Debug.Log("Bump");
				yBump = true;
				slideScroll = false;
			}
		}
		else if(obj.gameObject.transform.position.y < minY) {
			distance = Mathf.Abs(obj.gameObject.transform.position.y - minY);
			if(distance > 4) {
				Debug.Log("Bump");
				yBump = true;
				slideScroll = false;
			}
		}
	}
	
	virtual public void ScrollTouch() {
		if(Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                if(t.phase == TouchPhase.Began) {
				deltaY = 0;
					// A new touch stops any fling that is still running.
					if(slideScroll) {
						slideScroll = false;
						scrollVelocity = 0;
					}
				}
				if(t.phase == TouchPhase.Moved) {
					fingerMove = true;
					deltaY = t.deltaPosition.y * dragForce;
					obj.gameObject.transform.Translate(new Vector3(0, deltaY, 0));
					
					// Keeps the latest move delta, so the release uses the finger's speed in the
					// last moved frame.
					scrollVelocity = t.deltaPosition.y * slidePower;
					
					vslide = t.deltaPosition.y;
				}
				if(t.phase == TouchPhase.Ended) {
					// CheckYBump runs before the fling decision, so a snap-back started here
					// blocks the fling.
					if(fingerMove) CheckYBump();
					
					if(Mathf.Abs(vslide) > swipeCheck) {
						if(!yBump) slideScroll = true;
					} 
					
					fingerMove = false;
					deltaY = 0;
				}
            }
		}
	}
	
	virtual public void AutoScroll() {
		if(autoScroll) {
			// Runs even while a finger is dragging, and stops adding movement once y reaches maxY.
			if(obj.gameObject.transform.position.y < maxY) {
				obj.gameObject.transform.Translate(new Vector3(0, autoScrollSpeed, 0));
			}
		}
	}
}
