/*
 * Turns Control.useShield on for three seconds after a press.
 */
using UnityEngine;
using System.Collections;

public class UtillityButton : VALVIVEXButton {
	
	public override void OnHit ()
	{
		Debug.Log("BallBtn");
		StartCoroutine(UseShield());
	}
	
	/// <summary>
	/// A second press within the three seconds does not extend the shield. The first coroutine
	/// still clears the flag on schedule.
	/// </summary>
	public IEnumerator UseShield()
	{
		Control.useShield = true;
		yield return new WaitForSeconds(3f);
		Control.useShield = false;
	}
}
