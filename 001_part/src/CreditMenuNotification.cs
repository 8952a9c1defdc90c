/*
 * Runs the credits screen. Awake publishes the static instance and hides the object; it moves the
 * exit button to y 5.15 only on iPhone 5 sized screens that are not iPad. OnAppear points
 * BackAndroidButtCtrl at this menu and its close button with status 4, and spawns the Credit
 * prefab as a child. OnDisappear sets status 2, hides the window and destroys that prefab.
 */
using UnityEngine;

[System.Serializable]
public class CreditMenuNotification : VALVIVEXMenu
{
	public Transform exitButton;
	public UI_window window;
	public TextMesh[] textObjectText;
	public TextMesh[] textObjectiveProcess;
	public GameObject credit;
	public UI_WindowExitButton close_ui;
	[HideInInspector]
	public bool isInCredit = false;
	[System.NonSerialized]
	public static CreditMenuNotification instance;
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public virtual void Awake ()
	{
		instance = this;
		gameObject.SetActiveRecursively(false);
		// iPad screens that are not iPhone 5 sized keep the layout from the scene.
		if(InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
			return;
			
		if(!InterfaceCtrl.IsIPadScreen() && InterfaceCtrl.IsIPhone5Screen()){
			
			float newY = 5.15f;
			Vector3 pos = exitButton.position;
			pos.y = newY;
			exitButton.position = pos;
			
		}
		else if(!InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen()){
		}		
	}
	
	public override void OnAppear ()
	{
		base.OnAppear();
		BackAndroidButtCtrl.creditMenuNotification = this;
		BackAndroidButtCtrl.exitButtToBack2 = close_ui;
		BackAndroidButtCtrl.status = 4;
		gameObject.SetActiveRecursively(true);		
		isInCredit = true;
		
		credit = (GameObject) Instantiate(Resources.Load("Credit"));
		credit.transform.parent = gameObject.transform;
		
	}
	
	public override void OnDisappear ()
	{
		BackAndroidButtCtrl.status = 2;
		isInCredit = false;
		window.gameObject.SetActiveRecursively(false);
		gameObject.SetActiveRecursively(false);
		
		Destroy(credit);
		credit = null;
		base.OnDisappear ();
	}
}
