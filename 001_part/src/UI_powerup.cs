/*
 * A component whose Start and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class UI_powerup : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Main()
    {
    }
}
