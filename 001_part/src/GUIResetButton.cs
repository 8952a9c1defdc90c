/*
 * Restarts the current scene by spawning a "FadeOut" prefab from Resources and setting its Fade
 * target to the loaded level's name. Update handles touch: a tap must both begin and end on the
 * texture to count, and the object's scale changes while the finger is over it.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIResetButton : MonoBehaviour
{

    private bool touchHit = false;


    public void OnTouch()
    {
        GameObject fadeOut = (GameObject)Instantiate(Resources.Load("FadeOut"));
        Fade fade = fadeOut.GetComponent(typeof(Fade)) as Fade;
        fade.goToScene = Application.loadedLevelName;
    }

    public void Update()
    {
        // Only an exact single touch is handled; two or more touches are ignored.
        if (Input.touchCount == 1)
        {
            Touch curTouch = Input.touches[0];

            // Over the texture, the x and y scale become 0.01; elsewhere they are 0.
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

            // touchHit records whether the touch began on the button, so a finger that slides on
            // from elsewhere and lifts does not trigger it.
            if (curTouch.phase == TouchPhase.Began)
            {
                if (guiTexture.HitTest(curTouch.position))
                {
                    touchHit = true;
                }
            }
            else if (curTouch.phase == TouchPhase.Ended)
            {
                // The restart fires only when the touch both started and ended on the texture; the
                // flag and scale are reset either way.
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
};
