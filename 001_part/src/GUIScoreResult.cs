/*
 * Animates the result-screen score toward Control.score. Start and OnEnable show the final score,
 * then RunText, called from Update, overwrites it with currentScore as it rises. currentScore is
 * not reset on enable, so a later activation continues from the earlier value.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIScoreResult : MonoBehaviour
{

    public fgSpriteTextMesh textMesh;

    public int resultScore;
    public int currentScore;

    public int speed = 1;

    // Use this for initialization
    public void Start()
    {
        this.textMesh.Text = "" + Control.score;
    }

    public void OnEnable()
    {

        this.textMesh.Text = "" + Control.score;

    }

    // Update is called once per frame
    public void Update()
    {
        this.RunText();
    }

    public void RunText()
    {
        // The step grows with the gap: speed below 50, 100x below 500, 250x below 1000 and 400x
        // above that. With speed 1 and a gap of 700 it jumps by 250. The three larger branches
        // clamp to Control.score.
        if (this.currentScore < Control.score)
        {
            int diff = Control.score - this.currentScore;

            if (Mathf.Abs(diff) < 50)
            {
                this.currentScore = (int)(this.currentScore + this.speed * Mathf.Sign(diff));
            }
            else if (diff < 500)
            {
                this.currentScore = (int)(this.currentScore + this.speed * 100 * Mathf.Sign(diff));
                this.currentScore = Mathf.Clamp(this.currentScore, 0, Control.score);
            }
            else if (diff < 1000)
            {
                this.currentScore = (int)(this.currentScore + this.speed * 250 * Mathf.Sign(diff));
                this.currentScore = Mathf.Clamp(this.currentScore, 0, Control.score);
            }
            else
            {
                this.currentScore = (int)(this.currentScore + this.speed * 400 * Mathf.Sign(diff));
                this.currentScore = Mathf.Clamp(this.currentScore, 0, Control.score);
            }
            this.textMesh.Text = "" + this.currentScore;
        }
    }
};
