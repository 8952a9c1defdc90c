/// <summary>
/// Direction of a fade.
/// </summary>
public enum FADE
{
	IN,
	OUT
}
