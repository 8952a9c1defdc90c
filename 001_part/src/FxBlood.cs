/*
 * Plays a one-shot blood splash and then returns the object to ObjectPool. Awake caches the sprite
 * and builds two frame lists from the shared frame cache: nine blood1 frames and six blood2
 * frames. Init must be called after bloodType is set and before the first Update, because Update
 * reads animate every frame.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxBlood : MonoBehaviour {

	public VALVIVEXAnimate animate;
	public int bloodType;
	public VALVIVEXSprite sprite;
	public ArrayList frames1;
	public ArrayList frames2;
	public VALVIVEXSpriteFrameCache sfc;

	public virtual void Awake () {
		sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		frames1 = new ArrayList();
		frames2 = new ArrayList();
		sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames1.Add(sfc.getSpriteFrame("blood1_0000.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0001.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0002.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0003.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0004.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0005.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0006.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0007.png"));
		frames1.Add(sfc.getSpriteFrame("blood1_0008.png"));
		frames2.Add(sfc.getSpriteFrame("blood2_0000.png"));
		frames2.Add(sfc.getSpriteFrame("blood2_0001.png"));
		frames2.Add(sfc.getSpriteFrame("blood2_0002.png"));
		frames2.Add(sfc.getSpriteFrame("blood2_0003.png"));
		frames2.Add(sfc.getSpriteFrame("blood2_0004.png"));
		frames2.Add(sfc.getSpriteFrame("blood2_0005.png"));
	}

	public virtual void OnEnable () {
	}

	/// <summary>
	/// A bloodType of 0 selects the nine-frame set, lasting 0.72 s at 0.08 s per frame. Any other
	/// value selects the six-frame set, lasting 0.48 s.
	/// </summary>
	public virtual void Init () {
		VALVIVEXAnimation animation = null;
		if ((bloodType == 0)) {
			animation = new VALVIVEXAnimation(frames1, 0.08f);
		}
		else {
			animation = new VALVIVEXAnimation(frames2, 0.08f);
		}
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(animate);
	}

	public virtual void Update () {
		if (animate.isDone()) {
			// The object is pooled, not destroyed, so the frame lists built in Awake are reused.
			// Each reuse needs Init again, otherwise the finished animate from the last run makes
			// Update pool it again at once.
			ObjectPool.instance.PoolObject(gameObject);
		}
	}

	public virtual  void Main () {
	}
}
