/*
 * Runs a five-level shop upgrade that stores its level in PlayerPrefs under prefKey, spends coins
 * from ControlMain.coin and widens a mask bar to show progress. Start loads the saved level, or
 * creates it at 0, shows the next price and sizes the mask through InitLevel with unscaled widths.
 * Each touch below level 5 calls Upgrade, which charges coins, saves both the coin balance and the
 * level, and resizes the mask through UpdateLevel with widths scaled by SceneManager.resolutionX.
 * The next level costs (level + 1) * basePrice, so with basePrice 100 a level-2 item costs 300.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIBallUpgradeBtn : GUI_Button
{
    /// <summary>
    /// Current upgrade level, from 0 to 5, where 5 is the cap.
    /// </summary>
    public int level;
    public GUIText priceText;
    /// <summary>
    /// Cost of the next level, worked out in Upgrade before the coin check.
    /// </summary>
    protected int price;
    public int basePrice;
    public GUITexture blackMask;
    public ShowCoin updateCoin;
    /// <summary>
    /// PlayerPrefs key for this item's level, so each button needs its own key.
    /// </summary>
    public String prefKey;

    override public void Start()
    {
        if (PlayerPrefs.HasKey(prefKey))
        {
            level = PlayerPrefs.GetInt(prefKey);
            Debug.Log("Get key" + prefKey + level);
            // Below the cap, the label shows what the next level costs.
            if (level < 5)
                priceText.text = "" + ((level + 1) * basePrice);
            else
            {
                // At the cap, the button clears its texture and destroys its object. Destroy is
                // deferred until the current frame's update finishes, so InitLevel below still
                // runs.
                priceText.text = "MAX.";
                guiTexture.texture = null;
                Destroy(gameObject);
            }

        }
        else
        {
            // With no saved key, the level starts at 0 and is written right away so later reads
            // find it.
            level = 0;
            PlayerPrefs.SetInt(prefKey, level);
            PlayerPrefs.Save();
        }
        // Level 0 matches no case in InitLevel, so the mask keeps the size it was authored with.
        this.InitLevel();
    }

    override public void OnTouch()
    {
        // Touches on a maxed button are ignored.
        if (level < 5)
            this.Upgrade();
    }

    public void Upgrade()
    {

        price = (level + 1) * basePrice;
        // Coins are spent only when the balance covers the full price; otherwise only the log line
        // runs.
        if (ControlMain.coin >= price)
        {
            ControlMain.coin -= price;
            // The balance is saved under "Coin", and updateCoin refreshes the on-screen count.
            PlayerPrefs.SetInt("Coin", ControlMain.coin);
            PlayerPrefs.Save();
            updateCoin.UpdateCoin();
            level += 1;
            PlayerPrefs.SetInt(prefKey, level);
            PlayerPrefs.Save();
            // Unlike Start, which calls InitLevel, this path scales the mask width by resolution.
            UpdateLevel();
            Debug.Log("Buy item for " + price + "Coins >>" + ControlMain.coin + " left.");
        }
        else
            Debug.Log("Can't buy item. not enough coin");

        // The label updates whether or not the purchase succeeded. On reaching level 5 it shows
        // "MAX." and clears the texture but keeps the object, unlike Start.
        if (level < 5)
            priceText.text = "" + ((level + 1) * basePrice);
        else
        {
            priceText.text = "MAX.";
            guiTexture.texture = null;
        }
    }

    /// <summary>
    /// Widths grow by 25 per level, starting at 40 for level 1: 40, 65, 90, 115, 140. Only the
    /// width changes; position and height are kept.
    /// </summary>
    public void InitLevel()
    {
        switch (level)
        {
            case 1:
                {
                    int width = 40;
                    // pixelInset is a Rect struct, so it is copied, edited and assigned back for
                    // the change to apply.
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 2:
                {
                    int width = 65;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 3:
                {
                    int width = 90;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 4:
                {
                    int width = 115;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 5:
                {
                    int width = 140;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;
        }
    }
    /// <summary>
    /// Uses the same widths as InitLevel, multiplied by SceneManager.resolutionX. For example,
    /// level 3 with resolutionX 2 gives 90 * 2 = 180.
    /// </summary>
    public void UpdateLevel()
    {
        switch (level)
        {
            case 1:
                {
                    float width = 40 * SceneManager.resolutionX;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 2:
                {
                    float width = 65 * SceneManager.resolutionX;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 3:
                {
                    float width = 90 * SceneManager.resolutionX;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 4:
                {
                    float width = 115 * SceneManager.resolutionX;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;

            case 5:
                {
                    float width = 140 * SceneManager.resolutionX;
                    Rect rectPos = blackMask.pixelInset;
                    rectPos.width = width;
                    blackMask.pixelInset = rectPos;
                } break;
        }

    }
}
