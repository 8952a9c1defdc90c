using UnityEngine;

/// <summary>
/// Every lifecycle and show/hide method is empty, so instance is never assigned here.
/// </summary>
[System.Serializable]
public class IngameItemNotification : VALVIVEXMenu {
    [System.NonSerialized]
    public static IngameItemNotification instance;

    public bool showItem = false;

    public override void Awake() {
    }

    public override void Start() {
    }

    public override void Update() {
    }

    public override void Show() {
    }

    public override void Hide() {
    }
}
