/*
 * Fades out and drifts a combo text effect. Start sets alpha to 0.7 and picks a random drift of up
 * to ±0.02 per axis. Only while the game is unpaused and in "PLAY", Update lowers alpha by 0.02
 * per frame and moves the object by that drift, destroying it once alpha goes negative.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboFx : MonoBehaviour {

	protected Vector2 randVector;
	public TextMesh textMesh;

	public virtual void Start () {
		var alpha = 0.7f;
		var color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
		// Assigning the Vector3 to a Vector2 field drops z, leaving just the x and y drift.
		randVector = new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), UnityEngine.Random.Range(-0.02f, 0.02f));
	}

	public virtual void Update () {
		if ((!Control.pause && (Control.gameState == "PLAY"))) {
			// Starting at 0.7 and losing 0.02 per frame, alpha drops below zero after roughly 35
			// to 36 unpaused frames. Paused frames neither fade nor move it.
			if ((renderer.material.color.a >= 0)) {
				var alpha = (renderer.material.color.a - 0.02f);
				var color = renderer.material.color;
				color.a = alpha;
				renderer.material.color = color;
				var randPos = (transform.position.x + randVector.x);
				var movedX = transform.position;
				movedX.x = randPos;
				transform.position = movedX;
				var randPos2 = (transform.position.y + randVector.y);
				var movedY = transform.position;
				movedY.y = randPos2;
				transform.position = movedY;
			}
			else {
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual  void Main () {
	}
}
