/*
 * Resume button that hands closing the menu to the linked PauseMenu's MoveOut.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIPause_resume : VALVIVEXButton
{
    public PauseMenu pauseMenu;

    override public void OnHit()
    {
        this.pauseMenu.MoveOut();
    }
};
