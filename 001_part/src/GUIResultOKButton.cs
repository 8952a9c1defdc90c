/*
 * Handles a single touch on an OK button the same way as the reset button, but is ignored while
 * Control.pause is set. A completed tap loads "MainMenu" asynchronously.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIResultOKButton : MonoBehaviour
{
    private bool touchHit = false;

    public void OnTouch()
    {
        Application.LoadLevelAsync("MainMenu");

    }

    // Update is called once per frame
    public void Update()
    {
        // While paused, no scaling or touch tracking happens, so touchHit keeps whatever value it
        // last had.
        if (!Control.pause)
        {
            // Exactly one touch is required; multi-touch input is skipped.
            if (Input.touchCount == 1)
            {
                Touch curTouch = Input.touches[0];

                // The x and y scale are 0.01 while the finger is over the texture and 0 otherwise.
                if (guiTexture.HitTest(curTouch.position))
                {
                    Vector3 scale = gameObject.transform.localScale;
                    scale.x = 0.01f;
                    scale.y = 0.01f;
                    gameObject.transform.localScale = scale;
                }
                else
                {
                    Vector3 scale = gameObject.transform.localScale;
                    scale.x = 0f;
                    scale.y = 0f;
                    gameObject.transform.localScale = scale;
                }

                // The press is recorded only when the touch begins on the texture.
                if (curTouch.phase == TouchPhase.Began)
                {
                    if (guiTexture.HitTest(curTouch.position))
                    {
                        touchHit = true;
                    }
                }
                else if (curTouch.phase == TouchPhase.Ended)
                {
                    // Loading requires both the start and the end of the touch to be on the
                    // button; the flag and scale reset on every release.
                    if (touchHit == true && guiTexture.HitTest(curTouch.position))
                    {
                        OnTouch();
                    }
                    Vector3 scale = gameObject.transform.localScale;
                    scale.x = 0f;
                    scale.y = 0f;
                    gameObject.transform.localScale = scale;
                    touchHit = false;
                }

            }
        }
    }

};
