/// <summary>
/// Price lists counted by PriceCountManager.
/// </summary>
public enum PRICETYPE
{
	PLAYERUPGRADE,
	BALL,
	BALLDEC,
	SHIELDDEC,
	ITEM
}
