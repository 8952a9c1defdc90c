/*
 * Advances to the next stage: it unpauses, queues scene id + 1 with a random move direction,
 * increments the id, resets the collected coins and hides the end-game UI.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIPause_next : VALVIVEXButton
{

    public GameObject UIEndgame;

    override public void OnHit()
    {
        // Scene ids above 6 do nothing.
        if (Control.sceneId > 6)
            return;
		
		
        if (Control.pause)
        {
            Control.pause = false;
            Time.timeScale = 1.0f;
        }

        ChangeScene();

    }

    public void ChangeScene()
    {
        // The integer form of Random.Range excludes its upper bound, so the direction is 0 to 6.
        int direction = UnityEngine.Random.Range(0, 7);
        GameSceneControl.Instance().AddNextScene(Control.sceneId + 1, (MOVEDIRECTION)direction);
        Control.sceneId++;
        Control.coinGet = 0;
        UIEndgame.SetActiveRecursively(false);
    }
};
