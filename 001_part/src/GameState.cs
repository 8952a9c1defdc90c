/// <summary>
/// Which screen or play mode is running (Control.state). The names are the WEAPON values
/// of the mission data, read with Enum.Parse.
/// </summary>
public enum GameState
{
	MAINMENU,
	WORLDMAP,
	SHOP,
	GAME,
	BALL,
	BOW,
	DODGEBALL,
	KENDO
}
