/*
 * Runs the sword controls of the kendo mode and removes itself in any other game state. Mouse and
 * touch events arrive through EventManager: a click or touch start raycasts for power-up boxes, a
 * drag or touch move places the sword at the pointer and turns it, and a release clears the swipe
 * totals. The screen movement since the last drag frame is kept in deltaMousePos, which KendoSword
 * reads to decide whether a contact is a real swing. Update counts down the invulnerability timer
 * kept in Control.
 */
using UnityEngine;

public class KendoManager : MonoBehaviour
{
	static public KendoManager instance;
	public BallType currentPower = BallType.NORMAL;
	public GameObject kendo;
	public Transform kendoTip;
	public Transform kendoHilt;
	public Transform kendoHit;
	public float swipeSpeed = 0.5f;
	public Vector3 startPos = Vector3.zero;
	public Vector3 lastPos = Vector3.zero;
	public Vector3 endPos=Vector3.zero;
	public float inputX = 0;
	public float inputY = 0;
	public Vector3 hilt;
	public Vector3 deltaMousePos;

	private Vector3 startMousePos;
	private Vector3 previousMousePos;
	private Transform startKendoPos;

	public void Awake ()
	{
		// instance is set before the state check, so a copy that destroys itself briefly holds it;
		// OnDestroy then sets it back to null.
		instance = this;
		if(Control.state != GameState.KENDO)
			Destroy(gameObject);
	}

	public void Start ()
	{
		// The sword takes the main camera's parent as its own parent, so it follows that transform
		// while drag positions are placed relative to the camera.
		kendo.transform.parent = Camera.mainCamera.transform.parent.transform;
		
		// These handlers go onto static events and are removed in OnDestroy; without that, the
		// events would keep calling a destroyed object.
		EventManager.OnMouseClick += OnMouseClick;
		EventManager.OnMouseRelease += OnMouseRelease;
		EventManager.OnMouseDrag += OnMouseDrag;
		EventManager.OnTouchBegan += OnTouchBegan;
		EventManager.OnTouchMoved += OnTouchMoved;
		EventManager.OnTouchEnded += OnTouchEnded;
		
		startKendoPos = kendoTip;
		hilt =kendoHilt.transform.position;		
		currentPower = BallType.NORMAL;
	}
	
	public void Update()
	{
		InvulnerableControl();
	}
	
	public void OnDestroy ()
	{
		instance = null;
		EventManager.OnMouseClick -= OnMouseClick;
		EventManager.OnMouseRelease -= OnMouseRelease;
		EventManager.OnMouseDrag -= OnMouseDrag;
		EventManager.OnTouchBegan -= OnTouchBegan;
		EventManager.OnTouchMoved -= OnTouchMoved;
		EventManager.OnTouchEnded -= OnTouchEnded;
	}

	public void OnMouseClick ()
	{
		if(Control.gameState == "PLAY" && !Control.pause) {
			CollectPowerup(Input.mousePosition);
		}
	}
	
	public void OnMouseDrag()
	{
		// previousMousePos starts at zero and is not reset on release, so the first drag frame
		// measures its delta from the last position seen, or from the screen origin.
		if (Control.gameState == "PLAY" && !Control.pause) {
			startMousePos = Input.mousePosition;
			deltaMousePos = (startMousePos - previousMousePos);
			SwipeCheck (startMousePos);
			MoveKendoToPoint (startMousePos);
			UpdateKendoRotation (startMousePos, previousMousePos);
			previousMousePos = Input.mousePosition;
		}
	}
	
	public void OnMouseRelease()
	{
		if(Control.gameState == "PLAY" && !Control.pause) {
			CheckEnd(Input.mousePosition);
		}
	}
	
	public void OnTouchBegan()
	{	
		if(Control.gameState == "PLAY" && !Control.pause) {
			CollectPowerup((Vector3)Input.touches[0].position);
		}
	}
	
	public void OnTouchMoved()
	{
		if (Control.gameState == "PLAY" && !Control.pause) {
			startMousePos = (Vector3)Input.touches [0].position;
			deltaMousePos = (startMousePos - previousMousePos);
			SwipeCheck (startMousePos);
			MoveKendoToPoint (startMousePos);
			UpdateKendoRotation (startMousePos, previousMousePos);
			previousMousePos = (Vector3)Input.touches [0].position;
		} 
	}
	
