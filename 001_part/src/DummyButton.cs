/*
 * Deactivates the assigned menu item each time this object is enabled.
 */
using UnityEngine;

public class DummyButton:MonoBehaviour {

	public VALVIVEXMenuItem button;
	
	public virtual void OnEnable () {
		button.DeactivateButton();
	}
	
	public virtual void Update () {
	
	}
}
