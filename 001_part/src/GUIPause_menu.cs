/*
 * Unpauses, sets timeScale back to 1 and loads "MainMenu" asynchronously.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIPause_menu : VALVIVEXButton
{
    override public void OnHit()
    {
        Control.pause = false;
        Time.timeScale = 1.0f;
        Application.LoadLevelAsync("MainMenu");
    }
};
