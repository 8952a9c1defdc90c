/// <summary>
/// Keys of the cost tables; the name is the key string.
/// </summary>
public enum COSTTYPE
{
	UPGRADE
}
