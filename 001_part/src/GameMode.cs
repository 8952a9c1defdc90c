/// <summary>
/// Difficulty of a run; the number is the index ObjectiveControl.GetLevel reads as
/// "NORMAL", "HARD" and "HELL".
/// </summary>
public enum GameMode
{
	NORMAL = 0,
	HARD = 1,
	HELL = 2
}
