/*
 * Starts the manager's Reload coroutine, run on this button's component.
 */
using UnityEngine;

public class BtnReload : VALVIVEXButton
{
	public override void OnHit ()
	{
		StartCoroutine(BaseBallManager.instance.Reload ());		
	}	
}
