/*
 * Quit confirmation popup. Awake registers it and hides it. Enabling it disables the pause menu
 * buttons and stops camera shake. No hides it and re-enables those buttons, and Quit exits the
 * application.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class QuitGameNotification : VALVIVEXMenu
{
	[System.NonSerialized]
	public static QuitGameNotification instance;
	public fgSpriteTextMesh txtDescription;

	public virtual void Awake()
	{
		instance = this;
		gameObject.SetActiveRecursively(false);
	}

	public virtual void OnEnable()
	{
		PauseNotification.instance.ActivateMenu(false);
		txtDescription.Text = "DO YOU WANT TO QUIT GAME?";
		MoveCam.instance.StopShake();		
	}

	public virtual void QuitTabbed()
	{
		Debug.Log("is quit");
		Application.Quit();
	}

	public virtual void NoQuitTabbed()
	{
		Debug.Log("is no quit");
		gameObject.SetActiveRecursively(false);
		PauseNotification.instance.ActivateMenu(true);
	}
}
