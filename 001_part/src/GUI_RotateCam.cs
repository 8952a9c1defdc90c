/*
 * Hold-to-rotate button that turns target about its y axis by rotatePower each held frame, only
 * during "PLAY" and only inside rotateMin to rotateMax. On release inside that range it coasts:
 * Update keeps turning it by rotateStop, which decays each frame. Pausing skips both the base
 * input handling and the coasting.
 */
using System;
using UnityEngine;

[Serializable]
public class GUI_RotateCam : GUI_Button
{
    /// <summary>
    /// Degrees per frame; the sign sets the direction, and zero does nothing.
    /// </summary>
    public float rotatePower;
    public float rotateStop;
    public float rotateLost;
    public GameObject target;
    public bool stopCam = false;

    public float rotateMin;
    public float rotateMax;

    override public void OnHold()
    {
        if (Control.gameState == "PLAY")
            if (rotatePower > 0)
            {
                // eulerAngles.y is reported in the 0 to 360 range, so rotateMin and rotateMax are
                // compared in that range.
                if (target.transform.rotation.eulerAngles.y < rotateMax)
                    target.transform.Rotate(new Vector3(0, rotatePower, 0));
            }
            else if (rotatePower < 0)
                if (target.transform.rotation.eulerAngles.y > rotateMin)
                    target.transform.Rotate(new Vector3(0, rotatePower, 0));
    }

    override public void OnRelease()
    {
        if (Control.gameState == "PLAY")
            if (target.transform.rotation.eulerAngles.y > rotateMin)
                if (target.transform.rotation.eulerAngles.y < rotateMax)
                {
                    // Coasting starts at the full hold speed.
                    stopCam = true;
                    rotateStop = rotatePower;
                }
    }

    override public void Update()
    {
        if (!Control.pause)
        {
            // The base button input runs only while unpaused, so holds are ignored during pause.
            base.Update();
            if (stopCam)
            {
                // Each frame the speed shrinks by rotateLost, stopping at 0 rather than passing it,
                // until it drops to 0.01 or leaves the range.
                if (Mathf.Abs(rotateStop) > 0.01f)
                    if (target.transform.rotation.eulerAngles.y > rotateMin)
                        if (target.transform.rotation.eulerAngles.y < rotateMax)
                        {
                            // Example with rotateStop 2 and rotateLost 0.5: turns of 2, 1.5, 1 and
                            // 0.5 are applied, 5 degrees in all, and the next frame finds 0 and
                            // stops.
                            target.transform.Rotate(new Vector3(0, rotateStop, 0));
                            if (rotateStop > 0)
                                rotateStop -= Mathf.Min(rotateLost, rotateStop);
                            else
                                rotateStop += Mathf.Min(rotateLost, -rotateStop);
                            return;
                        }
                // Reached when the speed is spent or the angle leaves the range; coasting stays
                // off until the next release inside the range.
                stopCam = false;
            }
        }

    }

};
