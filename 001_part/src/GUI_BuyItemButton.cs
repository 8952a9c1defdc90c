/*
 * Shop button for a one-off item whose bought flag is kept in PlayerPrefs under prefKey (0 not
 * bought, 1 bought). Start shows the price, or removes the button if the item is already bought,
 * and creates the key as 0 when it is missing. A tap subtracts price from ControlMain.coin when
 * that total is high enough. Buy then stores the flag, subtracts price from the saved "Coin" value
 * when that covers it, and refreshes the ShowCoin display.
 */
using UnityEngine;

  [System.Serializable]
public class GUI_BuyItemButton : GUI_Button
{
        public int itemId;
        public int price;
        public ShowCoin updateCoin;
        public string prefKey;
        public GUIText priceText;
        /// <summary>
        /// Mirrors the saved flag; Start treats any non-zero value as bought.
        /// </summary>
        public int isBuy;
        public override void Start()
        {
                base.Start();
                if(PlayerPrefs.HasKey(prefKey))
                {
                        isBuy=PlayerPrefs.GetInt(prefKey);
                        Debug.Log(("Get key"+prefKey)+isBuy);
                        if(isBuy==0)
                        {
                                priceText.text=string.Empty+price;
                        }
                        else
                        {
                                priceText.text="Purchased.";
                                guiTexture.texture=null;
                                gameObject.active=false;
                                // Already bought: the button is deactivated and destroyed at the
                                // end of the frame, so it never shows.
                                Destroy(gameObject);
                        }
                }
                else
                {
                        isBuy=0;
                        priceText.text=string.Empty+price;
                        // Writing 0 now means the key exists on the next start.
                        PlayerPrefs.SetInt(prefKey,isBuy);
                        PlayerPrefs.Save();
                }
        }

        /// <summary>
        /// Replaces the base scene change; base.OnTouch is not called.
        /// </summary>
        public override void OnTouch()
        {
                if(ControlMain.coin>=price)
                {
                        ControlMain.coin-=price;
                        Buy(itemId);
                }
        }

        public virtual void Buy(int id)
        {
                PlayerPrefs.SetInt(prefKey,1);
                priceText.text="Purchased.";
                guiTexture.texture=null;
                int coins=PlayerPrefs.GetInt("Coin");
                // The saved "Coin" total is checked apart from ControlMain.coin, and the purchase
                // flag above is already written either way.
                if(coins>=price)
                {
                        coins-=price;
                        PlayerPrefs.SetInt("Coin",coins);
                        PlayerPrefs.Save();
                        updateCoin.UpdateCoin();
                        Debug.Log((("Buy item for "+price)+"Coins >>")+ControlMain.coin+" left.");
                }
                else
                {
                        Debug.Log("Can't buy item. not enough coin");
                }
                gameObject.active=false;
        }
}
