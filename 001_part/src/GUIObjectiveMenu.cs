/*
 * Opens the objectives panel: it activates the window, titles it with menuName, and fills one row
 * per objective text from ObjectiveControl. Each row shows "Cleared" or a progress count taken
 * from UserData. ExitTab hides only the list object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUIObjectiveMenu : MonoBehaviour
{

    public UI_window activeObject;

    public string menuName;

    public TextMesh[] textObjectText;
    public TextMesh[] textObjectiveProcess;
    public GameObject ObjectMenu;

    public void MenuHitOnHit()
    {
        this.activeObject.gameObject.SetActiveRecursively(true);
        this.activeObject.SetText(this.menuName);
        string[] text = ObjectiveControl.Instance().objectiveShowText;
        bool[] complete = UserData.Instance().isClearObjective;
        int[] process = UserData.Instance().objectiveProcess;

        this.ObjectMenu.SetActiveRecursively(true);
        // Rows follow the length of the objective text array, so both TextMesh arrays and both
        // UserData arrays need at least that many entries.
        for (int i = 0; i < text.Length; i++)
        {
            this.textObjectText[i].text = text[i];
            if (complete[i])
            {
                this.textObjectiveProcess[i].text = "Cleared";
            }
            else
            {
                // The target is the "COUNT" entry of that objective's condition table, unboxed to
                // an int. For example, progress 3 with a COUNT of 10 shows "3/10".
                int max = RuntimeServices.UnboxInt32((ObjectiveControl.Instance().objectiveCondition[i] as System.Collections.Hashtable)["COUNT"]);
                this.textObjectiveProcess[i].text = process[i] + "/" + max;

            }
        }

    }

    public void ExitTab()
    {
        this.ObjectMenu.SetActiveRecursively(false);
    }
};
