/*
 * Plays a six-frame napalm animation once, at 0.12 s per frame (about 0.72 s), and destroys the
 * object on the first Update after the action reports done. Update relies on animate having been
 * built in Start, which Unity runs before the first Update of an enabled component.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxBomb : MonoBehaviour {

	public VALVIVEXAnimate animate;

	public virtual void Start () {
		var sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		var frames = new ArrayList();
		var sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames.Add(sfc.getSpriteFrame("fx_napalm_0000.png"));
		frames.Add(sfc.getSpriteFrame("fx_napalm_0001.png"));
		frames.Add(sfc.getSpriteFrame("fx_napalm_0002.png"));
		frames.Add(sfc.getSpriteFrame("fx_napalm_0003.png"));
		frames.Add(sfc.getSpriteFrame("fx_napalm_0004.png"));
		frames.Add(sfc.getSpriteFrame("fx_napalm_0005.png"));
		var animation = new VALVIVEXAnimation(frames, 0.12f);
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(animate);
	}

	public virtual void Update () {
		if (animate.isDone()) {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual  void Main () {
	}
}
