/*
 * Immediate-mode menu of eight buttons placed 130 pixels apart at x 220. The first four each load
 * a scene asynchronously; the last four do nothing when clicked.
 */
using UnityEngine;

  [System.Serializable]
public class MenuGui : UnityEngine.MonoBehaviour
{
        public virtual void OnGUI()
        {
                // GUI.Button returns true only on the OnGUI call in which the click completes, so
                // each click starts one scene load.
                if(GUI.Button(new Rect(220,20,150,100),"<TimeAttack>"))
                {
                        Application.LoadLevelAsync("Game");
                }
                if(GUI.Button(new Rect(220,150,150,100),"<Survival>"))
                {
                        Application.LoadLevelAsync("ModeSurvival");
                }
                if(GUI.Button(new Rect(220,280,150,100),"<Cannon>"))
                {
                        Application.LoadLevelAsync("ModeCannon");
                }
                if(GUI.Button(new Rect(220,410,150,100),"<GameStore>"))
                {
                        Application.LoadLevelAsync("GameStore");
                }
                if(GUI.Button(new Rect(220,540,150,100),"<RateGame>"))
                {
                }
                if(GUI.Button(new Rect(220,670,150,100),"<LeaderBoard>"))
                {
                }
                if(GUI.Button(new Rect(220,800,150,100),"<Achievement>"))
                {
                }
                if(GUI.Button(new Rect(220,930,150,100),"<MoreGame>"))
                {
                }
        }
}
