/*
 * Stores itself as the shared instance on Awake, and on a reload click runs BaseBallManager's
 * Reload coroutine, hosted on this component.
 */
using UnityEngine;

[System.Serializable]
public class DodgeBallNotification : VALVIVEXMenu {
    [System.NonSerialized]
    public static DodgeBallNotification instance;
    public virtual void Awake() {
        instance = this;
    }

    public virtual void ClickReload() {
        StartCoroutine(BaseBallManager.instance.Reload());
    }
}
