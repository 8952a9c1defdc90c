/*
 * A debug label that shows Control.pause each frame. Without a GUIText, the component disables
 * itself in Start, so Update no longer runs.
 */
using UnityEngine;

[System.Serializable]
public class Showenemycount : MonoBehaviour 
{
public float updateInterval = 0.5f;

private float accum = 0;
private int frames = 0;
private float timeleft;
private float fps;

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
		GetComponent<GUIText>().text="Control.pause"+Control.pause;
}
}
