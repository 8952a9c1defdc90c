/*
 * A shared popup window reachable through a static instance. It slides to y 0 on appear and to y
 * 10 on disappear, deactivating itself once that tween ends. SetMenu ties its exit button to the
 * current menu. Disappearing refreshes the buyable checks, notifies the current menu and
 * reactivates the shop and difficulty buttons.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class UI_window : MonoBehaviour
{
    [System.NonSerialized]
    public static UI_window instance;
    public TextMesh menuText;
    public UI_WindowExitButton ms_Exit;
    public VALVIVEXMenu currentMenu;
    public BGMultiply bgBackground;
    public VALVIVEXMenuItem shop;
    public VALVIVEXMenuItem difficulty;

    public virtual void Awake()
    {
        // Each Awake overwrites instance, so the last window to wake is the one referenced.
        instance = this;
    }

    public virtual void SetText(string str)
    {
        menuText.text = str;
    }

    public virtual void SetMenu(VALVIVEXMenu menu)
    {
        ms_Exit.activeObject = menu;
    }

    public virtual void OnAppear()
    {
        // Only this overload registers the window as the Android back target.
        BackAndroidButtCtrl.exitButtToBack = this;
        bgBackground.active = true;
        Hashtable hashtable = new Boo.Lang.Hash();
        hashtable.Add("y", 0);
        hashtable.Add("time", 0.5f);
        hashtable.Add("easetype", "EaseOutBack");
        hashtable.Add("ignoretimescale", true);
        iTween.MoveTo(gameObject, hashtable);
    }

    public virtual void OnAppear(bool fadeCheck)
    {
        // Only a true fadeCheck activates and re-inits the background; false leaves it unchanged.
        if (fadeCheck)
        {
            bgBackground.active = true;
            bgBackground.Init();
        }

        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add("y", 0);
        hash.Add("time", 0.5f);
        hash.Add("easetype", "EaseOutBack");
        hash.Add("ignoretimescale", true);
        iTween.MoveTo(gameObject, hash);
    }

    public virtual void OnDisappear()
    {
        TitleMenuNotification.instance.CheckAllBuyAble();
        EndgameNotification.instance.CheckAllBuyAble();
        // Casting a UnityEngine.Object to bool is false for null or destroyed objects.
        if ((bool)currentMenu)
            currentMenu.OnCloseWindow();

        bgBackground.FadeOut();
        if ((bool)shop)
            shop.ActivateButton();

        if ((bool)difficulty)
            difficulty.ActivateButton();
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add("y", 10);
        hash.Add("time", 0.5f);
        hash.Add("easetype", "EaseInBack");
        hash.Add("oncomplete", "AfterDisappear");
        // ignoretimescale lets the window animate while time scale is zero.
        hash.Add("ignoretimescale", true);
        iTween.MoveTo(gameObject, hash);
    }

    public virtual void AfterDisappear()
    {
        // Runs when the slide-out ends, via the oncomplete name set in OnDisappear.
        gameObject.SetActiveRecursively(false);
    }

    public virtual void Main()
    {
    }
}
