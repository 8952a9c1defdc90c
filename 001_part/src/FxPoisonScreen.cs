/*
 * Shows an on-screen hit splash for a ball or poison attack. Frame lists are built once in Awake.
 * Each enable clears init, so the first Update after enabling calls SpitShow. SpitShow jitters the
 * position, chooses the frames and fade time by attackType and Control.useShield, plays the
 * animation followed by a fade to zero, and schedules destruction after five seconds. While the
 * shield is up it also plays a sound and sends ShieldHit to IngameMenuNotification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FxPoisonScreen : MonoBehaviour {

	public VALVIVEXAnimate animate;
	/// <summary>
	/// Holds the seconds for the fade after the animation: 2 by default, or 0.5 for a shielded
	/// poison hit. The ball branches never set it, so a ball hit keeps whatever value the last
	/// poison hit or the constructor left.
	/// </summary>
	protected float fade;
	public string attackType;
	public ArrayList frame_ball_shield;
	public ArrayList frame_ball;
	public ArrayList frame_poison_shield;
	public ArrayList frame_poison;
	protected bool init;
	protected bool isSetFrame;

	public FxPoisonScreen () {
		fade = 2f;
		frame_ball_shield = new ArrayList();
		frame_ball = new ArrayList();
		frame_poison_shield = new ArrayList();
		frame_poison = new ArrayList();
	}

	public virtual void Awake () {
		SetFrame();
	}

	public virtual void OnEnable () {
		// Clearing init on both enable and disable makes a re-enabled object replay SpitShow on
		// its next Update.
		init = false;
	}

	public virtual void OnDisable () {
		init = false;
	}

	public virtual void Update () {
		if (!init) {
			init = true;
			SpitShow();
		}
	}

	public virtual  IEnumerator Pool (float time) {
		yield return new WaitForSeconds(time);
		ObjectPool.instance.PoolObject(gameObject);
	}

	public virtual  IEnumerator Delete (float time) {
		yield return new WaitForSeconds(time);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual  void SpitShow () {
		// The offset of up to ±0.5 on x and y is added to the current position rather than to a
		// fixed origin.
		var randomX = UnityEngine.Random.Range(-0.5f, 0.5f);
		var randomY = UnityEngine.Random.Range(-0.5f, 0.5f);
		transform.position = (transform.position + new Vector3(randomX, randomY, 0));
		var sprite = (VALVIVEXSprite)(gameObject.GetComponent(typeof(VALVIVEXSprite)));
		VALVIVEXAnimation animation = null;
		if (!Control.useShield) {
			if ((attackType == "BALL")) {
				animation = new VALVIVEXAnimation(frame_ball, 0.1f);
			}
			else {
				animation = new VALVIVEXAnimation(frame_poison, 0.1f);
				fade = 2f;
			}
		}
		else {
			// Replaces the shared main audio source's clip with SoundBank entry 31 and plays it.
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[31];
			MainAudioSource.mainAudioSource.Play();
			// GameObject.Find returns null when no active object has this name, so the scene must
			// contain IngameMenuNotification for SendMessage to work.
			var go = GameObject.Find("IngameMenuNotification");
			go.SendMessage("ShieldHit");
			if ((attackType == "BALL")) {
				animation = new VALVIVEXAnimation(frame_ball_shield, 0.1f);
			}
			else {
				animation = new VALVIVEXAnimation(frame_poison_shield, 0.1f);
				fade = 0.5f;
			}
		}
		animate = new VALVIVEXAnimate(animation);
		// The frame animation runs first (a ball's six frames at 0.1 s take 0.6 s), then the fade
		// to zero. A ball hit followed by a 2 s fade ends at 2.6 s, before Delete fires at 5 s.
		sprite.runAction(new VALVIVEXSequence(animate, new VALVIVEXFadeTo(fade, 0)));
		StartCoroutine(Delete(5f));
	}

	/// <summary>
	/// The ball and shielded-ball lists hold the same six star frames. SetFrame appends, so calling
	/// it again would repeat frames in every list.
	/// </summary>
	public virtual  void SetFrame () {
		var sfc = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		frame_ball.Add(sfc.getSpriteFrame("star1_0000.png"));
		frame_ball.Add(sfc.getSpriteFrame("star1_0001.png"));
		frame_ball.Add(sfc.getSpriteFrame("star1_0002.png"));
		frame_ball.Add(sfc.getSpriteFrame("star1_0003.png"));
		frame_ball.Add(sfc.getSpriteFrame("star1_0004.png"));
		frame_ball.Add(sfc.getSpriteFrame("star1_0005.png"));
		frame_poison.Add(sfc.getSpriteFrame("poison_screen_0000.png"));
		frame_poison.Add(sfc.getSpriteFrame("poison_screen_0001.png"));
		frame_poison.Add(sfc.getSpriteFrame("poison_screen_0002.png"));
		frame_ball_shield.Add(sfc.getSpriteFrame("star1_0000.png"));
		frame_ball_shield.Add(sfc.getSpriteFrame("star1_0001.png"));
		frame_ball_shield.Add(sfc.getSpriteFrame("star1_0002.png"));
		frame_ball_shield.Add(sfc.getSpriteFrame("star1_0003.png"));
		frame_ball_shield.Add(sfc.getSpriteFrame("star1_0004.png"));
		frame_ball_shield.Add(sfc.getSpriteFrame("star1_0005.png"));
		frame_poison_shield.Add(sfc.getSpriteFrame("shield_poison_0000.png"));
		frame_poison_shield.Add(sfc.getSpriteFrame("shield_poison_0001.png"));
		frame_poison_shield.Add(sfc.getSpriteFrame("shield_poison_0002.png"));
		frame_poison_shield.Add(sfc.getSpriteFrame("shield_poison_0003.png"));
	}

	public virtual void OnDestroy () {
		animate = null;
	}

	public virtual  void Main () {
	}
}
