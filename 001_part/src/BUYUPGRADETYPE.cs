/// <summary>
/// Keys of the UPGRADE cost table, by shop row index (the list in
/// BuyBallNotification.ReceiveButton): 0 and 1 are the ball rows of BALLUPGRADETYPEKEY, then
/// power = 2 heart = 3 shield = 4 slot = 5 unlock = 6 delay = 7 ammo = 8.
/// </summary>
public enum BUYUPGRADETYPE
{
	TIME = 0,
	AREA = 1,
	POWER = 2,
	HEART = 3,
	SHIELD = 4,
	POWERSLOT = 5,
	UNLOCK = 6,
	DELAY = 7,
	AMMO = 8
}
