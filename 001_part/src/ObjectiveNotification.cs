/*
 * Shows the objectives panel as a modal window. OnAppear registers the panel with the back-button
 * controller, sets status 3, activates it and slides it to y 0. OnDisappear slides it up to y 10,
 * after which iTween's oncomplete calls HideUI to deactivate it.
 */
using UnityEngine;
using System.Collections;
using Hashtable = System.Collections.Hashtable;

[System.Serializable]
public class ObjectiveNotification : VALVIVEXMenu {
	public UI_window window;
	public TextMesh[] textObjectText;
	public TextMesh[] textObjectiveProcess;
	public ObjectiveShow objectiveGroup;
	
	public override void OnAppear()
	{
		base.OnAppear();
		BackAndroidButtCtrl.objectiveNotification = this;
		BackAndroidButtCtrl.status = 3;
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText ("OBJECTIVES");
		window.SetMenu(this);
		SetObjectiveText();
		iTween.MoveTo(gameObject , new Hashtable{{"y" ,0f}, {"time" , 0.5f},{"easetype", "EaseOutBack"}});		
		window.OnAppear();			
	}
	
	public override void OnDisappear()
	{
		Debug.Log("3");
		// Restores status 2 only if nothing has changed the status since OnAppear set it to 3.
		if(BackAndroidButtCtrl.status == 3) BackAndroidButtCtrl.status = 2;
		window.OnDisappear();	
		iTween.MoveTo(gameObject , new Hashtable{{"y" ,10f}, {"time" , 0.5f},{"easetype", "EaseInBack"},{"oncomplete", "HideUI"}});		
	}
	
	public virtual void HideUI()
	{
		isAppear = false;
		gameObject.SetActiveRecursively(false);
		window.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void SetObjectiveText()
	{
	}
}
