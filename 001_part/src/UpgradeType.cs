/// <summary>
/// Kind of ball upgrade row.
/// </summary>
public enum UpgradeType
{
	ACTIVATE,
	DURATION,
	RANGE
}
