/*
 * Static touch state shared by every menu item; touchFingerId -1 means no finger holds a button.
 */
using UnityEngine;
 
public partial class VALVIVEXMenu{
	public static bool	touchEnabled;
	public static VALVIVEXMenuItem		selectingMenuItem;
	
	public static int touchFingerId = -1;
}
