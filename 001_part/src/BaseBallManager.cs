/*
 * Turns clicks and taps into thrown balls for dodgeball mode, with throws limited by a clip that
 * refills on a timer. Input comes from EventManager events registered in Start and removed in
 * OnDestroy. Both handlers pass a screen point to ThrowBall, which raycasts, spawns the prefab for
 * currentPower and pushes it toward the hit point. Each throw spends one ammo, an empty clip
 * starts a Reload coroutine, and UpdateAmmo refreshes the text after every change.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class BaseBallManager : MonoBehaviour {

	public static BaseBallManager instance; // For EventListener

	// public fields =================
	public TextMesh txtAmmo;

	// For limit throwball =================
	public float baseballForce = 600f;
	public BallType currentPower = BallType.NORMAL;
	public int ballPerClip = 6;
	public float reloadTime = 3.0f;

	public float yForce = 20f;
	[HideInInspector]
	public bool onReload = false;
	
	// private fields ===================
	private int ammo;
	// Use this for initialization
	public virtual void Awake ()
	{
		instance = this;
		if (Control.state != GameState.DODGEBALL)
			Destroy (this);
	}

	public virtual void Start () 
	{
		//Register Function
		EventManager.OnMouseClick += OnMouseClick;
		EventManager.OnTouchBegan += OnTouchBegan;
		
		ammo = ballPerClip;
		UpdateAmmo ();

		currentPower = BallType.NORMAL;
	}

	public virtual void Update (){
		InvulnerableControl ();
	}

	public virtual void OnDestroy(){
		instance = null; // Unregister reference
		// Unregister function
		EventManager.OnMouseClick -= OnMouseClick;
		EventManager.OnTouchBegan -= OnTouchBegan;
		
	}
	
	public virtual void OnMouseClick ()
	{
		if (Control.gameState == "PLAY" && !Control.pause)
			ThrowBall (Input.mousePosition);
	}

	public virtual void OnTouchBegan() {
		if (Control.gameState == "PLAY" && !Control.pause)
			ThrowBall (Input.touches [0].position);
	}

	public virtual void ThrowBall(Vector3 pos)
	{
		if (Control.gameState == "PLAY" && ammo > 0)
		{
			// throw ball to target

			RaycastHit hit = new RaycastHit ();
			Ray ray = Camera.mainCamera.ScreenPointToRay (pos);
			
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) 
			{
				Debug.Log("Throw baseball at" + hit.collider.name);

				string type = null;
				switch(currentPower){
				case BallType.NORMAL:
					type = "BaseBall_Normal";
					break; 
				case BallType.THUNDER:
					type = "BaseBall_Thunder";
					break; 
				case BallType.ACID:
					type = "BaseBall_Acid";
					break; 
				case BallType.SHOTGUN:
					type = "BaseBall_Shotgun";
					break; 
				case BallType.CANNON:
					type = "BaseBall_Cannon";
					break;
				case BallType.ICE:
					type = "BaseBall_Ice";
					break;
				case BallType.PUSH:
					type = "BaseBall_Push";
					break;
				}
				Debug.Log (currentPower);
				Debug.Log (type);
				
				GameObject ball = Instantiate(Resources.Load("BaseBall/" + type)
				                              ,new Vector3 (0,1f,120)
				              				  ,Quaternion.identity) as GameObject;

				Vector3 v = hit.point - ball.transform.position;

				// Normalising first makes the push the same strength, 600 by default, however far
				// away the hit is.
				v = v.normalized * baseballForce;
				
				// The vertical part is replaced, not added. With yForce 20 and a hit at y = 2 it
				// becomes 20 + 2 * 5 = 30, so higher targets get a steeper lob.
				v.y = yForce + hit.point.y * 5;
				
				// Add forward force
				ball.rigidbody.AddForce(v);

				Ball bScript = (Ball)ball.GetComponent(typeof(Ball));
				bScript.state = State.MOVE;

				ammo--;
				UpdateAmmo();

				// At zero, the ammo check in ThrowBall blocks every throw until the coroutine
				// refills the clip after reloadTime seconds.
				if (ammo <= 0)
					StartCoroutine(Reload(reloadTime));

				if (currentPower == BallType.SHOTGUN){
					// Mini balls follow the main shotgun ball. A power of 2 gives 5 of them, and
					// an AREA upgrade of 2 gives spreadRange 15 + 14 = 29.
					int numBullet = 3 + UserData.Instance().GetPower();

					int spreadRange =  15 +
							  7 * UserData.Instance().GetBallData(BallType.SHOTGUN, BALLUPGRADETYPEKEY.AREA);

					for(int i = 0; i < numBullet; i++){
						GameObject gob = (GameObject)Instantiate(Resources.Load("MiniBall"), new Vector3 (0,1f,120), Quaternion.identity);
						Rigidbody gobRigidbody = (Rigidbody)gob.gameObject.GetComponent(typeof(Rigidbody));
						
						//aim at current mouse position
						v.y = yForce;
						gobRigidbody.AddForce(v);
						
						//add spread
						float xForce = UnityEngine.Random.Range(-spreadRange, spreadRange);
						float ySpread = UnityEngine.Random.Range(-10.0f, 15.0f);
						float zForce = UnityEngine.Random.Range(-5.0f, 5.0f);
						gobRigidbody.AddForce(xForce, ySpread, zForce);
				}
			}
			}
		}
	}

	public virtual IEnumerator Reload(){
		ammo = 0;
		onReload = true;
		UpdateAmmo ();
		yield return new WaitForSeconds (reloadTime);
		ammo = ballPerClip;
		onReload = false;
		UpdateAmmo ();
	}

	/// <summary>
	/// This overload leaves ammo as it is, so "Reloading..." shows only when ammo is already zero,
	/// as it is when ThrowBall calls it.
	/// </summary>
	public virtual IEnumerator Reload(float time){
		onReload = true;
		UpdateAmmo ();
		yield return new WaitForSeconds (time);
		ammo = ballPerClip;
		onReload = false;
		UpdateAmmo ();
	}

	public virtual void UpdateAmmo(){
		if (txtAmmo != null){
			if (ammo > 0)
				txtAmmo.text = "Ammo " + ammo + "/" + ballPerClip;
			else
				txtAmmo.text = "Reloading...";
		}
	}

	/// <summary>
	/// Runs only during unpaused play, so paused time does not use up invulnerability. The flag
	/// stays true until the remaining time reaches zero or below.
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
