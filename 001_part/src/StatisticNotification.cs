/*
 * Shows a statistics screen in the shared window. OnAppear activates it, titles the window and
 * slides it in. OnDisappear closes the window and deactivates at once without a slide-out. HideUI
 * also clears isAppear and hides the window object.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class StatisticNotification : VALVIVEXMenu {
	public UI_window window;
	public TextMesh[] textObjectText;
	public TextMesh[] textObjectiveProcess;
	public StatisticNotification() { }

	public override void OnAppear (){
		base.OnAppear();
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Statistics");
		window.SetMenu(this);
		iTween.MoveTo(gameObject, new Hash{{"y",0},{"time",0.5f},{"easetype","EaseOutBack"}});
		window.OnAppear();
	}
	public override void OnDisappear (){
		window.OnDisappear();
		gameObject.SetActiveRecursively(false);
	}
	public virtual void HideUI (){
		isAppear = false;
		gameObject.SetActiveRecursively(false);
		window.gameObject.SetActiveRecursively(false);
	}
}