	public void OnTouchEnded()
	{
		if(Control.gameState == "PLAY" && !Control.pause) {
			CheckEnd((Vector3)Input.touches[0].position);
		}
	}
	
	public void CheckStart (Vector3 pos)
	{
		startPos = pos;
	}
	
	/// <summary>
	/// Adds the scaled move from the current point back to the previous one. With endPos (100,50),
	/// pos (120,40) and swipeSpeed 0.5, speed is (-20,10), so inputX falls by 10 and inputY rises
	/// by 5.
	/// </summary>
	public void SwipeCheck (Vector3 pos)
	{ 
		Vector3 speed = endPos - pos;
		inputX += speed.x * swipeSpeed;
		inputY += speed.y * swipeSpeed;
		endPos = pos;	
	}
	
	public void CheckEnd (Vector3 pos)
	{	
		inputX = 0;
		inputY = 0;
	}
	
	public void Slash ()
	{
		CheckHit();
	}

	public void CheckHit ()
	{ 
		// Every collider tagged Enemy within 11 units of the sword takes a normal hit, however
		// many there are.
		Vector3 pos = kendo.transform.position;
		float radius = 11;
		Collider[] objCollider = Physics.OverlapSphere(pos, radius);
		for(int i=0; i<objCollider.Length; i++)
		{
			if(objCollider[i] == null) continue;
			if(objCollider[i].tag == "Enemy")
			{
				Enemy currentEnemy = (Enemy)objCollider[i].gameObject.GetComponent(typeof(Enemy));
				currentEnemy.OnHit(BallType.NORMAL);
			}
			
		}
	}
	
	public void CollectPowerup (Vector3 pos)
	{ 
		RaycastHit hit = new RaycastHit();
		
		// Only the first collider along the ray counts, so a power-up box behind another collider
		// is not collected. The box's coroutine runs on this behaviour.
		if (Physics.Raycast(Camera.mainCamera.ScreenPointToRay(pos), out hit, Mathf.Infinity)) {
			if(hit.collider.tag == "powerUp") {
				PowerupBox powerupBox = (PowerupBox)hit.collider.GetComponent(typeof(PowerupBox));
				StartCoroutine(powerupBox.OnHit());
			}
        }	
	}
		
	public void MoveKendoToPoint (Vector3 pos)
	{ 
		Vector3 point = GetWorldPos(pos);
		// The sword height is held between 0.25 and 3, whatever the pointer height.
		point.y = Mathf.Clamp(point.y, 0.25f, 3);
		kendo.transform.position = point;
		kendoHit.transform.position = point;
	}
			
	public Vector3 GetWorldPos (Vector2 pos)
	{ 
		Vector3 tmpPos = (Vector3)pos;
		// A depth of 10 puts the point 10 units in front of the camera. The Vector2 parameter
		// drops any z the caller passed.
		tmpPos.z = 10;
		Vector3 newPos = Camera.main.ScreenToWorldPoint(tmpPos);
		newPos.y = newPos.y - 0;
		return newPos;
		
	}
	
	public void UpdateKendoRotation (Vector3 pos , Vector3 lastPos)
	{
		// Both angles come from the hilt-to-tip offset, converted from radians to degrees. If the
		// tip lies d further along z than the hilt with equal x and y, both atan2 calls give 180,
		// so the rotation is (90, 360, 0).
		float angle = -Mathf.Atan2((kendoHilt.position.y - kendoTip.position.y) , (kendoHilt.position.z -kendoTip.position.z)) * 180 / Mathf.PI + 270;
		float angle2 = Mathf.Atan2((kendoHilt.position.x - kendoTip.position.x) , (kendoHilt.position.z -kendoTip.position.z)) * 180 / Mathf.PI + 180;
		kendoTip.localEulerAngles = new Vector3 (angle , angle2,0);
	}
	
	public void InvulnerableControl () 
	{ 
		if(Control.gameState == "PLAY" && !Control.pause) {
			// The timer only runs down while playing and unpaused. It can go below zero: at 0.01
			// with a 0.016 frame it reaches -0.006, and the flag is cleared on the next frame.
			if(Control.invulnerableTime > 0) 
			{
				Control.invulnerableTime -= Time.deltaTime;
				Control.isInvulnerable = true;
			}
			else if(Control.isInvulnerable) {
				Control.isInvulnerable = !Control.isInvulnerable;
			}
		}
	}
}
