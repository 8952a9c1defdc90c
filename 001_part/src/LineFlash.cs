/*
 * Shows a short pulsing overlay. On start it places its four corner sprites for the current screen
 * type and starts a scale pulse. It destroys itself after timeBeforeDestroy seconds, which also
 * ends the pulse coroutine.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class LineFlash : MonoBehaviour
{
    private float alpha;
    public float speed = 0.01f;
    public VALVIVEXSprite bloodDL;
    public VALVIVEXSprite bloodDR;
    public VALVIVEXSprite bloodUL;
    public VALVIVEXSprite bloodUR;
	public float timeBeforeDestroy = 0.8f;

	public virtual IEnumerator Start()
	{
		InterfaceInit();
		StartCoroutine(CoScale());
		yield return new WaitForSeconds(timeBeforeDestroy);
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual IEnumerator CoScale()
	{
		// Each cycle adds 0.05 to every axis, waits 0.05 s, then removes it again, so the scale
		// alternates between its original value and 0.05 above it. With the default 0.8 s lifetime
		// that is about eight cycles.
		for (;;)
		{
		    Vector3 scale = transform.localScale;
		    scale.x = transform.localScale.x + 0.05f;
		    transform.localScale = scale;
		    scale = transform.localScale;
		    scale.y = transform.localScale.y + 0.05f;
		    transform.localScale = scale;
		    scale = transform.localScale;
		    scale.z = transform.localScale.z + 0.05f;
		    transform.localScale = scale;
		    
			yield return new WaitForSeconds(0.05f);
		    scale = transform.localScale;
		    scale.x = transform.localScale.x - 0.05f;
		    transform.localScale = scale;
		    scale = transform.localScale;
		    scale.y = transform.localScale.y - 0.05f;
		    transform.localScale = scale;
		    scale = transform.localScale;
		    scale.z = transform.localScale.z - 0.05f;
		    transform.localScale = scale;
		    
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	public virtual void  InterfaceInit()
	{
		// Only the two exclusive screen cases do anything. iPad-only keeps the prefab positions,
		// and iPhone5-only sets the bottom pair to y -1.9 and the top pair to 3.5. Any other
		// combination leaves the sprites where they are.
		if(InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
		{
			return;//원래 위치
		}
		else if(!InterfaceCtrl.IsIPadScreen() && InterfaceCtrl.IsIPhone5Screen())
		{
			Vector3 position = bloodDL.transform.localPosition;
			position.y = -1.9f;
			bloodDL.transform.localPosition = position;
			
			position = bloodDR.transform.localPosition;
			position.y = -1.9f;
			bloodDR.transform.localPosition = position;
			
			position = bloodUL.transform.localPosition;
			position.y = 3.5f;
			bloodUL.transform.localPosition = position;
			
			position = bloodUR.transform.localPosition;
			position.y = 3.5f;
			bloodUR.transform.localPosition = position;
		}
		else if(!InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
		{

		}
	}
	
	public virtual void  Main()
	{
	}
}
