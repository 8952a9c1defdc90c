/*
 * The highscore window. On appear it activates itself and its window and titles the window
 * "Highscore". It registers as the window's menu, then slides to y 0 over half a second with an
 * EaseOutBack tween. OnDisappear hides it without calling the base. HideUI also clears isAppear
 * and hides the window.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HighscoreNotification : VALVIVEXMenu {
    public UI_window window;
    public TextMesh[] textObjectText;
    public TextMesh[] textObjectiveProcess;

    [System.NonSerialized]
    public static VALVIVEXMenu instance;

    public virtual void Awake() {
        instance = this;
    }

    public override void OnAppear() {
        base.OnAppear();

        gameObject.SetActiveRecursively( true );
        window.gameObject.SetActiveRecursively( true );

        window.SetText("Highscore");

        window.SetMenu(this);
        iTween.MoveTo(gameObject, new Hashtable() {{"y", 0}, {"time", 0.5f}, {"easetype", "EaseOutBack"}});
        window.OnAppear();
    }

    public override void OnDisappear() {
        window.OnDisappear();
        gameObject.SetActiveRecursively(false);
    }

    public virtual void HideUI() {
        isAppear = false;
        gameObject.SetActiveRecursively( false );
        window.gameObject.SetActiveRecursively( false );
    }
}
