/*
 * At Start, shows a splash frame on the sprite chosen by InterfaceCtrl's iPad and iPhone 5 screen
 * checks.
 */
using UnityEngine;

[System.Serializable] public partial class SplashScreenCalteTec : MonoBehaviour
{
	
	public VALVIVEXSprite thisSprite;

	//start function
	public virtual void Start () 
	{
		// If both checks are true, no branch matches and the sprite keeps its current frame.
		if(InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
			thisSprite.displayFrame("Default_Ipad.png");
		else if(!InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
			thisSprite.displayFrame("Default_iphone4.png");
		else if(!InterfaceCtrl.IsIPadScreen() && InterfaceCtrl.IsIPhone5Screen())
			thisSprite.displayFrame("Default_Iphone5.png");
	}
}
