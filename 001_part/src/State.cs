/// <summary>
/// Life of a kicked ball, arrow or sword: placed, moving, hit, coming back, gone.
/// </summary>
public enum State
{
	PLACE,
	MOVE,
	HIT,
	RETURN,
	DESTROY
}
