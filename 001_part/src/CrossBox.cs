/*
 * Runs a spinning, bobbing collectible that a ball hit turns into one cross for the user. Init,
 * run from OnEnable outside tutorial mode, resets scale, spin, collider, shadow and timers. Update
 * counts frames toward shrinking it away. OnTriggerEnter accepts an object tagged Ball, other than
 * "MiniBall(Clone)", once the hit delay is over. OnHit then speeds up the spin, plays a sound,
 * credits the cross and shows the cross UI, and ScaleDown followed by Delete removes the
 * collectible.
 */
using UnityEngine;
using System.Collections;

public class CrossBox:MonoBehaviour {

	public float baseRotateSpeed=1;
	public float initScale=0.5f;
	protected float rotateSpeed=1;
	public int timeBeforeDestroy=300;
	protected int timeCount=0;

	public int setHitDelay=10;
	protected int hitDelay=10;

	private Transform myTransform;
	protected GameObject shadow;
	public BoxCollider bCollider;



	public virtual void Awake () {
		myTransform=gameObject.transform;
	}

	public virtual void OnEnable(){
	    if (!Control.tutorialMode)
		    Init();
	}

	public virtual void OnDestroy(){
		if(shadow!=null){
			Destroy(shadow);
			shadow=null;
		}
	}

	public virtual void OnDisable(){
		// The shadow is destroyed rather than hidden, so the next Init loads a fresh one.
		if(shadow!=null){
			Destroy(shadow);
			shadow=null;
		}
	}

	public virtual void OnTriggerEnter(Collider col){
		if(col.tag=="Ball" && hitDelay<=0 && col.name!="MiniBall(Clone)"){
			Ball ball = (Ball)col.gameObject.GetComponent("Ball");
			ball.comboCheck=true;
			OnHit();
		}
	}

	public virtual void TimeBeforeDestory(){
		timeCount++;

		// With the default of 300, ScaleDown runs on every unpaused frame from the 300th after
		// Init onward.
		if(timeCount>=timeBeforeDestroy){
			ScaleDown();
			if(shadow!=null) shadow.active = false;
		}
	}

	public virtual void Update () {
		if(!Control.pause){
			TimeBeforeDestory();
			Fly();
			
			// The cast truncates. With a frame time under one second, 10 - 0.016 = 9.984 becomes
			// 9, so the delay counts down by one per frame.
			if(hitDelay>0)hitDelay=(int)(hitDelay-Time.deltaTime);
		}
	}

	public virtual void Fly () {
		Vector3 position=transform.position;
		// myTransform is this same transform, so each frame adds a small sine offset on top of the
		// current height.
		position.y=myTransform.position.y+(0.005f*Mathf.Sin( Time.time ));
		transform.position=position;
		transform.Rotate(0,rotateSpeed,0);
	}

	public virtual void ScaleDown(){
		iTween.ScaleTo(this.gameObject,new Hashtable{{"scale",Vector3.zero},{"time",0.8f},{"easetype","EaseInCirc"},{"oncomplete","Delete"}});
	}

	public virtual void Delete(){
		Destroy(this.gameObject);
	}

	public virtual void OnHit(){
	    rotateSpeed *= 10;
	    iTween.ScaleTo(this.gameObject, new Hashtable{{"scale",new Vector3( 0.7f, 0.7f, 0.7f)}, {"time",0.3f}, {"oncomplete","ScaleDown"}});
	    bCollider.enabled=false;
	    if(shadow!=null) shadow.active = false;

	    MainAudioSource.mainAudioSource.mute = Control.mute;
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[12];
		MainAudioSource.mainAudioSource.Play();

		//display cross
		UserData.Instance().AddCross(1);
		ShowCrossUI();
	}

	public virtual void ShowCrossUI(){
		if(!UI_cross.instance) Instantiate( Resources.Load("UI_cross") );
		else UI_cross.instance.ReCount();
	}

	public virtual void Init(){
		myTransform.localScale=new Vector3(initScale, initScale, initScale);
		rotateSpeed=baseRotateSpeed;
		bCollider.enabled=true;
		if(shadow!=null){
			shadow.active=true;
		}
		else shadow = (GameObject)Instantiate( Resources.Load("Fx_shadow"), transform.position, Quaternion.identity );
	    shadow.transform.position = new Vector3(myTransform.position.x, 0.05f, myTransform.position.z);
		timeCount=0;
		hitDelay=setHitDelay;
	}
}
