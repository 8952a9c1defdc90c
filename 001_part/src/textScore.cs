/*
 * Floating score text that starts unrotated and moves by speed in local space each unpaused frame.
 * It destroys itself after timeBeforeDestroy unpaused frames, 30 by default, so its lifetime
 * depends on frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class textScore : MonoBehaviour
{
    public Vector3 speed;
	public int timeBeforeDestroy = 30;

    public textScore() 
    {
        speed = new Vector3(0,-0.5f,0);
    }
	
	public virtual void  Start()
	{
		 this.transform.eulerAngles = new Vector3(0,0,0);
	}
	
	public virtual void  Update()
	{
		if(!Control.pause)
		{
			transform.Translate(speed);
			timeBeforeDestroy--;
			if(timeBeforeDestroy <= 0)
				UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public virtual void  Main()
	{
	}
}
