/*
 * Runs a countdown before the round: it freezes time, sets Control.gameState to "WAIT" and counts
 * down with a frame-based delay. When done, it sets "PLAY", clears Control.pause, sets timeScale
 * back to 1 and destroys itself. In tutorial mode the object destroys itself in Awake.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GUICountdown : MonoBehaviour
{

    public TextMesh textMesh;
    /// <summary>
    /// Steps left before play starts; begins at 2.
    /// </summary>
    int countDownTime = 2;
    /// <summary>
    /// Frames to wait per step. Update still runs while timeScale is 0, so these frames keep
    /// counting.
    /// </summary>
    public int delay = 60;

    public void Awake()
    {
        if (Control.tutorialMode)
        {
            Destroy(gameObject);
        }
    }

    public void Start()
    {
        Control.gameState = "WAIT";
        Time.timeScale = 0.0f;
    }

    public void OnEnable()
    {
        textMesh.text = "Ready";
    }

    public void OnDestroy()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        UpdateCountdown();
    }

    public IEnumerator CountDown()
    {
        while (countDownTime > 0)
        {
            Control.gameState = "WAIT";
            yield return new WaitForSeconds(1);
            countDownTime--;
            textMesh.text = "" + countDownTime;
        }

        Control.gameState = "PLAY";
        Destroy(gameObject);
    }

    public void UpdateCountdown()
    {
        // Trace: with 2 steps the text shows "Ready". After 61 frames the count drops to 1 and
        // shows "Go!". After another 61 frames it reaches 0, and the next frame starts play.
        if (countDownTime > 0)
        {
            // Time stays frozen by setting timeScale again every frame while counting.
            Time.timeScale = 0.0f;

            if (delay > 0)
                delay--;
            else
            {
                delay = 60;
                countDownTime--;
                if (countDownTime > 1)
                    textMesh.text = "Ready";
                else
                    textMesh.text = "Go!";
            }

        }
        else
        {
            Control.gameState = "PLAY";
            Control.pause = false;
            Time.timeScale = 1.0f;
            Destroy(gameObject);
        }

    }


};
