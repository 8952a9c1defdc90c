/*
 * Holds the camera and UI root objects assigned in the inspector. At start it only deactivates the
 * window and multiply-background objects, along with all their children.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIManager : MonoBehaviour
{
    public Camera cam;

    public GameObject UIMainMenu;
    public GameObject UIEndGame;
    public GameObject UIIngame;
    public GameObject UIPause;
    public GameObject UIWindow;
    public GameObject UIBGMultiply;

    public GameObject UIShopMain;
    public GameObject UIShopCatagory;


    // Use this for initialization
    public void Start()
    {
        UIWindow.SetActiveRecursively(false);
        UIBGMultiply.SetActiveRecursively(false);
    }

}
