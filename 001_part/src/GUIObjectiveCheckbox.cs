/*
 * Sets its GUITexture to the complete or uncomplete texture, depending on the flag passed to
 * SetComplete.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIObjectiveCheckbox : MonoBehaviour
{


    public Texture2D uncomplete;
    public Texture2D complete;
    public void SetComplete(bool isComplete)
    {
        if (isComplete)
            this.guiTexture.texture = this.complete;
        else
            this.guiTexture.texture = this.uncomplete;

    }

};
