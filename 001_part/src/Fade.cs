using System;
using UnityEngine;

[Serializable]
public class Fade : MonoBehaviour {

	float alpha;
	public string fadeType;
	public float speed;
	public bool goToSceneWhenFadeOut;
	public string goToScene;
	protected bool init;
	protected float fadeOutTarget;

	public Fade () {
		alpha = 1;
		fadeType = "FADEIN";
		speed = 0.01f;
		goToSceneWhenFadeOut = true;
		fadeOutTarget = 1;
	}

	public virtual void Start () {
		// Skipped when Init ran first, so the alpha Init chose is not overwritten back to the
		// defaults.
		if ((!init && (fadeType == "FADEIN"))) {
			var a = 1;
			var It_31 = guiTexture.color;
			It_31.a = a;
			var It_32 = It_31; guiTexture.color = It_32;
			alpha = 1;
		}
		else if ((!init && (fadeType == "FADEOUT"))) {
			var a = 0;
			var It_33 = guiTexture.color;
			It_33.a = a;
			var It_34 = It_33; guiTexture.color = It_34;
			alpha = 0;
		}
	}

	public virtual void Update () {
		if ((fadeType == "FADEIN")) {
			// Speed is per frame, not per second: at 0.01 a full fade takes 100 frames.
			alpha -= speed;
			var a = Mathf.Clamp01(alpha);
			var It_35 = guiTexture.color;
			It_35.a = a;
			var It_36 = It_35; guiTexture.color = It_36;
			// Tested on the unclamped alpha, so an Init alpha above 1 holds the screen opaque for
			// extra frames.
			if ((alpha <= 0)) {
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		else if (((fadeType == "FADEOUT") && (alpha < fadeOutTarget))) {
			alpha += speed;
			var a = Mathf.Clamp01(alpha);
			var It_37 = guiTexture.color;
			It_37.a = a;
			var It_38 = It_37; guiTexture.color = It_38;
			if ((alpha >= fadeOutTarget) && goToSceneWhenFadeOut && !string.IsNullOrEmpty(goToScene)) {
				Application.LoadLevel(goToScene);
			}
		}
	}

	public virtual  void SetGoToScene (string str) {
		goToScene = str;
	}

	/// <summary>
	/// Any type other than FADEIN is stored and treated as a fade out whose target is _alpha.
	/// </summary>
	public virtual  void Init (string _fadeType, float _alpha) {
		fadeType = _fadeType;
		if ((_fadeType == "FADEIN")) {
			var a = Mathf.Clamp01(_alpha);
			var It_39 = guiTexture.color;
			It_39.a = a;
			var It_40 = It_39; guiTexture.color = It_40;
			alpha = _alpha;
		}
		else {
			var a = 0;
			var It_41 = guiTexture.color;
			It_41.a = a;
			var It_42 = It_41; guiTexture.color = It_42;
			alpha = 0;
			fadeOutTarget = _alpha;
		}
		init = true;
	}

	public virtual  void Main () {
	}
}
