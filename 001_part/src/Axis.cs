/// <summary>
/// Axis a sine motion runs along.
/// </summary>
public enum Axis
{
	X,
	Y,
	Z
}
