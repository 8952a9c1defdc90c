using UnityEngine;

/// <summary>
/// Screen-shape checks. The layouts were made for three shapes: iPad (4:3), iPhone (3:2) and
/// iPhone 5 (16:9); a screen is matched to the nearest one by its aspect ratio, the long side
/// over the short side whatever the orientation.
/// </summary>
public static class InterfaceCtrl
{
	/// <summary>
	/// The screen's aspect ratio, long side over short side (1.5 on a 960x640 screen). Refreshed
	/// by every check below.
	/// </summary>
	public static float aspectRatio = GetAspectRatio();

	public static float GetAspectRatio ()
	{
		float w = Screen.width;
		float h = Screen.height;
		aspectRatio = (w > h) ? w / h : h / w;
		return aspectRatio;
	}

	/// <summary>
	/// 4:3 (1.33) or squarer: below the midpoint to 3:2.
	/// </summary>
	public static bool IsIPadScreen ()
	{
		return GetAspectRatio() < 1.42f;
	}

	/// <summary>
	/// 16:9 (1.78) or longer: above the midpoint to 16:10.
	/// </summary>
	public static bool IsIPhone5Screen ()
	{
		return GetAspectRatio() > 1.69f;
	}

	/// <summary>
	/// 16:10 (1.6): between the midpoints to 3:2 and to 16:9.
	/// </summary>
	public static bool IsSixteenTen ()
	{
		float ratio = GetAspectRatio();
		return ratio >= 1.55f && ratio <= 1.69f;
	}
}
