/*
 * Each time the object is enabled, plays a six-frame star burst at 0.07 s per frame (0.42 s) and
 * then returns it to ObjectPool. Awake builds the frames once. Init, called from OnEnable, creates
 * a fresh animate so a pooled object replays from the first frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxStar : MonoBehaviour {

	/// <summary>
	/// This is hidden in the Inspector because Init replaces it on every enable.
	/// </summary>
	[HideInInspector]
	public VALVIVEXAnimate animate;
	public VALVIVEXSprite sprite;
	public ArrayList frames;
	public VALVIVEXSpriteFrameCache sfc;

	public virtual void Awake () {
		sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		frames = new ArrayList();
		sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames.Add(sfc.getSpriteFrame("star1_0000.png"));
		frames.Add(sfc.getSpriteFrame("star1_0001.png"));
		frames.Add(sfc.getSpriteFrame("star1_0002.png"));
		frames.Add(sfc.getSpriteFrame("star1_0003.png"));
		frames.Add(sfc.getSpriteFrame("star1_0004.png"));
		frames.Add(sfc.getSpriteFrame("star1_0005.png"));
	}

	public virtual void OnEnable () {
		Init();
	}

	public virtual void Init () {
		var animation = new VALVIVEXAnimation(frames, 0.07f);
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(animate);
	}

	public virtual void Update () {
		// Without a fresh Init on re-enable, the finished animate from the previous run would pool
		// the object again immediately.
		if (animate.isDone()) {
			ObjectPool.instance.PoolObject(gameObject);
		}
	}

	public virtual  void Main () {
	}
}
