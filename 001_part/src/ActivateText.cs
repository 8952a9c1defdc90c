/*
 * Shows a popup text. ChangeText sets the text, scales the group in and punches the object
 * sideways; when the punch ends, RePosition puts x back to 0 and scales the group out. Awake
 * stores the object in the static instance.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class ActivateText : MonoBehaviour {

	[System.NonSerialized] 
	static public ActivateText instance;

	public int currentCombo;
	protected int i;
	public fgSpriteTextMesh txt;
	protected bool appear;
	public GameObject group;
	
	protected Vector3 originalPosition;
	
	// Use this for initialization
	public void Awake () 
	{
		instance = this;
	}

	public void Start () 
	{
		originalPosition = transform.position;
	}
	
	public virtual void OnAppear()
	{
		if(!appear)
		{
			iTween.ScaleTo(group, iTween.Hash("x", 1.0f, "y", 1.1f, "time", 0.3f, "easetype", "easeOutBack"));
			appear = true;
		}
	}
	
	public virtual void OnDisappear()
	{
		if(appear)
		{
			iTween.ScaleTo(group, new Vector3(0.0001f, 0.0001f, 0.0001f), 0.5f);
			appear = false;
		}
	}
	
	public virtual void ChangeText(string text)
	{
		// A call made while the text is shown does nothing, so a new text never replaces one
		// already on screen.
		if(!appear)
		{
			OnAppear();
			txt.Text = text;
			iTween.PunchPosition(this.gameObject, iTween.Hash("amount", new Vector3(3.0f, 1.0f, 0.0f), "time", 1.0f, "oncomplete", "RePosition"));
		}
	}
	
	public virtual void RePosition()
	{
		Vector3 pos = transform.position;
		pos.x = 0;
		transform.position = pos;
		OnDisappear();
	}
}
