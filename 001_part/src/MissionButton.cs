/*
 * Mission entry on the world map. A press loads that mission's data and opens its map's popup.
 * Each frame it shows that map's cooldown, if a text is set.
 */
using UnityEngine;

public class MissionButton : VALVIVEXButton {
	public TextMesh txtCooldown;
	public int mapId;
	public int missionId;
	public GameState weapon;
	
	public override void OnHit ()
	{
		UserData.Instance().LoadMissionData (mapId, missionId);
		WorldMapNotification.instance.ShowPopup (mapId);
	}

	public void Update ()
	{
		if (txtCooldown != null)
		{
			txtCooldown.text = WorldMapNotification.instance.ToTimeFormat (WorldMapNotification.mapCooldown [mapId], true);	
		}	
	}
}
