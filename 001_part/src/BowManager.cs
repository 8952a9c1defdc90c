/*
 * Drives bow mode as a drag-and-release aim: a press places a target marker, a drag moves it, and
 * a release fires a projectile toward it. Mouse and touch events registered in Start feed
 * StartArrow, MoveArrow and ShootArrow in that order. The three share startPos, the hit field and
 * arrowTarget, and the marker lives only between press and release. ShootArrow picks the prefab
 * for currentPower, and shotgun power adds spreading mini balls. Update also counts down the
 * invulnerability timer kept in Control.
 */
using UnityEngine;
using System;

[Serializable]
public class BowManager : MonoBehaviour {

	public static BowManager instance; // For EventListener

	// public fields ===================
	public Vector3 startPos;
	public Vector2 endPos;
	
	public float minimumArrowRange = 6;

	public float arrowHigh = 50;
	public int arrowSpeedMultiplier = 5;

	public LayerMask layer;
	[HideInInspector]
	public BallType currentPower = BallType.NORMAL;

	public Transform arrowTarget;

	RaycastHit hit;

	public virtual void Awake ()
	{
		instance = this;
		if (Control.state != GameState.BOW)
			Destroy (this);
	}

	// Use this for initialization
	public virtual void Start () 
	{
		//Register Function
		EventManager.OnMouseClick += OnMouseClick;
		EventManager.OnMouseRelease += OnMouseRelease;
		EventManager.OnMouseDrag += OnMouseDrag;
		EventManager.OnTouchBegan += OnTouchBegan;
		EventManager.OnTouchMoved += OnTouchMoved;
		EventManager.OnTouchEnded += OnTouchEnded;
		EventManager.OnTouchCanceled += OnTouchCanceled;

		currentPower = BallType.NORMAL;
	}

	public virtual void Update (){
		InvulnerableControl ();
	}

	public virtual void OnDestroy(){
		instance = null; // Unregister reference
		// Unregister function
		EventManager.OnMouseClick -= OnMouseClick;
		EventManager.OnMouseRelease -= OnMouseRelease;
		EventManager.OnMouseDrag -= OnMouseDrag;
		EventManager.OnTouchBegan -= OnTouchBegan;
		EventManager.OnTouchMoved -= OnTouchMoved;
		EventManager.OnTouchEnded -= OnTouchEnded;
		EventManager.OnTouchCanceled -= OnTouchCanceled;
	}
	
	// ====Catching input
	public virtual void OnMouseClick () {
		if (Control.gameState == "PLAY" && !Control.pause)
			StartArrow (Input.mousePosition);
	}

	public virtual void OnMouseDrag () {
		if (Control.gameState == "PLAY" && !Control.pause)
			MoveArrow (Input.mousePosition);
	}
	public virtual void OnMouseRelease (){
		if (Control.gameState == "PLAY" && !Control.pause)
			ShootArrow (Input.mousePosition);
	}

	public virtual void OnTouchBegan() {
		if (Control.gameState == "PLAY" && !Control.pause)
			StartArrow (Input.touches [0].position);
	}

	public virtual void OnTouchMoved() {
		if (Control.gameState == "PLAY" && !Control.pause)
			MoveArrow (Input.touches [0].position);
	}

	public virtual void OnTouchEnded() {
		if (Control.gameState == "PLAY" && !Control.pause)
			ShootArrow (Input.touches [0].position);
	}

	/// <summary>
	/// A cancelled touch still fires, the same as lifting the finger.
	/// </summary>
	public virtual void OnTouchCanceled() {
		if (Control.gameState == "PLAY" && !Control.pause)
			ShootArrow (Input.touches [0].position);
	}
	// ==== end of input =====

	public virtual void StartArrow (Vector3 pos) {
		if (Control.gameState == "PLAY" && !Control.pause) {
			Debug.Log("Bow start : " + pos);
		
			// Removing an earlier marker keeps at most one alive if a press arrives without a
			// matching release.
			if (arrowTarget != null)
				Destroy (arrowTarget.gameObject);
			
			// Only colliders on the layer mask count. A press that hits nothing leaves arrowTarget
			// null, so the later drags and the release do nothing.
			if (Physics.Raycast(Camera.mainCamera.ScreenPointToRay(pos), out hit, Mathf.Infinity, layer)) 
			{
				startPos = hit.point;
				GameObject target = (GameObject)Instantiate(Resources.Load("ArrowTarget")
				                                            ,new Vector3 (0, 0, 116)
				                                            ,Quaternion.identity);
				arrowTarget = (Transform)target.GetComponent(typeof(Transform));
				
				Debug.Log("Throw baseball at" + hit.collider.name);
			}
		}
	}
	
