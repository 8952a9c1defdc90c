/*
 * Drags the attached transform by InputManager's per-frame input delta, with inertia and a
 * rubber-band limit. Start copies the inspector limits into bound, so bound must be non-null by
 * then. Each Update treats x and then y the same way. While input is active, the delta scaled by
 * the world/camera ratio sets velocity, halved outside the limits. Otherwise velocity decays by
 * drag, and a position outside the limits is pulled back 40% of the gap each frame.
 */
using UnityEngine;

//-------------------------------------
// Scroll
//-------------------------------------
// スクロールするやつですメインカメラに付ける
public class Scroll : MonoBehaviour
{
	public float xMin = -20.0f;
	public float xMax = 20.0f;
	public float yMin = -20.0f;
	public float yMax = 20.0f;
  public bool scrollX = true;
	public bool scrollY = true;
	public float drag = 0.1f;
	public Boundary bound;
	
	Vector2 position = Vector2.zero;
	Vector2 velocity;
	
	InputManager inputManager ;

	Vector2 outOfBound = Vector2.zero;
	Vector2 inputPositionDelta = Vector2.zero ;
	
	Vector2 worldAndCameraSizeRatio = Vector2.zero;
	
	void Start ()
	{
		inputManager = InputManager.instance;

    bound.xMax = xMax;
    bound.xMin = xMin;
    bound.yMax = yMax;
    bound.yMin = yMin;
    
    // 極端な値が入った場合、念の為にデバッグ出力しとく
    Debug.Log("bound " + bound.yMax + " , " + bound.xMax);
    
	}
	void Update ()
	{
		position =transform.position;
        
		worldAndCameraSizeRatio.x = inputManager.worldAndCameraSizeRatio.x;
		worldAndCameraSizeRatio.y = inputManager.worldAndCameraSizeRatio.y;
		inputPositionDelta =inputManager.inputPositionDelta;
            
		if (inputManager.inputActive && scrollX) {
			if (position.x <= bound.xMax && position.x >= bound.xMin) {
				// Delta 10 with ratio 50 gives 0.2 units per frame.
				velocity.x = inputPositionDelta.x / worldAndCameraSizeRatio.x;
			} else {				
				velocity.x = (inputPositionDelta.x / worldAndCameraSizeRatio.x) * 0.5f;
			}
		} else {

			if (position.x <= bound.xMax && position.x >= bound.xMin) {
				// Drag 0.1 keeps 90% each frame (1.0, 0.9, 0.81 and so on), and anything under
				// 0.0001 snaps to zero.
				velocity.x *= (1 - drag);
				if (Mathf.Abs (velocity.x) < 0.0001) {
					velocity.x = 0;
				}
			} else {
				
				if (position.x > bound.xMax){
					outOfBound.x = 1;
				}else{
					outOfBound.x = -1;
				}

				velocity.x *= (1 - drag);
				// Example: xMax 20, x 21 and velocity 0 give 20.6, then 20.36, closing 40% of the
				// gap each frame.
				position.x += velocity.x - (position.x - (outOfBound.x == 1 ? bound.xMax : bound.xMin)) * 0.4f;
				
				// Snapping once within 0.0001 of the edge ends the pull-back.
				if (outOfBound.x == 1 && Mathf.Abs (position.x - bound.xMax) <0.0001 ) { 
					position.x = bound.xMax;
					velocity.x = 0;
				} 
				else if (outOfBound.x == -1 && Mathf.Abs (position.x - bound.xMin) < 0.0001) {
					position.x = bound.xMin;
					velocity.x = 0;
				}
			}
		}


		// Outside the limits with no input, velocity was already added in the pull-back above, so
		// it is not added again.
		if (inputManager.inputActive || (position.x <= bound.xMax && position.x >= bound.xMin)) {
			position.x += velocity.x;
		}


		// Same logic as x, using the y limits and scrollY.
		if (inputManager.inputActive && scrollY) {
			if (position.y <= bound.yMax && position.y >= bound.yMin) {
				velocity.y = inputPositionDelta.y / worldAndCameraSizeRatio.y;
			} else {				
				velocity.y = (inputPositionDelta.y / worldAndCameraSizeRatio.y) * 0.5f;
			}
		} else {
			
			if (position.y <= bound.yMax && position.y >= bound.yMin) {
				velocity.y *= (1 - drag);
				if (Mathf.Abs (velocity.y) < 0.0001) {
					velocity.y = 0;
				}
			} else {
                
				if (position.y > bound.yMax){
					outOfBound.y = 1;
				}else{
					outOfBound.y = -1;
				}
				
				velocity.y *= (1 - drag);
				position.y += velocity.y - (position.y - (outOfBound.y == 1 ? bound.yMax : bound.yMin)) * 0.4f;
				
				if (outOfBound.y == 1 && Mathf.Abs (position.y - bound.yMax) <0.0001 ) { 
					position.y = bound.yMax;
					velocity.y = 0;
				} 
				else if (outOfBound.y == -1 && Mathf.Abs (position.y - bound.yMin) < 0.0001) {
					position.y = bound.yMin;
					velocity.y = 0;
				}
			}
		}
        
        
		if (inputManager.inputActive || (position.y <= bound.yMax && position.y >= bound.yMin)) {
			position.y += velocity.y;
		}
		// z is kept, so only x and y move.
		transform.position = new Vector3(position.x, position.y, transform.position.z);
	}
    
  /// <summary>
  /// Disabling the component stops Update, which freezes both scrolling and inertia.
  /// </summary>
  public void Enable(bool _active)
  {
    enabled = _active;
  }
}
