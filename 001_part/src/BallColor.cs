/// <summary>
/// Colour of a ball. The names are those of Enemy.ZombieColor, because a hit is matched by
/// comparing the two names.
/// </summary>
public enum BallColor
{
	NONE,
	WHITE,
	BLACK,
	RED,
	BLUE,
	GREEN,
	YELLOW
}
