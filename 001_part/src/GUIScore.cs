/*
 * Writes Control.score into its GUIText on every OnGUI call.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIScore : MonoBehaviour
{

    public void OnGUI()
    {
        guiText.text = "" + Control.score;
    }

};
