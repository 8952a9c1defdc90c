/*
 * Each time the object is enabled, plays an eight-frame smoke puff at 0.08 s per frame (0.64 s)
 * and then hands the object back to ObjectPool. Init looks up the sprite and rebuilds the frame
 * list on every enable. An object named exactly "FxSpawnSmoke_Boss" is also passed to Destroy.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxSpawnSmoke : MonoBehaviour {

	public VALVIVEXAnimate animate;
	public VALVIVEXSprite sprite;
	public ArrayList frames;
	public VALVIVEXSpriteFrameCache sfc;

	public virtual void OnEnable () {
		Init();
	}

	public virtual void Init () {
		sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		frames = new ArrayList();
		sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames.Add(sfc.getSpriteFrame("smoke00.png"));
		frames.Add(sfc.getSpriteFrame("smoke01.png"));
		frames.Add(sfc.getSpriteFrame("smoke02.png"));
		frames.Add(sfc.getSpriteFrame("smoke03.png"));
		frames.Add(sfc.getSpriteFrame("smoke04.png"));
		frames.Add(sfc.getSpriteFrame("smoke05.png"));
		frames.Add(sfc.getSpriteFrame("smoke06.png"));
		frames.Add(sfc.getSpriteFrame("smoke07.png"));
		var animation = new VALVIVEXAnimation(frames, 0.08f);
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(animate);
	}

	public virtual void Update () {
		if (animate.isDone()) {
			// The name comparison is exact, so a name carrying Unity's "(Clone)" suffix does not
			// match.
			if ((gameObject.name == "FxSpawnSmoke_Boss")) {
				UnityEngine.Object.Destroy(gameObject);
			}
			// PoolObject runs in both cases, because Destroy only takes effect at the end of the
			// frame.
			ObjectPool.instance.PoolObject(gameObject);
		}
	}

	public virtual  void Main () {
	}
}
