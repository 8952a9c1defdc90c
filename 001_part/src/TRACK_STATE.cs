/// <summary>
/// Which music track plays: title, shop, a mode, or the death track of a mode.
/// </summary>
public enum TRACK_STATE
{
	TITLE,
	SHOP,
	NORMAL,
	NIGHTMARE,
	HELL,
	DEAD_NORMAL,
	DEAD_NIGHTMARE,
	DEAD_HELL
}
