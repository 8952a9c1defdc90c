/*
 * A game-over popup offering more crosses. Accepting switches to the shop state, logs an analytics
 * event, shows the title menu and the coin shop, and lowers the buy-coins panel. Declining
 * re-enables the buy-life menu if it is showing.
 */
using UnityEngine;

[System.Serializable]
public class GetMoreCross : VALVIVEXMenu
{
    public virtual void YesTabbed()
    {
        Control.ChangeState(GameState.SHOP);
        FlurryBinding.logEvent("ON_GAMEOVER_BUYMORECROSS", false);
        TitleMenuNotification.instance.gameObject.SetActive(true);
        ShopNotification.instance.OnAppearWithShop(ShopType.COIN);
        // Position is a struct copy, so only y is edited and then written back.
        Vector3 localPosition = BuyCoinsNotification.instance.transform.localPosition;
        localPosition.y = 7f;
        BuyCoinsNotification.instance.transform.localPosition = localPosition;
        OnDisappear();
    }

    public virtual void NoTabbed()
    {
        if (BuyLifeNotification.instance.gameObject.active)
        {
            BuyLifeNotification.instance.menuActivate = true;
        }

        OnDisappear();
    }
}
