/*
 * Drives a full-screen fade through a GUITexture's alpha. In FADEIN mode, alpha falls by speed
 * every frame and the object is destroyed at zero. In FADEOUT mode, alpha rises toward
 * fadeOutTarget, and when it gets there goToScene is loaded if that is enabled and non-empty. Init
 * sets init, which stops Start from overwriting the mode and alpha chosen by a spawner, provided
 * Init runs before Start.
 */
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

	/// <summary>
	/// The defaults fade in from fully opaque at 0.01 per frame, which takes 100 frames.
	/// </summary>
	public Fade () {
		alpha = 1;
		fadeType = "FADEIN";
		speed = 0.01f;
		goToSceneWhenFadeOut = true;
		fadeOutTarget = 1;
	}

	public virtual void Start () {
		if ((!init && (fadeType == "FADEIN"))) {
			var color = guiTexture.color;
			color.a = 1;
			guiTexture.color = color;
			alpha = 1;
		}
		else if ((!init && (fadeType == "FADEOUT"))) {
			var color = guiTexture.color;
			color.a = 0;
			guiTexture.color = color;
			alpha = 0;
		}
	}

	public virtual void Update () {
		if ((fadeType == "FADEIN")) {
			alpha -= speed;
			var color = guiTexture.color;
			// The clamp keeps the texture alpha within 0..1 even when alpha overshoots, for
			// example 0.005 − 0.01.
			color.a = Mathf.Clamp01(alpha);
			guiTexture.color = color;
			if ((alpha <= 0)) {
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		else if (((fadeType == "FADEOUT") && (alpha < fadeOutTarget))) {
			alpha += speed;
			var color = guiTexture.color;
			color.a = Mathf.Clamp01(alpha);
			guiTexture.color = color;
			if ((alpha >= fadeOutTarget) && goToSceneWhenFadeOut && !string.IsNullOrEmpty(goToScene)) {
				Application.LoadLevel(goToScene);
			}
		}
	}

	public virtual  void SetGoToScene (string str) {
		goToScene = str;
	}

	/// <summary>
	/// For FADEIN, _alpha is the starting alpha. For any other type, the fade starts at 0 and
	/// _alpha becomes the target: Init("FADEOUT", 0.5f) stops at half opacity and loads the scene
	/// there.
	/// </summary>
	public virtual  void Init (string _fadeType, float _alpha) {
		fadeType = _fadeType;
		if ((_fadeType == "FADEIN")) {
			var color = guiTexture.color;
			color.a = Mathf.Clamp01(_alpha);
			guiTexture.color = color;
			alpha = _alpha;
		}
		else {
			var color = guiTexture.color;
			color.a = 0;
			guiTexture.color = color;
			alpha = 0;
			fadeOutTarget = _alpha;
		}
		init = true;
	}

	public virtual  void Main () {
	}
}
