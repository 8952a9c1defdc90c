/*
 * Shows an in-game score counter that climbs toward Control.score. When counting begins it plays
 * an iTween scale pop, and on each change it shows a "b_" font for 0.2 seconds. The font pair is
 * chosen by the exact Screen.width: 320, 640 or 768.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GUIScoreText : MonoBehaviour
{

    protected int score;
    public Font n_01;
    public Font n_02;
    public Font n_03;

    public Font b_01;
    public Font b_02;
    public Font b_03;

    /// <summary>
    /// True while the scale tween runs. iTween's "oncomplete" callback calls TweenCompleted to
    /// clear it, so only one pop runs at a time.
    /// </summary>
    public bool onTween;

    /// <summary>
    /// Set to false once the counter has caught up; nothing here sets it true.
    /// </summary>
    public bool scoreUpdate;

    // Use this for initialization
    public void Start()
    {
        guiText.text = "0";
        this.score = 0;
    }

    // Update is called once per frame
    public void Update()
    {
        if (this.score < Control.score)
        {
            if (!onTween)
            {
                onTween = true;

                // ScaleFrom starts at 1.2 on x and y and eases back to the current scale.
                iTween.ScaleFrom(gameObject, new Hashtable() {
				{ "x",1.2f},
				{ "y",1.2f},
				{ "easetype","EaseOutBack" },
				{ "oncomplete","TweenCompleted"}});
            }
            int diff = Control.score - this.score;

            // Steps are 1 for a gap under 50, 10 under 500 and 20 above that, clamped to the
            // score. For example, a gap of 600 shrinks by 20 each frame.
            if (diff < 50)
                score += 1;

            else if (diff < 500)
            {
                score += 10;
                score = Mathf.Clamp(score, 0, Control.score);
            }
            else
            {
                score += 20;
                score = Mathf.Clamp(score, 0, Control.score);
            }
            guiText.text = "" + this.score;
            // A coroutine starts on every counting frame, so they overlap; each restores the
            // normal font 0.2 seconds after it started.
            StartCoroutine(ScoreChange());
        }
        else
            scoreUpdate = false;
    }

    public void TweenCompleted()
    {
        onTween = false;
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
