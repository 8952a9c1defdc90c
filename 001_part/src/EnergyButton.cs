/*
 * Refills energy to its maximum and refreshes the world map display.
 */
using UnityEngine;

public class EnergyButton : VALVIVEXButton {
	public override void OnHit ()
	{
		WorldMapNotification.energy = WorldMapNotification.energyMax;
		WorldMapNotification.instance.SetEnergy (WorldMapNotification.energy);
	}
}
