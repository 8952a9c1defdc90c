/*
 * Shows a coin counter that climbs toward Control.coinGet one step per frame. On each change it
 * briefly switches the GUIText to a "b_" font, then back to the matching "n_" font. The font pair
 * depends on the exact Screen.width: 320, 640 or 768. Any other width keeps the current font.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GUICoinText : MonoBehaviour
{

    private int coin;

    public Font n_01;
    public Font n_02;
    public Font n_03;

    public Font b_01;
    public Font b_02;
    public Font b_03;

    public void Start()
    {
        this.coin = 0;
        guiText.text = "0";
    }

    public void Update()
    {
        ShowCoin();
    }

    public void ShowCoin()
    {
        if (this.coin < Control.coinGet)
        {
            int diff = Control.coinGet - this.coin;

            // Both branches add 1, so the count rises by one per frame whatever the gap; the clamp
            // stops it from overshooting.
            if (diff < 10)
                coin += 1;
            else
            {
                coin += 1;
                coin = Mathf.Clamp(coin, 0, Control.coinGet);
            }
            guiText.text = "" + this.coin;
            // A new coroutine starts on every frame the count rises, so several can overlap. Each
            // one restores the n_ font 0.2 seconds after it started.
            StartCoroutine(ScoreChange());
        }
    }
    public IEnumerator ScoreChange()
    {
        switch (Screen.width)
        {
            case 320:
                {
                    guiText.font = b_01;
                } break;

            case 640:
                {
                    guiText.font = b_02;
                } break;

            case 768:
                {
                    guiText.font = b_03;
                } break;
        }


        // WaitForSeconds uses scaled time, so at a timeScale of 0 the b_ font stays.
        yield return new WaitForSeconds(0.2f);

        switch (Screen.width)
        {
            case 320:
                {
                    guiText.font = n_01;
                } break;

            case 640:
                {
                    guiText.font = n_02;
                } break;

            case 768:
                {
                    guiText.font = n_03;
                } break;
        }
    }
};
