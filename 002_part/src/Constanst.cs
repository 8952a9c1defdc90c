using UnityEngine;

public static class Constanst
{
	/// <summary>
	/// Three days in seconds: 3 * 24 * 60 * 60 = 259200.
	/// </summary>
	public static int REQUEST_EXPIRE=3*24*60*60;	//check session updated per 3 day
	
}
