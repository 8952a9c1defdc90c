/*
 * Main-menu start button. When not paused, it sets scene 0, spawns the countdown GUI, activates
 * the gameplay object, sets the state to PLAY and destroys the menu object.
 */
using UnityEngine;

[System.Serializable]
public class UI_mm_start : VALVIVEXButton
{
    public GameObject deleteObject;
    public GameObject activeObject;
    public CannonSpawn controlSpawn;

    public virtual void OnHit()
    {
        if (!Control.pause)
        {
            Control.sceneId = 0;
            Instantiate(Resources.Load("GUI/GUICountdown"));
            activeObject.SetActiveRecursively(true);
            Control.gameState = "PLAY";
            Destroy(deleteObject);
        }
    }

    public virtual void Main()
    {
    }
}
