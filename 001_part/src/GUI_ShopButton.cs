/*
 * Shop tab button. A tap runs the base scene-change logic and has iTween slide shopGroup to (-1,
 * 0, 0) over one second. SetShopItem and CheckShopItem switch which group ShopManager holds as
 * selected, and SetShopItem hides the previous group first.
 */
using UnityEngine;

  [System.Serializable]
public class GUI_ShopButton : GUI_Button
{
        public bool buttonActive;
        public UnityEngine.GameObject shopGroup;
        public override void Start()
        {
                base.Start();
        }

        public override void OnTouch()
        {
                base.OnTouch();
                iTween.MoveTo(shopGroup,new UnityEngine.Vector3(-1,0,0),1);
        }

        public virtual void SetShopItem()
        {
                // The old group is hidden before the null check, so with no shopGroup assigned no
                // group is left shown.
                ShopManager.selectShopGroup.SetActiveRecursively(false);
                if(shopGroup!=null)
                {
                        ShopManager.selectShopGroup=shopGroup;
                        shopGroup.SetActiveRecursively(true);
                }
        }

        public virtual void CheckShopItem()
        {
                if(shopGroup!=null)
                {
                        if(buttonActive)
                        {
                                ShopManager.selectShopGroup=shopGroup;
                                shopGroup.SetActiveRecursively(true);
                        }
                        else
                        {
                                shopGroup.SetActiveRecursively(false);
                        }
                }
        }
}
