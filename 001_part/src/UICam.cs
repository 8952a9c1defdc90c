using UnityEngine;

/// <summary>
/// The GUI camera, registered as a scene singleton, with the screen-shape offsets the interface
/// uses to keep its widgets at the screen edges.
/// </summary>
[System.Serializable]
public class UICam : MonoBehaviour
{
	[System.NonSerialized]
	public static UICam instance;

	/// <summary>
	/// The GUI camera; the camera on this object when not set in the inspector.
	/// </summary>
	public Camera cam;

	public virtual void Awake ()
	{
		instance = this;
		if (cam == null)
			cam = camera;
	}

	/// <summary>
	/// (3 - aspect ratio) / 2, the camera difference IngameMenuNotification and TutorialManager
	/// compute inline: 0.75 on a 3:2 screen, less on longer screens, more on squarer ones.
	/// </summary>
	public virtual float GetCamdiff ()
	{
		return (3f - InterfaceCtrl.GetAspectRatio()) / 2f;
	}

	/// <summary>
	/// How much taller the interface is than on a 3:2 screen, in GUI units: the GUI camera shows
	/// 3 units above and below the centre at 3:2 and keeps its width, so this is
	/// 2 * aspect ratio - 3 (0 at 3:2, about 0.55 at 16:9, about -0.33 at 4:3).
	/// </summary>
	public virtual float InterfaceSize ()
	{
		return 2f * InterfaceCtrl.GetAspectRatio() - 3f;
	}
}
