/*
 * A button holding fade sprite and menu item references that publishes itself as the static
 * instance in Start, before the base start runs.
 */
using UnityEngine;

[System.Serializable]
public class VALVIVEXMainMenuButton : VALVIVEXButton
{
	public VALVIVEXSprite fadeSprite;

	public VALVIVEXMenuItem cgmmItem;
	
	[System.NonSerialized]
	public static VALVIVEXMainMenuButton instance;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start ()
	{
		instance = this;
		base.Start();
	}
}
