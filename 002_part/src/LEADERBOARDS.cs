/// <summary>
/// Leaderboards; the number indexes VALVIVEXGameCenter.leaderboardsName.
/// </summary>
public enum LEADERBOARDS
{
	ARCADE_NORMAL = 0,
	ARCADE_HARD = 1,
	ARCADE_HELL = 2
}
