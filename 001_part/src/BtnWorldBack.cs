/*
 * Back button that reopens the title menu, but only on the world map.
 */
using UnityEngine;

public class BtnWorldBack : VALVIVEXButton
{
	public override void OnHit ()
	{
		if (Control.state == GameState.WORLDMAP)
		{
			TitleMenuNotification.instance.gameObject.active = true;
			StartCoroutine(TitleMenuNotification.instance.ShowUI());
		}	
	}	
}
