/*
 * Builds a nine-frame looping animation from the shared sprite frame cache and runs it forever on
 * the sprite of this object.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;

[System.Serializable]
public class VALVIVEXAcidField : MonoBehaviour 
{
	public VALVIVEXAnimate animate;
	
	public virtual void Start()
	{
		// Requires a VALVIVEXSprite on the same object; the cast fails or is null otherwise.
		VALVIVEXSprite valvivex = (VALVIVEXSprite)gameObject.GetComponent(typeof(VALVIVEXSprite));
		
		var animFrames = new ArrayList();
		var sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0200.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0201.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0202.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0203.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0204.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0205.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0206.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0207.png"));
		animFrames.Add(sfc.getSpriteFrame("poison_lake_0208.png"));
		
		
		// Each frame is shown for 0.12 s, so one loop lasts 9 × 0.12 = 1.08 s.
		var animation = new VALVIVEXAnimation(animFrames, 0.12f);
		// The animate action is kept in a public field, so other code can reach the running
		// action.
		animate = new VALVIVEXAnimate(animation);
		
		valvivex.runAction(new VALVIVEXRepeatForever(animate));
	}
}
