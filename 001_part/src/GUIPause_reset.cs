/*
 * Restart button: it unpauses, then one second later reloads the current scene asynchronously.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class GUIPause_reset : VALVIVEXButton
{

    override public void OnHit()
    {
        // Time is restored first because WaitForSeconds counts scaled time and would never finish
        // at a timeScale of 0.
        if (Control.pause)
        {
            Control.pause = false;
            Time.timeScale = 1.0f;
        }

        StartCoroutine(ChangeScene());

    }

    public IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(1);
        Application.LoadLevelAsync(Application.loadedLevelName);
    }
};
