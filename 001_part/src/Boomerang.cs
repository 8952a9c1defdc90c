/*
 * Runs a spinning projectile that chases enemies for a limited time. Start begins a two-second
 * self-destruct. Each non-power-up collision restarts it at 1.5 seconds and turns the projectile
 * toward an enemy. Enemy contacts deal a PUSH hit, and the projectile is removed after maxEnemyHit
 * of them. OnDestroy resets the combo unless an enemy or power-up was touched.
 */
using UnityEngine;
using System.Collections;

public class Boomerang : MonoBehaviour {
	
	public TrailRenderer tail;
	public DontGoThroughThing dgtt;
	public Transform boomerang;
	public GameObject shadow;
	
	/// <summary>
	/// Enemy contacts allowed before the projectile destroys itself.
	/// </summary>
	public int maxEnemyHit = 3;
	
	[HideInInspector]
	public int bounceSpeed;
	[HideInInspector]
	public int damage;
	[HideInInspector]
	public bool ballOutOfRange = false;
	[HideInInspector]
	public bool comboCheck = false;
	
	private	int hitEnemyCount=0;
	
	Transform thisTransform;
	
	public RaycastHit shadowHit;
	
	
	public void Start () {
		tail.startWidth = 0.3f;
		thisTransform = transform;
		if(shadow!=null)
			shadow.active=true;
		else
			shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow_ball"),new Vector3(thisTransform.position.x, 0.0025f, thisTransform.position.z),Quaternion.identity);
		
		// The string form is used so StopCoroutine("ResetCountdown") elsewhere can cancel this
		// countdown.
		StartCoroutine("ResetCountdown",2f);
	}
	
	/// <summary>
	/// This uses the same per-type formula as Ball.BallDamage. NORMAL level 3 gives 10+3*10 = 40.
	/// </summary>
	public static int BallDamage(BallType type,int level)
	{
		int dmg = 1;
		switch(type)
		{
			case BallType.NORMAL:
				 dmg = 10+(level*10);
			break;
			case BallType.CANNON:
				 dmg = 10+(level*8);
			break;
			case BallType.ICE:
				 dmg = 10+(level*8);
			break;
			case BallType.PUSH:
				 dmg = 10+(level*12);
			break;
			case BallType.THUNDER:
				 dmg = 10+(level*7);
			break;
			case BallType.SHOTGUN:
				 dmg = 5+(level*5);
			break;
			case BallType.ACID:
				 dmg = 5+(level*4);
			break;
			
		}
		
		return dmg;
	}
	
	public void Update () {
		if(!Control.pause)
		{
			MoveShadow();
			Spin();
		}
	}
	
	public void MoveShadow()
	{
		if(shadow!=null)
		if(Physics.Raycast(thisTransform.position,Vector3.down,out shadowHit))
		{
			shadow.transform.position = shadowHit.point+(Vector3.up*0.0001f);
		}
	}
	
	public void OnDestroy()
	{	
		Debug.Log ("Destroy ball : OnDestroy");
		
		if(shadow!=null)
			Destroy(shadow);
		
		if(comboCheck == false)
		Control.ResetCombo();
	}
	
	public void OnDisable()
	{
	if(shadow!=null)	
		shadow.active=false;
	}
	
	public void OnEnable()
	{
		if(shadow!=null)
		shadow.active=true;
	}
	
	public void OnCollisionEnter(Collision col)
	{	
		Enemy huCtrl = null;
		
		if(col.gameObject.tag=="Enemy")
		{			
			comboCheck = true;
			
			huCtrl = (Enemy) col.gameObject.GetComponent(typeof(Enemy));
			huCtrl.OnHit(BallType.PUSH);
			hitEnemyCount++;
			
			// The countdown is stopped first so it does not also fire on an object that is already
			// being destroyed.
			if(hitEnemyCount >= maxEnemyHit)
			{
				StopCoroutine("ResetCountdown");
				Destroy(this.gameObject);
			}
		}
		

		if(col.gameObject.tag=="powerUp")
		{
			Debug.LogError("hit powerup");
			comboCheck = true;
		}
		
		// Any collision that is not a power-up, walls included, redirects the projectile toward
		// enemies.
		if(col.gameObject.tag!="powerUp")
		{
			Vector3 direct;
			int i=0;
			GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
			for(int len = enemies.Length;i < len; i++)
			{
				// With at least one enemy present, the self-destruct restarts at 1.5 seconds.
				// Without enemies, the earlier countdown keeps running.
				StopCoroutine("ResetCountdown");
				StartCoroutine("ResetCountdown",1.5f);
				
				huCtrl = (Enemy) enemies[i].GetComponent(typeof(Enemy));
				
				if(huCtrl.dead == true)
					continue;
				
 				direct = enemies[i].transform.position  - thisTransform.position;
				direct.Normalize();
				
				bounceSpeed = UserData.Instance().GetBallData(BallType.PUSH,BALLUPGRADETYPEKEY.AREA)*10;
				// The speed is fixed at 10 and does not depend on the upgrade. Each live enemy
				// overwrites the velocity, so the last one in the array sets the direction.
				direct *= 10;
				
				rigidbody.velocity = Vector3.zero;
				
				rigidbody.velocity = direct;
			}
			
			
		}
		
	}
	
	
	public IEnumerator ResetCountdown(float time)
	{
		yield return new WaitForSeconds(time);
		BallReset();
	}
	public void BallReset()
	{
		Destroy(this.gameObject);
		Control.scoreChain=0;
	}
	
	public void Spin()
	{
		// The spin is applied per rendered frame, so its speed depends on frame rate: at 60 fps
		// that is 2100 degrees a second.
		thisTransform.Rotate(0,-35,0,Space.Self);
	}
}
