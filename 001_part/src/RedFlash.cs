/*
 * A pooled screen flash with two modes chosen by type: RED fades four corner blood sprites in and
 * out, and GREEN does the same with one sprite. Each time the object is enabled, including on
 * reuse from ObjectPool, Flash runs the full cycle and hands the object back to the pool.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RedFlash : MonoBehaviour
{
    private float alpha;
    public float speed = 0.01f;
    public string state = "FADEIN";
    public VALVIVEXSprite bloodDL;
    public VALVIVEXSprite bloodDR;
    public VALVIVEXSprite bloodUL;
    public VALVIVEXSprite bloodUR;
    public VALVIVEXSprite green;
    public string type;

	public virtual void  Awake()
	{
		if(this.type == "RED")
		{
			Vector3 position = bloodDL.transform.localPosition;
			// The lower corners move up and the upper corners move down by half the camera
			// difference; a difference of 0.4 gives -1.7 and 3.3. This runs once in Awake, not on
			// each reuse.
			position.y = -1.9f + UICam.instance.GetCamdiff()/2;
			bloodDL.transform.localPosition = position;
			
			position = bloodDR.transform.localPosition;
			position.y = -1.9f + UICam.instance.GetCamdiff()/2;
			bloodDR.transform.localPosition = position;
			
			position = bloodUL.transform.localPosition;
			position.y = 3.5f - UICam.instance.GetCamdiff()/2;
			bloodUL.transform.localPosition = position;
			
			position = bloodUR.transform.localPosition;
			position.y = 3.5f - UICam.instance.GetCamdiff()/2;
			bloodUR.transform.localPosition = position;
		}
	}

    public virtual void OnEnable()
	{
		StartCoroutine(Flash());
	}
	
	public virtual IEnumerator Flash()
	{

		if(this.type == "RED")
		{
	        // Alpha is reset to zero first, so a reused object fades in from transparent.
	        bloodDL.color.a = 0;
	        bloodDR.color.a = 0;
	        bloodUL.color.a = 0;
	        bloodUR.color.a = 0;
			
			bloodDL.runAction(new VALVIVEXFadeTo(0.6f, 1.0f));
			bloodDR.runAction(new VALVIVEXFadeTo(0.6f, 1.0f));
			bloodUL.runAction(new VALVIVEXFadeTo(0.6f, 1.0f));
			bloodUR.runAction(new VALVIVEXFadeTo(0.6f, 1.0f));

			yield return new WaitForSeconds(0.6f);
		
	        state = "FADEOUT";
			bloodDL.runAction(new VALVIVEXFadeTo(0.6f, 0));
			bloodDR.runAction(new VALVIVEXFadeTo(0.6f, 0));
			bloodUL.runAction(new VALVIVEXFadeTo(0.6f, 0));
			bloodUR.runAction(new VALVIVEXFadeTo(0.6f, 0));
		}
		else if(this.type == "GREEN")
		{
			green.color.a = 0;
			green.runAction(new VALVIVEXFadeTo(0.6f, 1.0f));
			
			yield return new WaitForSeconds(0.6f);
			
	        state = "FADEOUT";
	        green.runAction(new VALVIVEXFadeTo(0.6f, 0));
		}
		// This wait lets the fade-out finish before pooling. A type other than RED or GREEN skips
		// straight here and is pooled after 0.6 s.
		yield return new WaitForSeconds(0.6f);
		ObjectPool.instance.PoolObject(gameObject);
	}
	
	public virtual void  Main()
	{
	}
}
