/*
 * Base for buttons driven by the notification center. Start subscribes this object to a click
 * notification and a release notification, each naming the method to call, and OnDestroy removes
 * every subscription. Subclasses override OnHit and ChangePic.
 */
using UnityEngine;
using System;

[System.Serializable]
public class VALVIVEXButton : MonoBehaviour 
{
	
	public String onReleaseNotification;
	/// <summary>
	/// Both event names default to OnHit, so click and release reach the same method.
	/// </summary>
	public String onReleaseEventName = "OnHit";
	
	
	public String onClickNotification;
	public String onClickeventName = "OnHit";

	
	public virtual void Start ()
	{
		AddObserver();
	}

	public void OnDestroy ()
	{
		RemoveObserver();
	}

	public void AddObserver ()
	{
		VALVIVEXNotificationCenter.sharedNotificationCenter().addObserver(onClickNotification, this, onClickeventName);
		VALVIVEXNotificationCenter.sharedNotificationCenter().addObserver(onReleaseNotification, this, onReleaseEventName);
	}

	public void RemoveObserver ()
	{
		VALVIVEXNotificationCenter.sharedNotificationCenter().removeObserver(this);	
	}

	public virtual void OnHit ()
	{
		 Debug.Log("touch VALVIVEXMenu button");
	}

	/// <summary>
	/// Sets the button's picture for its current state. A plain button has none to change.
	/// </summary>
	public virtual void ChangePic ()
	{
	}
}
