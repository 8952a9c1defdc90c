/*
 * A debug label that shows MoveCam's allowTilt each frame. Without a GUIText, the component
 * disables itself in Start.
 */
using UnityEngine;

[System.Serializable]
public class ShowenemyInScene : MonoBehaviour 
{
public virtual void Start()
{
	
	if( !GetComponent<GUIText>() ) {
		print ("FramesPerSecond needs a GUIText component!");
		enabled = false;
		return;
	}
}

public virtual void Update()
{
	GetComponent<GUIText>().text = "allow tilt :" + MoveCam.instance.allowTilt;
}
}
