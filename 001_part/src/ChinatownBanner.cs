/*
 * Flashes a banner between gray and white for as long as it lives. Start sets it gray and launches
 * CoLight, which waits for the initial delay and then repeats a fixed pattern of bursts. Each
 * burst runs as its own blink coroutine, and the colour changes are tweened by iTween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ChinatownBanner : MonoBehaviour {

	public float delay;

	public virtual void Start () {
		renderer.material.color = Color.gray;
		StartCoroutine(CoLight());
	}

	public virtual IEnumerator CoLight () {

		// The delay runs only once, so several banners can be offset from each other.
		yield return new WaitForSeconds(delay);

		// Each cycle runs: wait 3 s, blink 1, wait 0.5 s, blink 2, wait 0.5 s, blink 1, wait 3 s,
		// blink 3. Blinks run beside the waits, so blink(2) takes 0.4 s and ends inside the 0.5 s
		// gap.
		while (true) {

			yield return new WaitForSeconds(3);
			StartCoroutine(blink(1));
			yield return new WaitForSeconds(.5f);
			StartCoroutine(blink(2));
			yield return new WaitForSeconds(.5f);
			StartCoroutine(blink(1));

			yield return new WaitForSeconds(3);
			StartCoroutine(blink(3));

		}
	}

	public virtual  void ColorTo (Color color, float time) {
		iTween.ColorTo(gameObject, color, time);
	}

	/// <summary>
	/// Each pass tweens to white over 0.05 s, holds 0.1 s, tweens back to gray and holds 0.1 s, so
	/// an amount of n lasts n × 0.2 s.
	/// </summary>
	public virtual IEnumerator blink (int amount) {
		for (var i = 0; (i < amount); i++) {
			ColorTo(Color.white, 0.05f);
			yield return new WaitForSeconds(0.1f);
			ColorTo(Color.gray, 0.05f);
			var rand = UnityEngine.Random.Range(0.05f, 0.2f);
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual  void Main () {
	}
}
