/// <summary>
/// Ball upgrade rows. 0 and 1 are the shop row indices (duration, radius) and share their
/// numbers with BUYUPGRADETYPE; 6 is the unlock row ("unlock = 6" in BuyBallNotification). The
/// names are ballData keys and the end of the upgrade preference keys.
/// </summary>
public enum BALLUPGRADETYPEKEY
{
	TIME = 0,
	AREA = 1,
	UNLOCK = 6
}
