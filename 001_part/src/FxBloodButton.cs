/*
 * Plays a four-frame pause-blood animation once, at 0.07 s per frame (0.28 s), and then destroys
 * its object. The isAnimationEnd flag makes AnimationEnd run only once, even though Destroy only
 * takes effect at the end of the frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxBloodButton : MonoBehaviour {

	public VALVIVEXAnimate animate;
	private bool isAnimationEnd;

	public virtual void Start () {
		var sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		var frames = new ArrayList();
		var sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames.Add(sfc.getSpriteFrame("pause_blood_0000.png"));
		frames.Add(sfc.getSpriteFrame("pause_blood_0001.png"));
		frames.Add(sfc.getSpriteFrame("pause_blood_0002.png"));
		frames.Add(sfc.getSpriteFrame("pause_blood_0003.png"));
		var animation = new VALVIVEXAnimation(frames, 0.07f);
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(animate);
	}

	public virtual void Update () {
		if ((animate.isDone() && !isAnimationEnd)) {
			isAnimationEnd = true;
			AnimationEnd();
		}
	}

	public virtual  void AnimationEnd () {
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual  void Main () {
	}
}
