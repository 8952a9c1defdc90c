/*
 * Drives one thrown ball from placement to removal. Start sets size, fade-in and shadow.
 * FixedUpdate then runs DoState, a small state machine: PLACE and RETURN wait, MOVE counts steps
 * in flight and checks bounds, HIT detaches the trail, and DESTROY fades the ball out and removes
 * it. OnCollisionEnter fires the ball type's effect and moves MOVE to HIT, and BallReset clears
 * the score chain when the object goes.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour {

	public BallType ballType = BallType.NORMAL;
	public State state = State.PLACE;
	public BallColor	ballColor = BallColor.WHITE;
	public Vector3 ballPlacePos;
	
	/// <summary>
	/// Steps the ball must spend in MOVE before a collision can trigger its effect. It also drives
	/// the wider trail once it reaches zero.
	/// </summary>
	public int lostControl=60;
	public int lostControlCount=0;
	public bool	controlAble = true;
	public int	hitDelay = 5;	
	/// <summary>
	/// Physics steps the DESTROY fade lasts before the ball is removed.
	/// </summary>
	public float resetDelay = 120;
	public float resetCount = 0;
	
	public Material startMatt;
	public TrailRenderer tail;
	public Camera	cam;
	
	public float ballMass=0.1f;
	public float speed=1;
	
	public int thunderCount=0;
	
	public bool hitZombie=false;
	public int	damage=0;

	public float ballReturnSpeed=20;
	private Vector3 vReturn;
	
	public float baseScale;
	public float size=1;
	public int pierceCount=2;
	private GameObject	pierceObj;
	public DontGoThroughThing dgtt;
	
	public bool killThis=false;
	
	protected int strikeDelay =0 ;
	public GameObject shadow;
	public int bounceSpeed=0;
	
	public bool isHit=false;
	protected bool useCounted=false;
	
	public Transform thisTransform;
	public bool ballOutOfRange = false;
	
	[HideInInspector]
	public bool comboCheck = false;
	
	public RaycastHit shadowHit;
	
	public void Start () {
		
		thisTransform = transform;
		
		if(shadow!=null)
			shadow.active=true;
		else
		shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow_ball"),new Vector3(thisTransform.position.x, 0.0025f, thisTransform.position.z),Quaternion.identity);
		
		hitZombie=false;
		// With a THUNDER area level of 3 this gives 20 - 6 = 14.
		strikeDelay = 20-2*UserData.Instance().GetBallData(BallType.THUNDER,BALLUPGRADETYPEKEY.AREA);
		
		ballPlacePos = thisTransform.position;
		
		// PUSH balls grow with their area upgrade: level 2 gives 0.2*2+1 = 1.4, then that is
		// multiplied by baseScale.
		if(ballType == BallType.PUSH)
			size = (0.2f*UserData.Instance().GetBallData(BallType.PUSH,BALLUPGRADETYPEKEY.AREA))+1;
		
		size *= baseScale;
		iTween.ScaleTo(transform.gameObject, iTween.Hash("scale", new Vector3(size,size,size), "time",0.5f));
		
		float currentColored = 0;
		Color col = gameObject.renderer.material.color;
		// Alpha starts at 0 so FadeTo can bring the ball in over half a second while it scales up.
		col.a = currentColored = 0;
		gameObject.renderer.material.color = col;
		iTween.FadeTo(transform.gameObject,1,0.5f);
		
		EquipBall();
	}
	
	public void EquipBall()
	{
		int type = UserData.Instance().GetEquipBall();
		// Only NORMAL balls take the equipped decoration texture; special types keep their own
		// material.
		if(ballType==BallType.NORMAL)
		gameObject.renderer.material.mainTexture = DecorateManager.instance.GetBallDec(type);
	}
	
	/// <summary>
	/// Damage grows linearly with level, with a base and a step set per type. NORMAL level 3 gives
	/// 10+3*10 = 40, and SHOTGUN level 2 gives 5+2*5 = 15. Any type not listed gets 1.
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
	
	/// <summary>
	/// The shadow follows the ball every rendered frame, while state logic runs per physics step in
	/// FixedUpdate. Both stop while Control.pause is set.
	/// </summary>
	public void Update () {
		if(!Control.pause)
		{
			MoveShadow();
		}
	}
	
	public void FixedUpdate () {
		if(!Control.pause)
		{
			DoState();
		}
	}
	
	public void MoveShadow()
	{
		if(shadow!=null)
		if(Physics.Raycast(thisTransform.position,Vector3.down,out shadowHit))
		{
			// The shadow is raised 0.0001 above the ground hit so it sits on the surface rather
			// than inside it.
			shadow.transform.position = shadowHit.point+(Vector3.up*0.0001f);
		}
	}

	public void OnDestroy()
	{	
		if(shadow!=null)
			Destroy(shadow);
		
		// The combo resets only for a ball that was launched and touched neither an enemy nor a
		// power-up.
		if(comboCheck==false && state!=State.PLACE)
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
		
		// After the first enemy or power-up contact, later collisions are ignored, except for PUSH
		// balls, which keep redirecting on every hit.
		if(isHit && ballType != BallType.PUSH)
			return;	
		
		if(col.gameObject.tag=="Enemy")
		{
			isHit = true;
			comboCheck = true;
		}
		
		if(col.gameObject.tag=="powerUp")
		{
			Debug.LogError("hit powerup");
			isHit = true;
			comboCheck = true;
		}
		
		// Effects fire only in MOVE, once hitDelay has dropped to 1 or less, and never on
		// power-ups.
		if(hitDelay<=1&&state==State.MOVE&&col.gameObject.tag!="powerUp")
		{
			
			switch(ballType)
			{
				case BallType.CANNON:
					GameObject line = (GameObject)Instantiate(Resources.Load("LineFlash"));
					GameObject explode = (GameObject)Instantiate(Resources.Load("BlastForce"),this.thisTransform.position,this.thisTransform.rotation);
					
					GameObject bomb = (GameObject)Instantiate(Resources.Load("Fx/FxBomb2"),new Vector3(thisTransform.position.x,0.45f,thisTransform.position.z),Quaternion.identity);
					bomb.transform.eulerAngles = new Vector3(bomb.transform.eulerAngles.x,(180),bomb.transform.eulerAngles.z);
					
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[11];
					MainAudioSource.mainAudioSource.Play();
					
					// Shake strength grows with the cannon area level. Level 2 shakes at 0.2+0.15
					// = 0.35 for half a second.
					float shakeFactor = 0.1f * UserData.Instance().GetBallData(BallType.CANNON,BALLUPGRADETYPEKEY.AREA);
					MoveCam.instance.Shake((shakeFactor+.15f),.5f);
				break;
				
				case BallType.ICE:
					GameObject IceFlash = (GameObject)Instantiate(Resources.Load("IceFx"),this.thisTransform.position,this.thisTransform.rotation);
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[26];
					MainAudioSource.mainAudioSource.Play();
				break;
				
				case BallType.PUSH:
				
					int i=0;
					Enemy huCtrl;
					Vector3 direct;
					GameObject[] enemies = GameObject.FindGameObjectsWithTag ("Enemy");
					for(int len = enemies.Length;i < len; i++)
					{
						// Human enemies and dead enemies are skipped. Each remaining enemy
						// overwrites the velocity, so the ball heads toward the last live one in
						// the array.
						if(enemies[i].name != "EnemyHuman(Clone)" && enemies[i].name != "EnemyHumanKid(Clone)" )
						{
		 					huCtrl = (Enemy) enemies[i].GetComponent(typeof(Enemy));
							
							if(huCtrl.dead == true)
								continue;
							
							
		 					direct = enemies[i].transform.position  - thisTransform.position;
							direct.Normalize();
							
							rigidbody.mass = 20;
							// The speed is 20 plus ten per area level: level 2 gives a 40-unit
							// velocity toward the target.
							bounceSpeed = UserData.Instance().GetBallData(BallType.PUSH,BALLUPGRADETYPEKEY.AREA)*10;
							direct *= (20 + bounceSpeed);
							
							rigidbody.velocity = Vector3.zero;
							
							rigidbody.velocity = direct;
						}
					}
				break;
				
				case BallType.THUNDER:
					Instantiate(Resources.Load("ThunderSpell"),this.thisTransform.position,this.thisTransform.rotation);
				break;
			
				case BallType.ACID:
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[27];
					MainAudioSource.mainAudioSource.Play();
					
					GameObject acidFX =	(GameObject)Instantiate(Resources.Load("AcidField"),new Vector3(thisTransform.position.x,0.0001f,thisTransform.position.z-0.5f), Quaternion.identity);
				break;
				
					
			}
		
			// For PUSH this runs again on each later hit, so the ball goes back through HIT and
			// DESTROY from wherever the fade had reached.
			state = State.HIT;
		}
	}
	
	/// <summary>
	/// Waits, then removes the ball the same way as any other reset.
	/// </summary>
	public IEnumerator ResetCountdown(float time)
	{
		yield return new WaitForSeconds(time);
		Debug.LogWarning ("Destroy ball from ResetCountDown. Recreate : RESETCOUNTDOWN");
		BallReset();
	}
	/// <summary>
	/// Destruction is deferred by Unity to the end of the frame, so OnDestroy runs after this and
	/// resets the combo if the ball never scored contact.
	/// </summary>
	public void BallReset()
	{
		Destroy(this.gameObject);
		Control.scoreChain=0;
	}
	
	/// <summary>
	/// Removes this ball and then has the cannon spawn a replacement.
	/// </summary>
	public void BallResetRecreate()
	{
		BallReset();
		ControlCannon.instance.ReCreateBall();
	}
	
	public void DoState () {
		
		GameObject effect=null;
				
		switch(state)
		{
			case State.PLACE://no state
				return;
			
			case State.MOVE:
				
				// The trail widens only after the hitDelay countdown has finished.
				if (hitDelay>0) hitDelay--;
				else
				{
					tail.startWidth=0.3f;
				}
				
				if(ballType==BallType.THUNDER)
				{
					thunderCount++;
					// Every tenth physics step in flight, a THUNDER ball plays its sound and
					// spawns a spark at height 1.2.
					if( thunderCount% 10 ==0 )
					{
						MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[28];
						MainAudioSource.mainAudioSource.Play();
						effect = (GameObject)Instantiate(Resources.Load("FxThunder"), new Vector3(thisTransform.position.x,1.2f,thisTransform.position.z), Quaternion.Euler(0,180,0));
						effect = null;
					}
				}
					
				// A launch counts once, on the ball's first physics step in flight.
				if(!useCounted)
				switch(ballType)
				{
					case BallType.CANNON:
						(VALVIVEXGameCenter.Instance() as VALVIVEXGameCenter).increaseAchievement(ACHIEVEMENTS.USE_CANNON_BALLS,1);
					break;
					case BallType.ICE:
						(VALVIVEXGameCenter.Instance() as VALVIVEXGameCenter).increaseAchievement(ACHIEVEMENTS.USE_ICE_BALLS,1);
					break;
					case BallType.PUSH:
						(VALVIVEXGameCenter.Instance() as VALVIVEXGameCenter).increaseAchievement(ACHIEVEMENTS.USE_MAGNET_BALLS,1);
					break;
					case BallType.THUNDER:
						(VALVIVEXGameCenter.Instance() as VALVIVEXGameCenter).increaseAchievement(ACHIEVEMENTS.USE_THUNDER_BALLS,1);
					break;
					case BallType.SHOTGUN:
						(VALVIVEXGameCenter.Instance() as VALVIVEXGameCenter).increaseAchievement(ACHIEVEMENTS.USE_SHOT_BALLS,1);
					break;
					case BallType.ACID:
						(VALVIVEXGameCenter.Instance() as VALVIVEXGameCenter).increaseAchievement(ACHIEVEMENTS.USE_TOXIC_BALLS,1);
					break;
					default:
					break;
				}
				// This is set on the first MOVE step, so later steps skip the achievement switch.
				useCounted = true;
				
				// The ball is removed once it leaves the lane: x beyond ±8, or z below 80.
				if(thisTransform.position.x < -8 || thisTransform.position.x > 8 || thisTransform.position.z < 80)
				{
					ballOutOfRange = true;
					BallReset();
				}
			break;
			
			
			
			// HIT lasts one step. It moves straight to DESTROY and hands the trail off to fade out
			// on its own, except on PUSH balls, which keep theirs.
			case State.HIT:
				state = State.DESTROY;
				
				if(tail != null && ballType!=BallType.PUSH)
				{
					tail.transform.parent = null;
					tail.autodestruct = true;
					tail = null;
				}
			break;
			
			case State.RETURN://no state
				return;
			
			case State.DESTROY:
				// If resetDelay is 0 this is true on the first step, so the ball is removed with
				// no fade.
				if(resetCount>= resetDelay)
				{	
					BallReset();
				}
				else
				{
					resetCount+=1;
										
					if(resetDelay!=0)
					{
						// Alpha falls linearly: with resetDelay 120, after 60 steps it is 1 -
						// 60/120 = 0.5.
						float colored = 1-(resetCount/resetDelay);
						Color col = gameObject.renderer.material.color;
						col.a = colored;
						gameObject.renderer.material.color = col;
						
						// The shadow loses 0.002 on x and z each step until its x scale is no
						// longer positive.
						if(shadow.transform.localScale.x >0)
						{
							float sSize = shadow.transform.localScale.x - 0.002f;
							Vector3 sTran= shadow.transform.localScale;
							sTran.x = sSize;
							shadow.transform.localScale = sTran;
							
							float sSize2 = shadow.transform.localScale.z - 0.002f;
							Vector3 sTran2= shadow.transform.localScale;
							sTran2.z = sSize2;
							shadow.transform.localScale = sTran2;
						}
					}
				}
			break;
		}
	}
}
