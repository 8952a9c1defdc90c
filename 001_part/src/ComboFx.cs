using System;
using UnityEngine;

[Serializable]
public class ComboFx : MonoBehaviour {

	protected Vector2 randVector;
	public TextMesh textMesh;

	public virtual void Start () {
		var alpha = 0.7f;
		var It_49 = renderer.material.color;
		It_49.a = alpha;
		var It_50 = It_49; renderer.material.color = It_50;
		// The drift is chosen once, so the text moves in a straight line at up to 0.02 units per
		// axis per frame.
		randVector = new Vector3(UnityEngine.Random.Range(-0.02f, 0.02f), UnityEngine.Random.Range(-0.02f, 0.02f));
	}

	public virtual void Update () {
		// Fading and drift are frame-based and freeze while paused or outside PLAY.
		if ((!Control.pause && (Control.gameState == "PLAY"))) {
			// From alpha 0.7 at 0.02 per frame, it takes about 36 frames to drop below zero and be
			// destroyed.
			if ((renderer.material.color.a >= 0)) {
				var alpha = (renderer.material.color.a - 0.02f);
				var It_51 = renderer.material.color;
				It_51.a = alpha;
				var It_52 = It_51; renderer.material.color = It_52;
				var randPos = (transform.position.x + randVector.x);
				var It_53 = transform.position;
				It_53.x = randPos;
				var It_54 = It_53; transform.position = It_54;
				var randPos2 = (transform.position.y + randVector.y);
				var It_55 = transform.position;
				It_55.y = randPos2;
				var It_56 = It_55; transform.position = It_56;
			}
			else {
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual  void Main () {
	}
}
