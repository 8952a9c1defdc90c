/*
 * Base menu for the screens. Start subscribes the menu to each button's click and release
 * notifications under that button's event names, and OnDestroy drops all of its subscriptions in
 * one call. SetAppear routes to OnAppear or OnDisappear, which set isAppear and the object's
 * active state; subclasses override them and call base.
 */
using UnityEngine;

[System.Serializable]
public partial class VALVIVEXMenu : MonoBehaviour
{
	public VALVIVEXButton[] button;
	public bool isAppear;
	public bool allowTouch = true;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start ()
	{
		AddObserver();
	}
	
	public virtual void OnDestroy ()
	{
		RemoveObserver();
	}
	
	/// <summary>
	/// Adds the observer.
	/// </summary>
	public virtual void AddObserver ()
	{
		// button must be assigned before Start; buttons added later are not subscribed.
		foreach(VALVIVEXButton bt in button){
			VALVIVEXNotificationCenter.sharedNotificationCenter().addObserver(bt.onClickNotification, this, bt.onClickeventName); 
			VALVIVEXNotificationCenter.sharedNotificationCenter().addObserver(bt.onReleaseNotification, this, bt.onReleaseEventName);
		}
	}
	
	public virtual void RemoveObserver ()
	{
		VALVIVEXNotificationCenter.sharedNotificationCenter().removeObserver(this);
	}
	
	public virtual void SetAppear (bool appear)
	{
		if(appear)
			OnAppear();
		else
			OnDisappear();
	}
	
	public virtual void OnAppear ()
	{
		gameObject.SetActiveRecursively(true);
		isAppear = true;
	
	}
	
	public virtual void OnDisappear ()
	{
		isAppear = false;
		gameObject.SetActiveRecursively(false);
	}
	
	public virtual void OnCloseWindow ()
	{		
	}
	
	public virtual void Main ()
	{
	}
}
