/*
 * Loops a four-frame window-blood animation forever at 0.15 s per frame (0.6 s per cycle), with no
 * Update and no self-removal. The action run on the sprite wraps a second VALVIVEXAnimate built
 * from the same animation, not the one stored in animate.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxEndgameBlood : MonoBehaviour {

	public VALVIVEXAnimate animate;

	public virtual void Start () {
		var sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		var frames = new ArrayList();
		var sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames.Add(sfc.getSpriteFrame("window_blood_0000.png"));
		frames.Add(sfc.getSpriteFrame("window_blood_0001.png"));
		frames.Add(sfc.getSpriteFrame("window_blood_0002.png"));
		frames.Add(sfc.getSpriteFrame("window_blood_0003.png"));
		var animation = new VALVIVEXAnimation(frames, 0.15f);
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(new VALVIVEXRepeatForever(new VALVIVEXAnimate(animation)));
	}

	public virtual  void Main () {
	}
}
