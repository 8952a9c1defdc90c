/*
 * Writes MoveCam's tiltAngle to this object's GUIText every frame. Start disables the component if
 * no GUIText is attached.
 */
using UnityEngine;

public class DebugDevice01:MonoBehaviour {

	public virtual void Start () {
		if (!GetComponent<GUIText>()) {
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
	}


	public virtual void Update () {
	    this.guiText.text="tilt Angle :"+MoveCam.instance.tiltAngle;
	}
}
