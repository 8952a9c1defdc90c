/// <summary>
/// Sub-menu a main menu button opens.
/// </summary>
public enum MenuType
{
	BALLUPGRADE,
	CREDIT
}
