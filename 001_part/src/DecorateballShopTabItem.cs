/*
 * A shop entry whose Start, after the base setup, copies its inspector-set description and price
 * into its two text meshes.
 */
using UnityEngine;

[System.Serializable]
public class DecorateballShopTabItem : VALVIVEXMenu {
    public VALVIVEXMenuShop menuShop;
    public VALVIVEXMenuItem buyBT;

    public VALVIVEXSprite sprite;
    public TextMesh textDiscription;
    public TextMesh textPrice;

    public int indexItem;
    public int price;
    public string text = string.Empty;

    public override void Start() {
        base.Start();

        textDiscription.text = text;
        textPrice.text = price + string.Empty;
    }
}
