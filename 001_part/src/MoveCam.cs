/*
 * Turns the player camera left and right from device tilt or screen-edge presses, and runs the
 * death camera sequence. Each frame Update reads tiltAngle from accelerometer x in tilt mode;
 * otherwise OnTouch sets it. TiltAction then turns the y angle toward the tilted value within
 * rotateMin..rotateMax, smoothing it in normal play, snapping it in the tutorial and reporting it
 * at tutorial steps 6 and 8. Dead faces the camera straight ahead and lowers it. iTween's
 * oncomplete callbacks then chain Rotatecam and CallToEndgameNotification.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class MoveCam : MonoBehaviour { 

	[System.NonSerialized]
	public static MoveCam instance;
	
	public Transform camTransform;
	public Shake shake;
	public Transform rightCamTransform, harpoonTransform;
	public bool allowTilt = true;
	public float totalTilt = 0;
	public float rotateMin = 170, rotateMax = 190;
	[HideInInspector]
	public float tiltAngle;
	public float tiltSpeed = 100;
	
	private Transform thisTransform;
	public Vector3 originPosition;
	public Quaternion originRotation;
	public float shake_decay = 2f;
	public float shake_intensity = 2f;
	[System.NonSerialized]
	public static bool shaker = false;
	public bool has;
	
	public virtual void Awake(){
		instance = this;
		thisTransform = transform;
	}
	
	

	// Use this for initialization
	public virtual void Start (){
		InitCamPos();
		
		// Captured after InitCamPos, so RestCam returns to the state-specific start pose.
		originPosition = thisTransform.position;
		originRotation = thisTransform.rotation;
	}
	
	// Update is called once per frame
	public virtual void Update (){
		if(Control.tiltMode) tiltAngle  = Input.acceleration.x;
		else OnTouch();
		if (!Control.pause && allowTilt) {
			// In the tutorial, turning is allowed only from tutorial state 4 onward.
			if (!Control.tutorialMode) TiltAction();
			else if (TutorialManager.instance && TutorialManager.instance.GetState() >= 4) TiltAction();
		}
	}

	public virtual void  TiltAction (){

		if (Control.gameState != "PLAY") return;
		// Tilt of 0.1 or less is treated as no input.
		if ( Mathf.Abs(tiltAngle) > 0.1f) {
			totalTilt = tiltSpeed * tiltAngle;
			// The whole turn is skipped, not clamped, when the target lies more than one degree
			// outside the range. From 180 with a tiltAngle of 0.11 and speed 100, the target is
			// 191 and still passes.
			if (!(thisTransform.rotation.eulerAngles.y + totalTilt < rotateMin -1)) {
				if(!(thisTransform.rotation.eulerAngles.y + totalTilt > rotateMax +1))  {
					if (Control.tutorialMode) {
						if (TutorialManager.instance.GetState() == 6) {
							// The tutorial sets the clamped angle at once and reports it so the
							// step can check it.
							float _eulerY = Mathf.Clamp(thisTransform.eulerAngles.y + totalTilt, rotateMin, rotateMax);
							Vector3 _eulerAngle = thisTransform.eulerAngles;
							_eulerAngle.y = _eulerY;
							thisTransform.eulerAngles = _eulerAngle;
							TutorialManager.instance.OnTiltDevice(thisTransform.eulerAngles.y);
						}
						
						if (TutorialManager.instance.GetState() == 8) {
							float _eulerY = Mathf.Clamp(thisTransform.eulerAngles.y + totalTilt, rotateMin, rotateMax);
							Vector3 _eulerAngle = thisTransform.eulerAngles;
							_eulerAngle.y = _eulerY;
							thisTransform.eulerAngles = _eulerAngle;
							TutorialManager.instance.OnTiltDevice(thisTransform.eulerAngles.y);
						}
						
						if (TutorialManager.instance.GetState() > 8) {
							float _eulerY = Mathf.Clamp(thisTransform.eulerAngles.y + totalTilt, rotateMin, rotateMax);
							Vector3 _eulerAngle = thisTransform.eulerAngles;
							_eulerAngle.y = _eulerY;
							thisTransform.eulerAngles = _eulerAngle;
						}
						
					} else {	
						// Moves 55% of the way to the clamped target each frame: from 180 toward
						// 190 gives 180*0.45 + 190*0.55 = 185.5.
						float eulerYAfterMove = thisTransform.eulerAngles.y * 0.45f + ( Mathf.Clamp(thisTransform.eulerAngles.y + totalTilt, rotateMin, rotateMax) * 0.55f);
						
						Vector3 eulerAngle = thisTransform.eulerAngles;
						eulerAngle.y = eulerYAfterMove;
						
						thisTransform.eulerAngles = eulerAngle;
					}
				}
			}
		}
	}
		
	public virtual IEnumerator  Quake ( int time  ,   float amount  ){
		Vector3 startRotation = thisTransform.rotation.eulerAngles;
		// Each pass turns 2 degrees left and back over 0.1 s, repeated time times.
		while (time > 0) {
			time--;
			thisTransform.Rotate(0, -2, 0);
			yield return new WaitForSeconds(0.05f);
			thisTransform.Rotate(0, +2, 0);
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	public virtual void  Dead (){
		Vector3 eulerAngles = thisTransform.eulerAngles;
		eulerAngles.y = 180;
		thisTransform.eulerAngles = eulerAngles;
		// Storing the straightened rotation makes RestCam and SetOriginalTransform return to it.
		originRotation = thisTransform.rotation;
		
		// Rotatecam and then CallToEndgameNotification run as iTween oncomplete callbacks on this
		// object, so their method names must stay as they are.
		iTween.MoveTo(gameObject,
					  iTween.Hash("y", 0.2f,
					  			  "time", 1,
					  			  "oncomplete", "Rotatecam",
					  			  "easetype", "linear"
					  			  ));
	}
	
	public virtual void  Rotatecam (){
		iTween.RotateTo(gameObject,
					  iTween.Hash("z", 70,
					  			  "time", 1,
					  			  "oncomplete", "CallToEndgameNotification",
					  			  "easetype", "easeOutExpo"
					  			  ));
	}
	
	public virtual void  CallToEndgameNotification (){
		EndgameNotification.guiResult.Setevent();
	}
	public virtual void RestCam(){
		thisTransform.position =originPosition;
		thisTransform.rotation = originRotation;
	}
	
	public virtual void  SetOriginalTransform (){
		thisTransform.position =originPosition;
		thisTransform.rotation = originRotation;
	}
	
	/// <summary>
	/// Moves this object and aims camTransform by game mode; any other state leaves both unchanged.
	/// </summary>
	public virtual void  InitCamPos (){
		var state  =   Control.state;
		if (state == GameState.BALL){
			thisTransform.position  =   new Vector3(0,1.8f,116);	
			camTransform.eulerAngles = new Vector3(10, 180, 0);
		} else if (state == GameState.DODGEBALL) {
			thisTransform.position  =   new Vector3(0,1f,116);
			camTransform.eulerAngles = new Vector3(-2, 180, 0);
		} else if (state == GameState.BOW) {
			thisTransform.position  =   new Vector3(0,1f,116);
			camTransform.eulerAngles = new Vector3(1, 180, 0);
		} else if (state == GameState.KENDO) {
			thisTransform.position  =   new Vector3(0,1f,116);
			camTransform.eulerAngles = new Vector3(-2, 180, 0);
		}
	}
	
	public virtual void  Shake ( float magnitude  ,   float duration  ){
		shake.shake(magnitude, duration);
	}
	public virtual void StopShake() {
		shake.StopShake();
	}
	/// <summary>
	/// Reads the mouse only. A press in the upper two-thirds of the screen sets tiltAngle, and it
	/// holds until release sets it back to 0. On an 800-pixel-wide screen, x &gt; 600 gives 0.3 and
	/// x &lt; 200 gives -0.3, and the middle half leaves it unchanged.
	/// </summary>
	public virtual void OnTouch() {
		Vector3 point = Vector3.zero;
		bool condition = false;
		if (Input.GetMouseButtonDown(0)) {
			point = Input.mousePosition;
			Debug.Log("point x : " + point.x);
			condition = true;
		}
		else if (Input.GetMouseButtonUp(0)){
			tiltAngle = 0;
			condition = false;
		} else point = Vector3.zero;

		if (condition) {
			if (!(point.y <= Screen.height / 3f)) {
				if(!(point.x <= (Screen.width - (Screen.width/4f))))
	  			 	tiltAngle = 0.3f;
				else if (!(point.x >= (Screen.width/4f))) tiltAngle = -0.3f;
			}
		}
	}
	
	public virtual void  Main (){}
}
