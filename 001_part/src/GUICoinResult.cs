/*
 * Animates a coin total counting up from 0 to Control.coinGet and spawns a "UICoin" prefab from
 * Resources on every step. OnEnable resets the count and first shows the final total. Update then
 * calls RunText, which replaces that total with the rising value until it reaches coinGet.
 */
using System;
using UnityEngine;

[Serializable]
public class GUICoinResult : MonoBehaviour
{

    public fgSpriteTextMesh textMesh;

    /// <summary>
    /// Copy of Control.coinGet taken in ShowText; RunText reads Control.coinGet directly.
    /// </summary>
    public int resultCoin;
    public int currentCoin;

    public int speed = 1;
    protected Transform thisTransform;

    // Use this for initialization
    public void Start()
    {
        this.thisTransform = transform;
    }

    public void OnEnable()
    {

        this.currentCoin = 0;
        this.ShowText();

    }

    // Update is called once per frame
    public void Update()
    {
        this.RunText();
    }

    public void ShowText()
    {
        this.resultCoin = Control.coinGet;
        this.textMesh.Text = "" + Control.coinGet;
    }

    public void RunText()
    {
        // Counting stops once the count reaches coinGet; when coinGet is zero or negative, nothing
        // animates.
        if (this.currentCoin < Control.coinGet && Control.coinGet > 0)
        {
            int diff = Control.coinGet - this.currentCoin;
            // One UICoin instance is spawned per frame while counting.
            Instantiate(Resources.Load("UICoin"), this.thisTransform.position, Quaternion.identity);

            // The step grows with the remaining gap: speed below 50, 5x below 100, 10x below 1000
            // and 50x above that. With speed 1 and a gap of 120, the count rises by 10 each frame.
            // The clamp keeps it from passing coinGet.
            if (Mathf.Abs(diff) < 50)
            {
                this.currentCoin = (int)(this.currentCoin + this.speed * Mathf.Sign(diff));
                this.currentCoin = Mathf.Clamp(this.currentCoin, 0, Control.coinGet);
            }
            else if (diff < 100)
            {
                this.currentCoin = (int)(this.currentCoin + this.speed * 5 * Mathf.Sign(diff));
                this.currentCoin = Mathf.Clamp(this.currentCoin, 0, Control.coinGet);
            }
            else if (diff < 1000)
            {
                this.currentCoin = (int)(this.currentCoin + this.speed * 10 * Mathf.Sign(diff));
                this.currentCoin = Mathf.Clamp(this.currentCoin, 0, Control.coinGet);
            }
            else
            {
                this.currentCoin = (int)(this.currentCoin + this.speed * 50 * Mathf.Sign(diff));
                this.currentCoin = Mathf.Clamp(this.currentCoin, 0, Control.coinGet);
            }
            this.textMesh.Text = "" + this.currentCoin;

        }
    }
}
