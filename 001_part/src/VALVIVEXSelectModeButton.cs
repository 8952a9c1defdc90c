/*
 * A mode-select button that can be shown as locked.
 */
using UnityEngine;

[System.Serializable]
public class VALVIVEXSelectModeButton : VALVIVEXButton
{
	public TextMesh textMesh;
	/// <summary>
	/// Sets the lock item.
	/// </summary>
	public virtual void SetLockItem ()
	{
		// Needs a VALVIVEXMenuItem on the same object. Both sprite states show the lock frame, the
		// label is hidden and the collider is disabled, so the button takes no taps.
		VALVIVEXMenuItem item = (VALVIVEXMenuItem) gameObject.GetComponent(typeof(VALVIVEXMenuItem));
		item.normalSprite.displayFrame("mode_button_lock.png");
		item.selectedSprite.displayFrame("mode_button_lock.png");
		textMesh.gameObject.active = false;
		item.collider.enabled = false;
	}
}
