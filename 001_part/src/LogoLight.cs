/*
 * Drives one logo light sprite according to lightType: type 1 fixes its alpha at 0.65, type 2 runs
 * an endless blink loop, and any other value leaves it alone.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class logoLight : MonoBehaviour
{
	public float delay;
	public MeshRenderer render;
	public int lightType = 0;
	public VALVIVEXSprite valvivex;
	
	public virtual void  Start()
	{
		if(lightType == 1)
		{
			valvivex.color.a = 0.65f;
		}
		else if(lightType == 2)
			StartCoroutine(CoLight());
	}
	
	public virtual IEnumerator CoLight()
	{
		yield return new WaitForSeconds(delay);
		// After the first delay, each loop waits 2.5 s and blinks once, then waits 2.5 s and
		// blinks twice. Each 0.05 s fade ends within the 0.1 s wait that follows it.
		for(;;)
		{
			yield return new WaitForSeconds(2.5f);
			FadeTo(0, 0.05f);
			yield return new WaitForSeconds(0.1f);
			FadeTo(1, 0.05f);
			yield return new WaitForSeconds(2.5f);
			FadeTo(0, 0.05f);
			yield return new WaitForSeconds(0.1f);
			FadeTo(1, 0.05f);
			
			yield return new WaitForSeconds(0.1f);
			FadeTo(0, 0.05f);
			yield return new WaitForSeconds(0.1f);
			FadeTo(1, 0.05f);
		}
	}
	
	public virtual void  FadeTo(float fadeTo, float time)
	{
	    // Tweens from the current alpha, passes each value to FadeUpdate by name, and ignores time
	    // scale.
	    iTween.ValueTo(gameObject, new Hashtable{
	    {"from", valvivex.color.a},
	    {"to", fadeTo},
	    {"time", time},
	    {"onupdate", "FadeUpdate"},
	    {"ignoretimescale", true}
	    });
	}
	
	public virtual void  FadeUpdate(float input)
	{
		valvivex.color.a = input;
	}
	
	public virtual void  Main()
	{
	}
}
