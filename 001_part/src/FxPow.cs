/*
 * Pops a sprite up from near-zero scale to 0.003 over 0.3 s, fades it over 0.5 s and then runs a
 * VALVIVEXDestroy step. Meanwhile it drifts upward 0.01 units on every unpaused frame. The
 * sequence is built once in Awake and run again on each enable.
 */
using System;
using UnityEngine;

[Serializable]
public class FxPow : MonoBehaviour {

	public VALVIVEXSprite sprite;
	VALVIVEXSequence sequence;

	public virtual void Awake () {
		sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		sequence = new VALVIVEXSequence(new VALVIVEXScaleTo(0.3f, 0.003f), new VALVIVEXFadeTo(0.5f, 0), new VALVIVEXDestroy(0));
	}

	public virtual void OnEnable () {
		Init();
	}

	public virtual void Init () {
		// The scale is reset before each run so every enable starts nearly invisible.
		sprite.scaleX = 0.00001f;
		sprite.scaleY = 0.00001f;
		sprite.runAction(sequence);
	}

	public virtual void Update () {
		if (!Control.pause) {
			transform.Translate(0f, 0.01f, 0f);
		}
	}

	public virtual  void Main () {
	}
}
