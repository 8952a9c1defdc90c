using UnityEngine;

/// <summary>
/// Screen size in pixels, which GuiResize and GuiTextResize multiply their screen fractions by
/// (a width of 0.25 at resolutionX 640 is 160 pixels).
/// </summary>
public static class SceneManager
{
	public static float resolutionX = Screen.width;
	public static float resolutionY = Screen.height;
}
