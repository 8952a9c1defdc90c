/*
 * A pickup that bobs and spins in place and, when struck by a thrown ball, gives the player one of
 * four gun types. Each enable outside tutorial mode resets scale, spin, collider and shadow, then
 * picks a random gun and shows its child mesh. Update counts frames toward a timed shrink and runs
 * down the hit delay. A hit or the timeout shrinks the box to zero, and it is then handed to
 * ObjectPool.instance.PoolObject.
 */
using UnityEngine;

[System.Serializable]
public class HandgunBox : MonoBehaviour {
	public GUNTYPE gunType = GUNTYPE.HANDGUN;
	public float baseRotateSpeed=1, initScale=.5f;
	protected float rotateSpeed=1;
	public int timeBeforeDestroy = 300;
	protected int timeCount;
	public int setHitDelay = 10;
	protected int hitDelay = 10;
	private Transform myTransform;
	protected int randBallType;
	protected GameObject shadow;
	public GameObject[] gunMesh;
	public BoxCollider bCollider;


	public void Awake () {
		myTransform = gameObject.transform;
		AssignGunMesh();
	}

	public void OnEnable(){
		if (!Control.tutorialMode)
			Init();
	}
	
	public void OnDestroy(){
		
		
		if(shadow!=null){
			Destroy(shadow);
			shadow=null;
		}
	}
	
	public void OnDisable(){
		
		
		if(shadow!=null){
			Destroy(shadow);
			shadow=null;
		}
	}
	
	
	
	public void OnTriggerEnter(Collider col){
		
		if(col.tag=="Ball" && hitDelay <= 0 && col.name != "MiniBall(Clone)"){
			Ball script_Ball = (Ball)col.gameObject.GetComponent("Ball");
			script_Ball.comboCheck = true;
			OnHit();
		}
	}
	
	//////////////////////////////////////////////
	/// destory if over time
	//////////////////////////////////////////////
	public void TimeBeforeDestory(){
		// Counted in frames, and only while the game is not paused: with the default 300, the
		// shrink starts on the 300th unpaused Update.
		timeCount++;
		if(timeCount >= timeBeforeDestroy){
			ScaleDown();
			if(shadow!=null)
				shadow.active = false;
		}
	}
	
	public void Update (){
		
		if (!Control.pause)
		{
			TimeBeforeDestory();
			Fly ();
			if(hitDelay > 0){
			  // The int cast drops the fraction, so a frame shorter than one second removes one
			  // whole step: 10 - 0.016 = 9.984 becomes 9, and the default delay ends after ten
			  // frames.
			  hitDelay = (int)(hitDelay - 1 * Time.deltaTime);
			}
			
		}
		

	}
	
	//////////////////////////////////////////////
	/// Powerup Brink brink
	//////////////////////////////////////////////
	public void Fly(){
		// Adds a small sine offset to the current height each frame, so the box drifts up and down
		// with Time.time; the spin is rotateSpeed degrees per frame about Y.
		float xyForce = myTransform.position.y + .005f * Mathf.Sin(Time.time);
		transform.position = new Vector3(transform.position.x, xyForce, transform.position.z);
		
		transform.Rotate(0, rotateSpeed*1, 0);
	}
	
	public void ScaleDown(){
		
		iTween.ScaleTo(gameObject, 
						iTween.Hash("scale", Vector3.zero, "time", 0.8f, 
									"easetype","EaseInCirc",
									"oncomplete","Delete")
									);
	}
	
	
	
	public void Delete(){
		ObjectPool.instance.PoolObject(gameObject);
	}
	
	
	public void OnHit (){
		
		
		
		// The box spins faster and grows to 0.7 over 0.3 s, after which iTween calls ScaleDown,
		// whose 0.8 s shrink ends in Delete.
		rotateSpeed *= 10;
		iTween.ScaleTo(gameObject, 
						iTween.Hash("scale", new Vector3( 0.7f, 0.7f, 0.7f ), "time", 0.3f, 
									"oncomplete","ScaleDown"));
		// With the collider off, no further ball can hit the box; Init turns it back on when the
		// pooled box is enabled again.
		bCollider.enabled = false;
		if(shadow!=null)
			shadow.active = false;
		
		
		
		MainAudioSource.mainAudioSource.mute = Control.mute;
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[12];
		MainAudioSource.mainAudioSource.Play();
		
		
		if (!Control.handgunMode)
			GiveGun(gunType);
	}//fn
	
	
	public void Init(){
		myTransform.localScale = new Vector3(initScale, initScale, initScale);
		rotateSpeed = baseRotateSpeed;
		bCollider.enabled = true;
		if(shadow!=null)
			shadow.active = true;
		else
			shadow = (GameObject) Instantiate(Resources.Load("Fx_shadow"), transform.position, Quaternion.identity);
		
		shadow.transform.position = new Vector3( myTransform.position.x, 0.05f, myTransform.position.z);
		
		timeCount = 0;
		hitDelay = setHitDelay;
		gunType = (GUNTYPE) RandomGunType();
		ShowMesh((int)gunType);
	}//fn
	
	private void AssignGunMesh(){
	
		gunMesh = new GameObject[4];
		// The object is renamed first, so the "HandgunBox/meshNN" path given to GameObject.Find
		// matches its name; NN is the two-digit index from 00 to 03.
		gameObject.name = this.GetType().ToString();
		for (int i=0; i<4; ++i){
			gunMesh[i] = GameObject.Find("HandgunBox/mesh" + string.Format("{0:00}", i) );
			gunMesh[i].SetActive(false);
		}
	
	}
	
	private void ShowMesh(int _id){
		// A pooled box comes back with every mesh switched on, as PowerupBox.Init knows.
		for (int i=0; i<4; ++i) gunMesh[i].SetActive(false);
		gunMesh[_id].SetActive(true);
	}
	
	
	private int RandomGunType(){
		// Returns 0 to 3, since the int Range excludes its upper bound; the same number sets the
		// gun type and indexes gunMesh.
		return Random.Range(0,4);
	
	}//fn
	
	public void GiveGun(GUNTYPE _id){
		Control.gunType= _id;
		
		switch (_id){
			case GUNTYPE.HANDGUN:
				Instantiate(Resources.Load("UI_bullet"));
			break;
			
			case GUNTYPE.BOOMERANG:
				Instantiate(Resources.Load("UI_bullet"));
			break;
			
			case GUNTYPE.HARPOON:
				Instantiate(Resources.Load("UI_bullet"));
			break;
			
			case GUNTYPE.RPG:
				Instantiate(Resources.Load("UI_bullet"));
			break;
		
		}
	}//fn
	
	
}//class
