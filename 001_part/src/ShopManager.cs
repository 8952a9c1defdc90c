using UnityEngine;

[System.Serializable]
public class ShopManager : MonoBehaviour {

    // checkif this group already choose or not
    [System.NonSerialized]
    public static GameObject selectShopGroup;

    /// <summary>
    /// Static, so one selection is shared by every ShopManager.
    /// </summary>
    [System.NonSerialized]
    public static GameObject selectShopButton;

}
