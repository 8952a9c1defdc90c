/*
 * Plays a one-shot punch. The object eases in to (1, -1) over 0.75 s, then HandReturn eases it out
 * to (4, -4) over 0.5 s, and Delete destroys it. When Control.life is zero or below, it is also
 * queued for destruction at start.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Punch : MonoBehaviour
{
	
	public virtual void  Start()
	{
		 if(Control.life <= 0)
			UnityEngine.Object.Destroy(gameObject);

        iTween.MoveTo(gameObject, new Hashtable{
        {"x", 1},{"y", -1},{"time", 0.75f},
	    {"oncomplete", "HandReturn"},
	    {"easetype", "easeInExpo"}
		});
	}

	public virtual void  HandReturn()
	{
        iTween.MoveTo(gameObject, new Hashtable{
        {"x", 4},{"y", -4},{"time", 0.5f},
	    {"oncomplete", "Delete"},
	    {"easetype", "easeOutExpo"}
		});
	}
	
	public virtual void  Delete()
	{
	    UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void  Main()
	{
	}
}
