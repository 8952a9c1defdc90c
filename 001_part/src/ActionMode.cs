/// <summary>
/// What closes a caption: a touch, a time, or an event.
/// </summary>
public enum ActionMode
{
	TOUCH,
	TIME,
	EVENT
}
