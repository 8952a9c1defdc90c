/*
 * An exit button closes the active window with a sound and hides the shop panels if they are set.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_exitInstance : UI_WindowExitButton {
	
	public UI_exitInstance() {

	}

	public override void OnHit() {
        if (Control.tutorialMode)
            return;

		// A missing notification counts as not buying.
		if (BuyCoinsNotification.instance == null || !BuyCoinsNotification.instance.buying)
			Exit();
	}

	public virtual void Exit() {
        MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
        MainAudioSource.mainAudioSource.Play();
		activeObject.OnDisappear();
        if (UI_Shop != null)
            UI_Shop.SetActive(false);
        if (UI_Shop_Catagory != null)
            UI_Shop_Catagory.SetActive(false);
	}
}
