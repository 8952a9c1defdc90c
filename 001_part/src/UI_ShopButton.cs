/*
 * Shop menu button. On hit it activates the UI_window and the shop object, hides the category
 * object, and passes menuName to the window's SetText.
 */
using UnityEngine;

  [System.Serializable]
public class UI_ShopButton : VALVIVEXButton
{
        public VALVIVEXMenuItem cgmm;
        public UI_window activeObject;
        public UnityEngine.GameObject shop;
        public UnityEngine.GameObject shopCatagory;
        public string menuName;
        public VALVIVEXSprite valvivexSprite;
        public override void Start()
        {
                base.Start();
                ChangePic();
        }

        public override void OnHit()
        {
                activeObject.gameObject.SetActiveRecursively(true);
                shop.SetActiveRecursively(true);
                shopCatagory.SetActiveRecursively(false);
                activeObject.SetText(menuName);
        }
}
