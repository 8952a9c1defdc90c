/// <summary>
/// Kinds of ball. The numbers are shop indices: UserData.IntToBallType maps 2..7 to the
/// ballData keys, and Objective data uses 0 for any ball, so 0 has no name. The names are the
/// ballData keys and the start of the upgrade preference keys (for example "ICE_AREA").
/// </summary>
public enum BallType
{
	NORMAL = 1,
	CANNON = 2,
	ICE = 3,
	PUSH = 4,
	THUNDER = 5,
	SHOTGUN = 6,
	ACID = 7
}
