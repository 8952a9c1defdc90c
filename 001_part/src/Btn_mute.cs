/*
 * Mute toggle that flips Control.mute and updates its own sprites and the game's audio outputs.
 */
using UnityEngine;

public class Btn_mute : VALVIVEXButton {
	
	public VALVIVEXMenuItem cgmm;
	
	public void Start () {
		// base.Start keeps the button's inherited setup.
		base.Start();
		if(Control.mute)
		{
			// The normal sprite shows the current sound state; the pressed sprite previews the
			// other one.
			cgmm.normalSprite.displayFrame ("menu_sound_off.png");
			cgmm.selectedSprite.displayFrame ("menu_sound_on.png");
		}
		else
		{
			cgmm.normalSprite.displayFrame ("menu_sound_on.png");
			cgmm.selectedSprite.displayFrame ("menu_sound_off.png");
		}

	}
	
	public override void OnHit ()
	{
		Control.mute = !Control.mute;
		Debug.Log("mute = " +Control.mute);
		
		if(Control.mute)
		{
			cgmm.normalSprite.displayFrame ("menu_sound_off.png");
			cgmm.selectedSprite.displayFrame ("menu_sound_on.png");
		}
		else
		{
			cgmm.normalSprite.displayFrame ("menu_sound_on.png");
			cgmm.selectedSprite.displayFrame ("menu_sound_off.png");
		}
		// The new mute state reaches the sound bank, the main source, and the in-game menu's
		// source.
		SoundBank.soundBank.Mute();
		MainAudioSource.mainAudioSource.mute = Control.mute;
		IngameMenuNotification.instance.audioSource.mute = Control.mute;
	}

}
