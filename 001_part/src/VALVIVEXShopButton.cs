/*
 * A shop button whose Start only runs the base start and whose ChangePic override does nothing, so
 * picture changes from the base do not apply.
 */
using UnityEngine;

[System.Serializable]
public class VALVIVEXShopButton : VALVIVEXButton
{
	public VALVIVEXSprite fadeSprite;

	public VALVIVEXMenuItem cgmmItem;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start ()
	{
		base.Start();
	}

	public override void ChangePic ()
	{
	}
	
	
}
