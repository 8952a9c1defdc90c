/*
 * A floating pickup that, when struck by a ball, adds one of six spells to SpellContainner and,
 * the first time each spell is picked, shows a tutorial prefab for it. OnEnable either rolls a
 * random spell in Init or, in tutorial mode, uses TutorialInit, which fixes the thunder spell and
 * a 9999-frame lifetime. randBallType, set there, ties the icon ChangePic shows to the item OnHit
 * adds. The bobbing, timed shrink, shadow and pooling follow the same pattern as HandgunBox.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PowerupBox : MonoBehaviour {
	public float baseRotateSpeed=1, initScale=.5f;
	protected float rotateSpeed=1;
	public GameObject ballIce;
	public GameObject ballShotgun;
	public GameObject ballPush;
	public GameObject ballCannon;
	public GameObject ballThunder;
	public GameObject ballAcid;
	public GameObject handGun;
	public GameObject ballNew;
	public ControlCannon gameControl;
	public GameObject bc;
	public Ball ballCurrent;
	public int timeBeforeDestroy = 300;
	protected int setTimeBeforeDestroy;
	protected int timeCount;
	public int setHitDelay = 10;
	protected int hitDelay = 10;
	public Transform myTransform;
	protected int randBallType;
	protected GameObject shadow;
	public BoxCollider bCollider;
	
	//////////////////////////////////////////////
	/// Initialize
	//////////////////////////////////////////////
	public void Awake () {
		myTransform = gameObject.transform;
		// Kept, for Init to undo the tutorial's longer life on a pooled box.
		setTimeBeforeDestroy = timeBeforeDestroy;
	}
	
	public void OnEnable(){
		if (!Control.tutorialMode)
			Init();
		else
			TutorialInit();
	}
	
	/// <summary>
	/// This only switches one icon on, so Init and TutorialInit clear the spell icons first; 0 to 5
	/// match the spells OnHit grants for the same number, 6 shows handGun, and any other value
	/// pools the box.
	/// </summary>
	public void ChangePic(int numType){
		
		switch (numType){
			case 0:
				ballCannon.active=true;
			break;
			
			case 1:
				ballIce.active=true;
			break;
			
			case 2:
				ballShotgun.active=true;
			break;
			
			case 3:
				ballPush.active=true;
			break;
			
			case 4:
				ballThunder.active=true;
			break;
			
			case 5:
				ballAcid.active=true;
			break;
			
			case 6:
				handGun.active=true;
			break;
			default:
				Delete();
			break;
		}
	}// fn
	
	
	
	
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
		
		// A hit needs a Ball-tagged collider, an expired hitDelay and a name other than a MiniBall
		// clone; the reward runs as a coroutine because OnHit waits partway through.
		if(col.tag=="Ball" && hitDelay <= 0 && col.name != "MiniBall(Clone)"){
			Ball script_Ball = (Ball)col.gameObject.GetComponent("Ball");
			script_Ball.comboCheck = true;
			StartCoroutine(OnHit());
		}
	}
	
	//////////////////////////////////////////////
	/// destory if over time
	//////////////////////////////////////////////
	public void TimeBeforeDestory(){
		// Counts unpaused frames; timeBeforeDestroy is 300 by default but 9999 after TutorialInit.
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
			  // The cast drops the fraction, so a frame shorter than one second removes one whole
			  // step, the same as in HandgunBox.
			  hitDelay = (int)(hitDelay - 1 * Time.deltaTime);
			}
			
		}
		

	}
	
	//////////////////////////////////////////////
	/// Powerup Brink brink
	//////////////////////////////////////////////
	public void Fly(){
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
	
	
	public IEnumerator OnHit(){
		
		// The box spins faster and grows to 0.7 over 0.3 s, then ScaleDown's 0.8 s shrink ends in
		// Delete; the collider stays off throughout, so one ball grants one reward.
		rotateSpeed *= 10;
		iTween.ScaleTo(gameObject, 
						iTween.Hash("scale", new Vector3( 0.7f, 0.7f, 0.7f ), "time", 0.3f, 
									"oncomplete","ScaleDown"));
		bCollider.enabled = false;
		if(shadow!=null)
			shadow.active = false;
		
		
		
		MainAudioSource.mainAudioSource.mute = Control.mute;
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[12];
		MainAudioSource.mainAudioSource.Play();
		
		
		
		if(Control.tutorialMode){
			// Called before the spell is added, so the tutorial hears of the pickup whichever type
			// was rolled.
			TutorialManager.instance.OnGetPowerup();
		}
		// randBallType was fixed by Init or TutorialInit, and it is the same number that chose the
		// icon in ChangePic.
		switch (randBallType){
			case 0:
				SpellContainner.spellContainner.AddItem("CANNON");
				// The 0.5 s wait falls inside the 0.3 + 0.8 = 1.1 s of tweening before Delete;
				// each popup shows once, because its Control flag is set right after it.
				yield return new WaitForSeconds(0.5f);
				if(!Control.tutorialCannon){
					Instantiate(Resources.Load("UI_Tutorial_Cannon") );
					Control.tutorialCannon = true;
				}
			break;
			
			
			
			
			case 1:
				SpellContainner.spellContainner.AddItem("ICE");
				yield return new WaitForSeconds(0.5f);
				if(!Control.tutorialIce){
					Instantiate(Resources.Load("UI_Tutorial_Ice") );
					Control.tutorialIce = true;
				}
			break;
			
			
			
			case 2:
				SpellContainner.spellContainner.AddItem("SHOTGUN");
				yield return new WaitForSeconds(0.5f);
				if(!Control.tutorialShotgun){
					Instantiate(Resources.Load("UI_Tutorial_Shotgun") );
					Control.tutorialShotgun = true;
				}
			break;
			
			
			case 3:
				SpellContainner.spellContainner.AddItem("PUSH");
				yield return new WaitForSeconds(0.5f);
				if(!Control.tutorialBouncing){
					Instantiate(Resources.Load("UI_Tutorial_Bouncing") );
					Control.tutorialBouncing = true;
				}
			break;
			
			
			
			case 4:
				SpellContainner.spellContainner.AddItem("THUNDER");
				yield return new WaitForSeconds(0.5f);
				// Unlike the other cases, the thunder popup is also held back in tutorial mode,
				// which always rolls thunder.
				if(!Control.tutorialThunder && !Control.tutorialMode){
					Instantiate(Resources.Load("UI_Tutorial_Thunder") );
					Control.tutorialThunder = true;
				}
			break;
			
			
			case 5:
				SpellContainner.spellContainner.AddItem("ACID");
				yield return new WaitForSeconds(0.5f);
				if(!Control.tutorialAcid){
					Instantiate(Resources.Load("UI_Tutorial_Acid") );
					Control.tutorialAcid = true;
				}
			break;
		}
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
		
		
		ballCannon.active = false;
		ballIce.active = false;
		ballThunder.active = false;
		ballPush.active = false;
		ballShotgun.active = false;
		ballAcid.active = false;
		// The int Range excludes 6, so one of the six spells 0 to 5 is picked.
		randBallType = Random.Range(0, 6);
		ChangePic(randBallType);
		timeCount = 0;
		hitDelay = setHitDelay;
		timeBeforeDestroy = setTimeBeforeDestroy;
	}
	
	
	
	public void TutorialInit(){
		
		myTransform.localScale = new Vector3(initScale, initScale, initScale);
		rotateSpeed = baseRotateSpeed;
		bCollider.enabled = true;
		
		if(shadow!=null)
			shadow.active = true;
		else
			shadow = (GameObject) Instantiate(Resources.Load("Fx_shadow"), transform.position, Quaternion.identity);
		
		shadow.transform.position = new Vector3( myTransform.position.x, 0.05f, myTransform.position.z);
		
		
		ballCannon.active = false;
		ballIce.active = false;
		ballThunder.active = true;
		ballPush.active = false;
		ballShotgun.active = false;
		ballAcid.active = false;
		// Fixed to 4, the thunder spell, so the tutorial pickup is always the same.
		randBallType = 4;
		ChangePic(4);
		timeCount = 0;
		hitDelay = setHitDelay;
		// About 9999 unpaused frames pass before the shrink starts.
		timeBeforeDestroy = 9999;
	}
	
	
}//class
