/// <summary>
/// Keys of UserData.data; each name is used as its own key string.
/// </summary>
public enum USERDATAKEY
{
	VERSION,
	COIN,
	BALL,
	STYLE,
	OBJECTIVE,
	OBJECTIVELEVEL,
	DIFFICULTY
}
