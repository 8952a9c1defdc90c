/*
 * Animates a pooled coin that pops up, drifts, bounces with damping and then shrinks back into the
 * object pool. Each enable runs Init, which resets the scale, the motion values and a random
 * sideways drift, so inspector values for these are overwritten. While the game is unpaused,
 * FixedUpdate moves the coin step by step and keeps a shadow object pinned under it at a fixed
 * height.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CoinObject : MonoBehaviour 
{
	public float yVelocity = 1.0f;
	public float gravity = 0.1f;
	public float friction = 0.5f;
	public float spinSpeed = 5.0f;
	
	protected float randX;
	protected float randZ;
	public GameObject shadow;
	
	public bool delete;
	
	public Vector3 trueScale = new Vector3(0.5f, 0.5f, 0.5f);
	
	public void Start ()
	{				
		if(shadow != null) shadow.active = true;
		else
		{
			shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow_coin"), this.transform.position, Quaternion.identity);
			shadow.transform.parent = this.gameObject.transform;
		}							
	}
	
	public void OnEnable ()
	{
		Init();
	}
	
	public void Init ()
	{		
		transform.localScale = trueScale;
		
		delete = false;
		
		if(shadow != null) shadow.active = true;
		else shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow_coin"), this.transform.position, Quaternion.identity);
		
		Vector3 shadowPos = shadow.transform.position;
		shadowPos.y = 0.05f;
		shadow.transform.position = shadowPos;
		shadow.transform.parent = this.gameObject.transform;
		
		yVelocity = 0.1f;
		gravity = 0.005f;
		friction = 0.7f;
		spinSpeed = 4.0f;
		
		randX = UnityEngine.Random.Range(-0.12f, 0.08f);	
		randZ = UnityEngine.Random.Range(-0.1f,  0.1f);	
	}
	
	public void FixedUpdate ()
	{		
		if(!Control.pause)
		{
			transform.Rotate(0, 5.0f, 0, Space.World);
		
			// The drift and vertical speed are applied in world units per physics step.
			transform.Translate(randX, yVelocity, randZ, Space.World);
			
			yVelocity -= gravity;
			
			if(transform.localPosition.y <= 0.01f)
			{
				// A bounce reverses and damps the speed: landing at -0.2 per step leaves 0.14
				// upward with friction 0.7.
				yVelocity = yVelocity * -friction;
				
				if(Mathf.Abs(yVelocity) < 0.02f)
				{
					// The delete flag makes the shrink tween start only once, and the coin keeps
					// bouncing while it shrinks.
					if(!delete)
					{
						delete = true;
						shadow.active = false;
						
						iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 1.0f, "oncomplete", "OnDisappear"));	
					}
				}		
			}			
			
			MoveShadow();	
		}		
	}
	
	
	public void OnDisappear ()
	{
		ObjectPool.instance.PoolObject(this.gameObject);	
	}
	
	public void MoveShadow ()
	{
		if(shadow != null)
		{
			shadow.transform.position = this.transform.position;
			Vector3 shadowPos = shadow.transform.position;
			shadowPos.y = 0.05f;
			shadow.transform.position = shadowPos;
		}
	}
}
