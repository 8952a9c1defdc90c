/*
 * Result screen that stores itself in the static guiResult during Awake. Activate shows the screen
 * and hides the win or lose object to match the result. It then runs the objective checks, saves
 * user data, and destroys every object tagged "Effect" or "powerUp".
 */
using System;
using UnityEngine;

[Serializable]
public class GUIResult : MonoBehaviour
{



    public string type = "LOSE";

    [System.NonSerialized]
    public static GUIResult guiResult;
    public GameObject win;
    public GameObject lose;
    public GameObject btnMenu;
    public GameObject btnReset;
    public GameObject btnNext;
    // Use this for initialization

    public void Awake()
    {
        guiResult = this;
    }

    public void Activate(string str)
    {
        Debug.Log("menu Active");
        this.gameObject.SetActiveRecursively(true);
        // "LOSE" hides the win object and the next button. "WIN" checks stage objectives for the
        // current CannonSpawn.gameMode and hides the lose object. Any other string hides neither.
        switch (str)
        {
            case "LOSE":
                {
                    win.active = false;

                    this.btnNext.SetActiveRecursively(false);
                } break;

            case "WIN":
                {
                    ObjectiveControl.Instance().CheckObjectiveStage((int)CannonSpawn.gameMode);
                    lose.active = false;
                } break;
        }

        // Runs for every result, after the stage check on a win and before the save.
        ObjectiveControl.Instance().CheckObjective();
        UserData.Instance().Save();

        var list = GameObject.FindGameObjectsWithTag("Effect");
        foreach (GameObject obj in list)
        {
            Destroy(obj);
        }
        list = GameObject.FindGameObjectsWithTag("powerUp");
        foreach (GameObject obj in list)
        {
            Destroy(obj);
        }

    }
};
