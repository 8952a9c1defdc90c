/*
 * Every method is empty, including the Start override, which does not call the base, so the
 * component holds only the showItem flag and an instance field that Awake never sets.
 */
using UnityEngine;

[System.Serializable]
public class IngameItemNotification : VALVIVEXMenu {
    [System.NonSerialized]
    public static IngameItemNotification instance;

    public bool showItem = false;

    public virtual void Awake() {
    }

    public override void Start() {
    }

    public virtual void Update() {
    }

    public virtual void Show() {
    }

    public virtual void Hide() {
    }
}
