/*
 * Turns a swipe that starts on the ball into physics forces on the ball, then queues the next
 * ball. In play, Update turns mouse and touch input into press, drag and release flags and counts
 * down invulnerability. Unless tutorial or handgun mode blocks it, Update then calls updateBall,
 * which raycasts the pointer onto the ground and arms a gesture only when the press lands near
 * ballSwipeArea. It averages the first upward moves, kicks through addFirstMoveForce and adds
 * sideways curve force on later moves. The kick starts ReCreateBall, which puts a new ball in
 * ballTemp after a delay; GetBallFromTemp swaps it in on the next press or touch.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class ControlCannon : MonoBehaviour {

	[System.NonSerialized]
	public static ControlCannon instance;

	public GameObject ball, ballTemp;
	public Vector3 ballLateVelocity;
	public Camera cam, uiCam;
	private Vector3 ballHitPos;
	public LayerMask layerMask;
	
	public GameObject ballSwipeArea;
	public BallColor[] nextColor;
	
	//**********************************
	//		Variable
	//**********************************
	
	public Vector3 previousTouch;
	
	public bool autoLock;
	/// <summary>
	/// Largest angle in degrees between the kick direction and an enemy for FindLockOnTarget to
	/// lock onto it.
	/// </summary>
	public int angleLock = 10;
	
	//**********************************
	//		Ball Property
	//**********************************
	
	public BallType currentPowerup;
	/// <summary>
	/// baseCtrlDistanceMax caps the averaged swipe length in screen pixels that addFirstMoveForce
	/// scales the kick by.
	/// </summary>
	public float baseBallForceX = 10, baseBallForceY = 20, baseBallForceZ = 10, baseCtrlDistanceMax = 66;
	[System.NonSerialized] public static Vector3 destination = new Vector3(0,0,116);
	public float deltaBallForceX = 14.5f, deltaBallForceY, deltaBallForceZ = 14.5f;
	public float maxBallVelocityX, maxBallVelocityY, maxBallVelocityZ;
	public Vector3 ballStartingPosition;
	public float durationInControlAfterKick = 2f;
	
	public Vector3 ballPosition, ballVelocity, ballNormalizedVelocity;
	
	public Vector2 ctrlPosition, previousCtrlPosition, deltaCtrlDistance, deltaCtrlDistanceAvg;
	public Vector3 groundPosition, previousGroundPosition, deltaGroundDistance, deltaGroundDistanceAvg;
	public bool isFirstGesture;
	public int moveSequence, avgCounter;
	/// <summary>
	/// Number of upward swipe moves averaged before the kick fires.
	/// </summary>
	public int delayBeforeBallMoves = 6;
	
	[System.NonSerialized]
	public static bool isBallStandby = true;
	
	//**********************************
	//		Mouse and Touch
	//**********************************
	
	public bool isMousePressed, isMouseDragged, isMouseReleased = true;
	public bool isTouched, isTouchBegan, isTouchMoved, isTouchEnd = true;
	public Ray ray;
	public RaycastHit raycastHit;
	public bool rayHitsGround;
	public Vector3 camRotation;
	public bool isHitBall;
	
	//**********************************
	//		Method
	//**********************************
	
	
	public virtual void Awake(){
		// Only the first instance to wake is kept in the static field.
		if(instance == null) instance = this;
	}
	
	
	// Use this for initialization
	public virtual void Start() {
		
		Control.mode = "CANNON";
		Control.pause = false;
		Control.gameState = "NONE";
		
		cam = Camera.mainCamera;
		
		ballStartingPosition = ball.transform.position ;
	}
	
	
	public virtual void  GetBall ( GameObject newBall  ){this.ball = newBall;}
	public virtual void GetBallFromTemp (){if (ballTemp) GetBall(ballTemp);}
	public virtual void  TempBall ( GameObject newBall  ){this.ballTemp = newBall;}
	public virtual GameObject GetBallValue () {return ball;}
	
	
	public virtual void Update() {
		if(Control.gameState == "PLAY" && !Control.pause) {
			
			// isMousePressed and isMouseReleased are true only on the frame the button changes,
			// while isMouseDragged stays true from press until release.
			if(Input.GetMouseButtonDown(0)){
				isMousePressed = true;
				isMouseDragged = true;
				isMouseReleased = false;
			}else isMousePressed = false;
			
			if(Input.GetMouseButtonUp(0)){
				isMousePressed = false;
				isMouseDragged = false;
				isMouseReleased = true;
			}else isMouseReleased = false;
			
			if (Control.invulnerableTime > 0) {
				Control.invulnerableTime -= Time.deltaTime;
				Control.isInvulnerable = true;
			}
			else {
				// In tutorial mode invulnerability is not cleared when the timer runs out.
				if (Control.isInvulnerable && !Control.tutorialMode) Control.isInvulnerable = false;
			}
			
			if(Input.GetMouseButtonDown(0)) GetBallFromTemp();
			
			// Only the first touch is read.
			if (Input.touches.Length > 0) {
				isTouched = true;
		        if (Input.touches[0].phase == TouchPhase.Began) {
					isTouchBegan = true;
					GetBallFromTemp();
				} else isTouchBegan = false;
				
				if (Input.touches[0].phase == TouchPhase.Moved) {
					isTouchMoved = true;
				} else isTouchMoved = false;
				
				// Ending a touch also swaps in a waiting ball, so the next ball is ready even when
				// the swipe ended the gesture.
				if (Input.touches[0].phase == TouchPhase.Ended) {
					isTouchEnd = true;
					GetBallFromTemp();
				} else isTouchEnd = false;
			} else {
				isTouched = false;
				isTouchBegan = false;
				isTouchMoved = false;
				isTouchEnd = false;
			}
			
			if (ball != null) {
				// In the tutorial updateBall runs only while TutorialManager allows a kick; in
				// handgun mode the ball is not driven by swipes at all.
				if (Control.tutorialMode) {
					if (TutorialManager.instance.AllowKick()) updateBall();
					else return;
				} else if (!Control.handgunMode) updateBall();
			}
	    }
	}
	
	public virtual void LateUpdate(){
		// Keeps the ball's velocity as it stands after this frame's Update calls.
		if (ball != null) ballLateVelocity = ball.rigidbody.velocity;
	}
	
	/// <summary>
	/// Tests a box around position that reaches size to each side in x and seven times size in z,
	/// bounds excluded; with size 0.5 a hit counts when |dx| &lt; 0.5 and |dz| &lt; 3.5.
	/// </summary>
	public virtual bool IsIn ( Vector3 point ,   Vector3 position ,   float size  ){
		float lengthZ = Mathf.Abs(point.z- position.z);
		float lengthX = Mathf.Abs(point.x- position.x);
		if (lengthZ >= size*7 || lengthX >= size) return false;
		else return true;
	}
	
	
	//*********************************************************
	//			Ball Control Block
	//*********************************************************
	
	public virtual void updateBall()
	{
		Ball ballScript = (Ball)ball.gameObject.GetComponent(typeof(Ball));
		
		ball.active   =         true;
		
		if (isTouchBegan || isTouchMoved  || isMousePressed || isMouseDragged)
		{
			ctrlPosition = getCtrlPosition();
			camRotation = cam.transform.forward;
			ray = cam.ScreenPointToRay(ctrlPosition);
			rayHitsGround = Physics.Raycast(ray, out raycastHit, 100, layerMask);
			
			Debug.DrawRay(ray.origin, ray.direction, Color.red );
			if (rayHitsGround){
				groundPosition =  raycastHit.point + new Vector3(0.0f,0f,0.0f);

				// The swipe area is tested only on the frame of the press; later frames reuse
				// isHitBall.
				if (isTouchBegan || isMousePressed ) {
					RaycastHit[] allHits;
					allHits = Physics.RaycastAll(ray, 100, layerMask);
					// Any hit inside the area makes isHitBall true; the hits after it are not looked at.
					foreach (RaycastHit hit in allHits) {
						isHitBall = IsIn(hit.point, ballSwipeArea.transform.position, 0.5f);
						if (isHitBall) break;
					}
				}
				
			}
			
		}
	
		// All later steps need a gesture that began on the swipe area; isHitBall stays set across
		// frames until release or until the ball is hit.
		if (!isHitBall) return;
			
		if (!isTouchBegan && !isTouchMoved && isTouchEnd && !isMousePressed && !isMouseDragged && !isMouseReleased){
			isFirstGesture = false;
		}
		
		// A new gesture starts only while the ball is in PLACE. The old average is not cleared,
		// but the first move weights it by avgCounter-1 = 0, so it drops out.
		if ((isTouchBegan || isMousePressed) && ballScript.state == State.PLACE) {
			moveSequence = 0;
			avgCounter = 0;
			isFirstGesture = true;
			if (Control.useShield) IngameMenuNotification.instance.DisableShield();
		} else if (ctrlPosition != previousCtrlPosition && isFirstGesture) {
			deltaCtrlDistance = ctrlPosition - previousCtrlPosition;
			deltaGroundDistance = groundPosition - previousGroundPosition;
			
			// Only moves that go up the screen count towards the kick.
			if (deltaCtrlDistance.y > 0) {
				moveSequence++;
				avgCounter++;
				if (moveSequence <= delayBeforeBallMoves) {
					// Running mean of the first moves: deltas of 4 and then 8 give 4, then
					// (4*1+8)/2 = 6.
					deltaCtrlDistanceAvg = (deltaCtrlDistanceAvg * (avgCounter-1) + deltaCtrlDistance) / avgCounter;
					deltaGroundDistanceAvg = (deltaGroundDistanceAvg * (avgCounter-1) + deltaGroundDistance) / avgCounter;
				}
				
				if (moveSequence == 1) ballScript.StartCoroutine( ballScript.ResetCountdown(4f) );
				
				else if (moveSequence == delayBeforeBallMoves) {
					addFirstMoveForce();
					ballScript.state = State.MOVE;
				}
			
			}
				
			
			if (moveSequence > delayBeforeBallMoves){
				// The sign follows the horizontal move, and the size falls to zero when the move's
				// x direction matches the averaged swipe's, so only a change of direction curves
				// the ball.
				float _ballXMagnitude = deltaBallForceX * deltaCtrlDistance.x * Mathf.Abs(deltaCtrlDistanceAvg.normalized.x - deltaCtrlDistance.normalized.x);
				
				// find travelAngle between camRotation and vectorXZProjection
				float travelAngle = Mathf.Abs(Mathf.Asin(deltaCtrlDistance.x/deltaCtrlDistance.magnitude));
				
				// Rotates the camera's forward vector about the vertical axis by travelAngle,
				// keeping only the ground plane.
				Vector3 deltaVectorXZ = new Vector3(
					camRotation.x*Mathf.Cos(travelAngle) + camRotation.z*Mathf.Sin(travelAngle),
					0f,
					-camRotation.x*Mathf.Sin(travelAngle) + camRotation.z*Mathf.Cos(travelAngle)
				);
				Vector3 deltaVectorNormalized = deltaVectorXZ.normalized;
				
				ball.rigidbody.AddForce( deltaVectorNormalized * _ballXMagnitude * Time.deltaTime );
			}
		}
		
		if ( isTouchEnd  || isMouseReleased ) {
			// Releasing after at least one upward move but before the sixth still kicks with the
			// average so far, e.g. after three moves.
			if (moveSequence < delayBeforeBallMoves && moveSequence != 0 && isFirstGesture) {
				addFirstMoveForce();
				ballScript.state = State.MOVE;
			}
		}
		
		if ( isTouchEnd || isMouseReleased || ballScript.state == State.HIT) {
			isHitBall = false;
			isFirstGesture = false;
		}
		
		// Previous positions are updated only while isHitBall holds, so deltas within a gesture
		// are measured frame to frame from the press.
		previousCtrlPosition = ctrlPosition;
		
		previousGroundPosition = groundPosition;
	}


	public virtual Vector2 getCtrlPosition(){
		// Uses the first touch when there is one, otherwise the mouse.
		float x = ((isTouched) ? Input.touches[0].position.x : Input.mousePosition.x);
		float y = ((isTouched) ? Input.touches[0].position.y : Input.mousePosition.y);
		return new Vector2(x, y);
	}


	public virtual void  addFirstMoveForce (){
		GetComponent<AudioSource>().mute = Control.mute;
		GetComponent<AudioSource>().clip = SoundBank.soundBank.sound[0];
		GetComponent<AudioSource>().Play();
		
		Vector3 normalKickDirection3;
		float hor, ver, fow;
		// Both branches give the same result, with the swipe length clamped to
		// baseCtrlDistanceMax; an average of 100 pixels counts as 66. The upward force is always
		// baseBallForceY, and the ground direction splits the rest between x and z.
		if (deltaCtrlDistanceAvg.magnitude <= baseCtrlDistanceMax) {
			hor = baseBallForceX*deltaCtrlDistanceAvg.magnitude*deltaGroundDistanceAvg.normalized.x;
			ver = baseBallForceY;
			fow = baseBallForceZ*deltaCtrlDistanceAvg.magnitude*deltaGroundDistanceAvg.normalized.z;
		} else {
			float limitedDistance = Mathf.Clamp(deltaCtrlDistanceAvg.magnitude, 0, baseCtrlDistanceMax);
			hor =  baseBallForceX*limitedDistance*deltaGroundDistanceAvg.normalized.x;
			ver = baseBallForceY;
			fow = baseBallForceZ*limitedDistance*deltaGroundDistanceAvg.normalized.z;
		}
		normalKickDirection3 = new Vector3(hor, ver, fow);
		
		ball.rigidbody.AddForce(normalKickDirection3);
		Ball ballScript = (Ball) ball.GetComponent(typeof(Ball));
		// A shotgun ball also spawns 3 + power mini balls with the same kick plus random spread.
		// Area level 1 gives a range of 22, and the int Random.Range gives x from -22 to 21.
		if (ballScript.ballType == BallType.SHOTGUN) {
			int _bullet = 3 + UserData.Instance().GetPower();
			int _bulletRange = 15 + 7*UserData.Instance().GetBallData(BallType.SHOTGUN, BALLUPGRADETYPEKEY.AREA);
			for (int i = 0; i < _bullet; i++) {
				GameObject miniBall = (GameObject) Instantiate(Resources.Load("MiniBall"), new Vector3(0, 0.15f, 116), Quaternion.identity);
				Rigidbody miniBallBody = (Rigidbody) miniBall.gameObject.GetComponent(typeof(Rigidbody));
				miniBallBody.AddForce(normalKickDirection3);
				float _x = UnityEngine.Random.Range(-_bulletRange , _bulletRange);
				float _y = UnityEngine.Random.Range(-10f , 15f);
				float _z = UnityEngine.Random.Range(-5f , 5f);
				miniBallBody.AddForce(_x , _y,_z);
			}
		}
		
		// Queues the next ball as soon as this one is kicked.
		ReCreateBall();
		if (Control.tutorialMode) TutorialManager.instance.OnKickBall();
	}
	
	public virtual void  setLife ( int _life  ){
		 Control.life = _life;
	}
	
	/// <summary>
	/// Picks the living enemy with the smallest angle to the kick direction, below both angleLock
	/// and 11 degrees. The two human clone names are skipped. It aims at that enemy scaled by 25;
	/// with no match it returns the input direction capped at length 300.
	/// </summary>
	public virtual Vector3 FindLockOnTarget ( Vector3 normalKickDirection  ){
		Vector3 lockedDir = new Vector3();
		GameObject findObject = null;
		
		float foundAngle = 11;
		foreach (GameObject obj in  GameObject.FindGameObjectsWithTag("Enemy")) {
			
			if (Vector3.Angle(normalKickDirection, obj.transform.position - ballHitPos) < angleLock
				&& (obj.name != "EnemyHuman(Clone)")
				&& (obj.name != "EnemyHumanKid(Clone)") ) {
					Enemy enemy = (Enemy) obj.GetComponent(typeof(Enemy));
					if (enemy.dead) continue;
					if(Vector3.Angle(normalKickDirection, obj.transform.position - ballHitPos) < foundAngle)
					{
						findObject = obj;
						foundAngle =Vector3.Angle(normalKickDirection, obj.transform.position- ballHitPos);
					}
			}
		}
		
		if(findObject != null){
			lockedDir = (findObject.transform.position - ballHitPos) * 25;
		} else {
			lockedDir = Vector3.ClampMagnitude(normalKickDirection, 300);
		}
		
		return lockedDir;
	}

	
	/// <summary>
	/// Removes the current ball, resets the score chain and queues a fresh ball.
	/// </summary>
	public virtual void  ResetRecreateBall (){
	
		Destroy( ball);
		Control.scoreChain = 0;
		
		ReCreateBall();
	}
	
	public virtual IEnumerator ReCreateBall (BallType type){
		// The delay shrinks by 0.1 s per delay level, e.g. level 2 waits 0.4 s; the tutorial
		// always waits 1 s.
		if (!Control.tutorialMode)	yield return new WaitForSeconds(0.6f - UserData.Instance().GetDelayLevel()*0.1f);
		else yield return new WaitForSeconds(1f);
		GameObject newBall = null;
		switch (type) {
		// Any type without its own case falls back to the normal ball prefab.
		case BallType.NORMAL: newBall = (GameObject) Instantiate(Resources.Load("Ball_Normal")); break;
		case BallType.CANNON: newBall = (GameObject) Instantiate(Resources.Load("Ball_Cannon")); break;
		case BallType.ICE: newBall = (GameObject) Instantiate(Resources.Load("Ball_Ice")); break;
		case BallType.PUSH: newBall = (GameObject) Instantiate(Resources.Load("Ball_Push")); break;
		case BallType.THUNDER: newBall = (GameObject) Instantiate(Resources.Load("Ball_Thunder")); break;
		case BallType.SHOTGUN: newBall = (GameObject) Instantiate(Resources.Load("Ball_Shotgun")); break;
		case BallType.ACID: newBall = (GameObject) Instantiate(Resources.Load("Ball_Acid")); break;
		default: newBall = (GameObject) Instantiate(Resources.Load("Ball_Normal")); break;
		}
		// The new ball waits in ballTemp and becomes the driven ball on the next press or touch
		// begin or end.
		TempBall(newBall.gameObject);
	}
	
	public virtual void  ReCreateBall (){
		// Stopping by name first means a second call restarts the delay instead of creating two
		// balls.
		StopCoroutine("ReCreateBall");
		StartCoroutine("ReCreateBall", currentPowerup);
	}
	public virtual void  SetPowerup ( BallType ballType  ){this.currentPowerup = ballType;}
	public virtual BallType GetPowerup (){return currentPowerup;}
	public virtual void  OnDestroy (){Control.isInvulnerable = false;}
	/// <summary>
	/// Destroys every ball-tagged object and cancels any pending ReCreateBall, so no new ball
	/// appears afterwards.
	/// </summary>
	public virtual void ClearBall() {
		GameObject[] _allBall = GameObject.FindGameObjectsWithTag("Ball");
		
		foreach(GameObject taggedBall in _allBall){
			Destroy(taggedBall);
		}
		StopCoroutine("ReCreateBall");
	}
	
	public virtual void  Main (){}
}
