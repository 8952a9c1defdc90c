/*
 * Plays a nine-frame bomb explosion at 0.08 s per frame (0.72 s) and sizes it from the cannon's
 * area upgrade. Each frame it copies the main camera's rotation, and it destroys itself once the
 * animation finishes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FxBomb2 : MonoBehaviour {

	public VALVIVEXAnimate animate;
	public float baseSize;
	public VALVIVEXSprite valvivexSprite;

	public FxBomb2 () {
		baseSize = 0.007f;
	}

	public virtual void Start () {
		var sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		var frames = new ArrayList();
		var sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frames.Add(sfc.getSpriteFrame("fx_bomb_0000.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0001.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0002.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0003.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0004.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0005.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0006.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0007.png"));
		frames.Add(sfc.getSpriteFrame("fx_bomb_0008.png"));
		var animation = new VALVIVEXAnimation(frames, 0.08f);
		animate = new VALVIVEXAnimate(animation);
		sprite.runAction(animate);
		// The scale adds 0.002 per unit of the returned area value to baseSize. For example, a
		// value of 3 gives 0.006 + 0.007 = 0.013.
		size = ((UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.AREA) * 0.002f) + baseSize);
		// Scales the valvivexSprite field, set in the Inspector, not the sprite found above.
		valvivexSprite.scaleX = size;
		valvivexSprite.scaleY = size;
	}

	/// <summary>
	/// This is written in Start and read only there.
	/// </summary>
	protected float size;

	public virtual void Update () {
		// Copying the camera's rotation keeps the flat sprite turned the same way as the camera,
		// so it is always seen face-on.
		transform.rotation = Camera.main.transform.rotation;
		if (animate.isDone()) {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual  void Main () {
	}
}
