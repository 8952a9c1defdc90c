/*
 * Close button for a shop window. Unless a coin purchase is in progress, it re-enables main-menu
 * touch, plays a sound, closes the assigned menu and deactivates the shop objects that are set.
 */
using UnityEngine;

[System.Serializable]
public class UI_WindowExitButton : VALVIVEXButton
{
    /// <summary>
    /// Assigned through UI_window.SetMenu.
    /// </summary>
    public VALVIVEXMenu activeObject;
    public GameObject UI_Shop;
    public GameObject UI_Shop_Catagory;

    public virtual void OnHit()
    {
        if (BuyCoinsNotification.instance == null || !BuyCoinsNotification.instance.buying)
        {
            MainMenuNotification.instance.allowTouch = true;
            MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();
            activeObject.OnDisappear();
            if (UI_Shop != null)
                UI_Shop.SetActiveRecursively(false);
            if (UI_Shop_Catagory != null)
                UI_Shop_Catagory.SetActiveRecursively(false);
        }
    }
}
