/// <summary>
/// Which shop a shop row or tab belongs to.
/// </summary>
public enum ShopType
{
	COIN,
	PLAYERUPGRADE,
	BALLPOWER,
	BALLDEC,
	BALLOBJDEC,
	SHIELDDEC,
	ITEM
}
