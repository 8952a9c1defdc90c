/*
 * Seven screen anchor positions, numbered 0 to 6 from top-left to bottom-right.
 */
using UnityEngine;

public enum W3iAndroidAdPosition
{

	TopLeft = 0,
	TopCenter = 1,
	TopRight = 2,
	Centered = 3,
	BottomLeft = 4,
	BottomCenter = 5,
	BottomRight = 6,
}
