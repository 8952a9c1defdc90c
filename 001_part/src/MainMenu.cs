/*
 * Sets Control's mode to MENU when the scene starts.
 */
using UnityEngine;

  [System.Serializable]
public class MainMenu : UnityEngine.MonoBehaviour
{
        public virtual void Start()
        {
                Control.mode="MENU";
        }
}
