/*
 * Pause button: when not already paused, it sets Control.pause, freezes time, activates the pause
 * menu and sends it "Init". A hit while paused does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIPause : VALVIVEXButton
{

    public GameObject pauseMenu;

    public string @string;
    override public void OnHit()
    {
        if (!Control.pause)
        {
            Control.pause = true;
            Time.timeScale = 0.0f;
            pauseMenu.SetActiveRecursively(true);
            pauseMenu.SendMessage("Init");
        }

    }
};
