/// <summary>
/// Difficulty that can be unlocked.
/// </summary>
public enum Diff
{
	NIGHTMARE,
	HELL
}
