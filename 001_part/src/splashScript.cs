/*
 * Checks the screen type at start, but none of its branches change texture, fade or scale, and
 * Update does nothing, so as written the component has no effect.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashScript : MonoBehaviour
{
	public GUITexture texture;
	public float delayTime = 3.0f;
	public Fade fade;
	public float scale = 1.0f;

	public virtual void  Start()
	{
		if(InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
		{
			return;//원래 위치
		}
		else if(!InterfaceCtrl.IsIPadScreen() && InterfaceCtrl.IsIPhone5Screen())
		{
			if(scale > 1 )
			{
			}
		}
		else if(!InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
		{


		}
	}
	
	public virtual void  Update()
	{
	}
	
	public virtual void  Main()
	{
	}
}
