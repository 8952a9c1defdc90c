/*
 * Runs a spinning collectible box that opens when a ball hits it and otherwise shrinks away after
 * a timeout. While unpaused, Update counts frames, spins the spin group, moves the shadow and runs
 * down a short hit delay during which balls are ignored. A hit opens the box, disables its
 * collider, plays a sound and spawns a CollectibleItem. Both paths end in ScaleDown, whose tween
 * calls Delete. The shadow is a separate object, so it is destroyed whenever the box is disabled
 * or destroyed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CollectibleBox : MonoBehaviour 
{
	
	public float baseRotateSpeed = 1.0f;
	public float initScale = 0.5f;
	
	protected float rotateSpeed = 1.0f;
	
	/// <summary>
	/// Counted in frames, not seconds: 300 is five seconds at 60 frames per second.
	/// </summary>
	public int timeBeforeDestroy = 300;
	protected int timeCount;
	
	public int setHitDelay = 10;
	
	protected int hitDelay = 5;
				
	protected Transform myTransform;
	
	public BoxCollider bCollider;	
	public Transform spinGroup;
	
	public Animation animate;
	
	protected GameObject shadow;
	protected Transform shadowTransform;
	
	public void Awake ()
	{
		myTransform = this.gameObject.transform;	
	}
	
	public void OnEnable ()
	{
		Init();
	}
	
	/// <summary>
	/// Type 0 keeps the box, and any other number removes it at once.
	/// </summary>
	public void ChangePic (int numType)
	{
		switch(numType)
		{
			case 0:
				break;
			
			default:
				Delete();
				break;
		}
	}
	
	public void OnDestroy ()
	{
		if(shadow != null)
		{
			GameObject.Destroy(shadow);
			shadow = null;	
		}
	}
	
	public void OnDisable ()
	{
		if(shadow != null)
		{
			GameObject.Destroy(shadow);
			shadow = null;	
		}
	}
	
	
	public void OnTriggerEnter (Collider col)
	{		
		if(col.tag == "Ball" && hitDelay <= 0)
		{
			// Mini ball clones do not open the box.
			if(col.name != "MiniBall(Clone)")
			{
				Ball ball = (Ball)col.gameObject.GetComponent("Ball");
				ball.comboCheck = true;
				OnHit();
			}
		}
	}
	
	public void TimeBeforeDestory ()
	{
		timeCount++;
		
		if(timeCount >= timeBeforeDestroy)
		{
			ScaleDown();
			
			if(shadow != null) shadow.active = false;
		}
	}
	
	
	public void Update ()
	{
		if(!Control.pause)
		{
			TimeBeforeDestory();
			Fly(); 
			MoveShadow();	
			
			if(hitDelay > 0) hitDelay--;
		}
	}
	
	public void Fly ()
	{
		spinGroup.Rotate(0, rotateSpeed, 0);	
	}
	
	public void ScaleDown ()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.8f, "easetype", "EaseInCirc", "oncomplete", "Delete"));	
	}
	
	
	public void Delete ()
	{
		if(shadow) GameObject.Destroy(shadow);
		
		GameObject.Destroy(this.gameObject);	
	}
			
	public void OnHit ()
	{
		animate.CrossFade("open", 0.1f);
		
		rotateSpeed *= 10;
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", 0.3f, "oncomplete", "ScaleDown"));	
		
		// Disabling the collider stops further balls from opening the box a second time.
		bCollider.enabled = false;
		
		MainAudioSource.mainAudioSource.mute = Control.mute;
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[12];
		MainAudioSource.mainAudioSource.Play();
		
		Instantiate(Resources.Load("CollectibleItem"), this.gameObject.transform.position, Quaternion.identity);

	}
	
			
	public void Init ()
	{
		myTransform.localScale = new Vector3(initScale, initScale, initScale);
			
		rotateSpeed = baseRotateSpeed;
		
		bCollider.enabled = true;
	
		if(shadow != null) shadow.active = true;
		else shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow"), this.transform.position, Quaternion.identity);
		
		shadow.transform.position = new Vector3(myTransform.position.x, 0.05f, myTransform.position.z);
		
		timeCount = 0;
		// Each enable restarts the timeout and the grace period, so a reused box behaves like a
		// new one.
		hitDelay = setHitDelay;
		
		if(shadow != null) shadow.active = true;
		else 
		{
			shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow"), new Vector3(0, 0.00025f, 0), Quaternion.identity);
			shadowTransform = shadow.transform;
		}			
	}
	
	public void MoveShadow ()
	{
		if(shadow != null && shadowTransform != null)
			shadowTransform.position = new Vector3(this.transform.position.x, 0.1f, this.transform.position.z);
	}
			
}
