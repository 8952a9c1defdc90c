/*
 * A category button that acts on touch only when useITween is set and Control.itweenAble allows
 * it. It hides every active ShopFrame-tagged object, shows activeObject at y 1, and slides
 * moveObject to x -1. It also sets mainBack to level 1 with this frameGroup.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public partial class StoreCatagoryButton : GUI_Button
{
	public Transform moveObject;
	public float moveTime = 1.0f;
	public GameObject activeObject;
	public bool useITween;
	public GUIMain_backBtn mainBack ;
	public GameObject frameGroup;
	public GameObject[] shopFrame;
	
	public override void Start () 
	{
		base.Start();
		guiTexture.texture = idleTexture;
	}
	
	//menu btn was pressed
	public override void OnTouch () 
	{
		if(useITween && Control.itweenAble)
		{
			if(activeObject != null)
			{
				// FindGameObjectsWithTag returns only active objects, so the list is rebuilt on
				// each touch.
				shopFrame = GameObject.FindGameObjectsWithTag("ShopFrame");
				for(int i = 0; i<shopFrame.Length; i++)
					shopFrame[i].SetActiveRecursively(false);
				
				activeObject.SetActiveRecursively(true);
				
				Vector3 tmpvec = activeObject.transform.position;
				tmpvec.y = 1;
				activeObject.transform.position = tmpvec;
			}
			else
				Debug.Log("Warning!! null reference exception in GUI_MainmenuButton.");
			
			iTween.MoveTo(moveObject.gameObject, iTween.Hash("x", -1, "time", moveTime));
			mainBack.level = 1;
			mainBack.frameGroup = frameGroup;
			
			// The coroutine clears Control.itweenAble before its first yield, so further touches
			// are ignored for 1.1 seconds.
			StartCoroutine_Auto( ITweenDelay() );
		}
	}
	
	//reset itween able to stop user from spamming the menu
	public virtual IEnumerator ITweenDelay ()
	{
		Control.itweenAble = false;
		yield return new WaitForSeconds(1.1f);
		Control.itweenAble = true;		
	}
}
