/*
 * A tutorial copy of the shop menu that slides itself on and off screen with iTween and keeps a
 * text mesh in step with the player's coin count. OnEnable resets the preview objects, gives the
 * shared window this menu and its title, then tweens to y 0. OnDisappear sends control back to the
 * title and main menu state and tweens to y 10, and AfterDisappear then hides the preview objects
 * and deactivates the whole hierarchy. TutorialItemBtn acts only at tutorial state 19: it swaps
 * the default notice for the consumable purchase notice and turns on the render-texture preview.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialShopNotification : VALVIVEXMenu
{
    [System.NonSerialized]
    public static TutorialShopNotification instance;

    public UI_window window;

    public  GameObject defaultShopNotification;
    public  TutorialConsumeableNotification buyConsumeableNotification;
    public  fgSpriteTextMesh bItem;

    public  fgSpriteTextMesh bPlayerUpgrade;
    public  fgSpriteTextMesh bBallUpgrade;
    public  fgSpriteTextMesh bBallDec;
    public  fgSpriteTextMesh bShieldDec;

    public GameObject renderTexture;
    public GameObject maskShop;
    public GameObject shopCam;

    public TextMesh coinText;

    /// <summary>
    /// Last coin count written to coinText, so Update only rewrites the text when the stored count
    /// changes.
    /// </summary>
    protected int currentCoin;
    [HideInInspector]
    public bool tabBackBtn;
	
    public virtual void Awake()
    {
        // The consumable notice starts hidden and is shown only from TutorialItemBtn.
        buyConsumeableNotification.OnDisappear();
        instance = this;
    }

	public virtual void Update ()
    {
        if (currentCoin != UserData.Instance().GetCoins())
        {
            currentCoin = UserData.Instance().GetCoins();
            coinText.text = currentCoin + "";
        }
	}

    //override
    public virtual void OnEnable()
    {
        //set text
        currentCoin = UserData.Instance().GetCoins();
        coinText.text = currentCoin + "";

        // The preview objects stay off until the item button is pressed at the right tutorial
        // step.
        maskShop.active = false;
        renderTexture.active = false;
Debug.Log("openshop");
        buyConsumeableNotification.OnDisappear();
        window.gameObject.SetActive(true);
        window.SetText("Shop");
        window.SetMenu(this);

        //send notification to window
        if (!tabBackBtn) window.OnAppear();

        // Cleared here so only the next enable skips the appear call.
        tabBackBtn = false;

        defaultShopNotification.SetActive(true);

        //direction
        iTween.MoveTo(this.gameObject, new Hashtable() { { "y", 0 }, { "time", 0.5f }, { "easetype", "EaseOutBack" }, { "oncomplete", "AfterAppear" } });
    }

    //override
    public override void OnDisappear()
    {
        Control.trackState = TRACK_STATE.TITLE;
        window.OnDisappear();

        // The state change happens before the slide-out tween, so the main menu is already active
        // while the shop animates away.
        Control.ChangeState(GameState.MAINMENU);

        //direction
        iTween.MoveTo(this.gameObject, new Hashtable() { { "y", 10 }, { "time", 0.5f }, { "easetype", "EaseInBack" }, { "oncomplete", "AfterDisappear" } });
    }

    //override
    public virtual void AfterDisappear()
    {
        renderTexture.active = false;
        maskShop.active = false;
        shopCam.active = false;
        isAppear = false;

        // Deactivates this object and all its children; reactivating it later runs OnEnable again.
        this.gameObject.SetActiveRecursively(false);
    }

    //override
    public virtual void TutorialItemBtn()
    {
        // Taps are ignored unless the tutorial manager reports state 19.
        if (TutorialManager.instance.GetState() == 19)
        {
            Debug.Log("ItemBtn");
            //play sound
            MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();

            // The default notice and the consumable notice are swapped, so only one is shown at a
            // time.
            defaultShopNotification.SetActive(false);
            buyConsumeableNotification.OnAppear();

            renderTexture.active = true;
            shopCam.active = true;
            maskShop.active = true;

            // The tutorial manager is told only after the shop has switched to the purchase view.
            TutorialManager.instance.OnTapShop();
        }
    }

    //override
    public virtual void CheckBuyAble()
    {
        // The shield decoration price is added first, then the number of buyable items is written
        // into bItem (the empty string turns the count into text).
        PriceCountManager.AddShieldDecPrice();

        bItem.Text = string.Empty + PriceCountManager.GetBuyAble(PRICETYPE.ITEM);
    }
}