	public virtual void MoveArrow (Vector3 pos) {
		if (Control.gameState == "PLAY" && !Control.pause){
			if (Physics.Raycast(Camera.mainCamera.ScreenPointToRay(pos), out hit, Mathf.Infinity, layer)) 
			{
				// The marker moves opposite to the drag, like a slingshot. Starting at x 0, z 10
				// and dragging to x 2, z 7 puts it at (-2, 0, 119).
				float z = startPos.z - hit.point.z;
				float x = startPos.x - hit.point.x;
				if (arrowTarget != null)
					arrowTarget.transform.position = new Vector3 (x, 0, 116 + z);
			}
		}
	}
		
	public virtual void ShootArrow (Vector3 pos) {
		if (Control.gameState == "PLAY" && !Control.pause) {
			endPos = pos;

			string type = null;
			switch(currentPower){
			case BallType.NORMAL:
				type = "Bow_Normal";
				break; 
			case BallType.THUNDER:
				type = "Bow_Thunder";
				break; 
			case BallType.ACID:
				type = "Bow_Acid";
				break; 
			case BallType.SHOTGUN:
				type = "Bow_Shotgun";
				break; 
				case BallType.CANNON:
				type = "Bow_Cannon";
					break;
				case BallType.ICE:
					type = "Bow_Ice";
					break;
				case BallType.PUSH:
					type = "Bow_Push";
					break;
			}
			
			GameObject ball = null;

			if (arrowTarget != null){
				// Measured from the launch point (0, 1, 118). A marker at (-2, 0, 119) gives a
				// length of about 2.45, under the default 6, so nothing is fired.
				Vector3 v = arrowTarget.position - new Vector3 (0, 1f, 118);
				
				if (v.magnitude > minimumArrowRange){
					// A marker at (0, 0, 126) gives (0, -1, 8), about 8.06 long, which becomes (0,
					// -5, 40) + (0, 50, 0) = (0, 45, 40).
					v = v * arrowSpeedMultiplier + new Vector3 (0 ,arrowHigh ,0);
				
				
					ball = (GameObject)Instantiate(Resources.Load("Bow/" + type), new Vector3 (0,1f,118), Quaternion.identity);
				// Add forward force
					ball.rigidbody.AddForce(v);

					Ball bScript = (Ball)ball.GetComponent(typeof(Ball));
					bScript.state = State.MOVE;
					
					if (currentPower == BallType.SHOTGUN){
						// Uses the same count and spread rule as the baseball shotgun, but here
						// the mini balls keep the full arrow force, lift included.
						int numBullet = 3 + UserData.Instance().GetPower();
						
						int spreadRange =  15 +
							7 * UserData.Instance().GetBallData(BallType.SHOTGUN, BALLUPGRADETYPEKEY.AREA);
						
						for(int i = 0; i < numBullet; i++){
							GameObject gob = (GameObject)Instantiate(Resources.Load("MiniBall"), new Vector3 (0,1f,118), Quaternion.identity);
							Rigidbody gobRigidbody = (Rigidbody)gob.gameObject.GetComponent(typeof(Rigidbody));
							
							gobRigidbody.AddForce(v);
							
							//add spread
							float xForce = UnityEngine.Random.Range(-spreadRange, spreadRange);
							float yForce = UnityEngine.Random.Range(-10.0f, 15.0f);
							float zForce = UnityEngine.Random.Range(-5.0f, 5.0f);
							gobRigidbody.AddForce(xForce, yForce, zForce);
						}
					}

				}
			}
			// The marker is removed after every release, whether or not a shot fired, so the next
			// press always starts a fresh aim.
			if (arrowTarget != null) {
				Destroy (arrowTarget.gameObject);
				ball = null;
				arrowTarget = null;
			}
		}
	}

	/// <summary>
	/// Counts Control.invulnerableTime down only during unpaused play and clears isInvulnerable
	/// once the time reaches zero or below.
	/// </summary>
	public virtual void InvulnerableControl () {
		if (Control.gameState == "PLAY" && !Control.pause) {
			if (Control.invulnerableTime > 0) {
				Control.invulnerableTime = Control.invulnerableTime - Time.deltaTime;
				Control.isInvulnerable = true;
			} else {
				if (Control.isInvulnerable)
					Control.isInvulnerable = !Control.isInvulnerable;
			}
		}
	}
}
