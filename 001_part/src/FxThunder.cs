/*
 * Plays a fourteen-frame thunder animation once, at 0.08 s per frame (about 1.12 s), and destroys
 * its object when the action reports done. The animation is set up in Start, so each instance
 * plays it exactly once and is never pooled.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxThunder : MonoBehaviour {

	public VALVIVEXAnimate animate;

	public virtual void Start () {
		var sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		var frames = new ArrayList();
		var sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames.Add(sfc.getSpriteFrame("thunder_0000.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0001.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0002.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0003.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0004.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0005.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0006.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0007.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0008.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0009.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0010.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0011.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0012.png"));
		frames.Add(sfc.getSpriteFrame("thunder_0013.png"));
		var animation = new VALVIVEXAnimation(frames, 0.08f);
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(animate);
	}

	public virtual void Update () {
		// isDone is polled every frame, so removal happens on the first Update after the last
		// frame, and Destroy completes at the end of that frame.
		if (animate.isDone()) {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual  void Main () {
	}
}
