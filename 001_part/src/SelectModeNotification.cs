/*
 * Difficulty selection panel opened from the title menu. OnAppear hides the start item, drops the
 * panel to y -0.45, locks buttons for difficulties not unlocked in UserData and moves the
 * highlight to the current mode. OnDisappear tweens it up to y 10, and AfterDisappear then
 * restores the start item and hides the panel. The difficulty buttons only change the mode;
 * SetStartGame, reached from the tutorial button, begins play.
 */
using UnityEngine;
using System.Collections;
using FlurryPluginNS;

[System.Serializable]
public class SelectModeNotification : VALVIVEXMenu
{
	[System.NonSerialized]
	public static SelectModeNotification instance;

	public IngameMenuNotification ingameNotification;
	
	public ShopNotification shopNotification;
	
	public VALVIVEXMenuItem startMenuItem;
	
	public BGMultiply window;
	
	public Transform highlight;

	public virtual void Awake()
	{
		instance = this;
	}

	public override void OnAppear()
	{
		base.OnAppear();
		BackAndroidButtCtrl.selectModeNotification = this;
		BackAndroidButtCtrl.status = 6;
		startMenuItem.gameObject.SetActiveRecursively(false);
		this.gameObject.SetActiveRecursively(true);

		iTween.MoveTo(this.gameObject, new Hashtable {
			{ "y", -(0.45f) },
			{ "time", 0.5f },
			{ "easetype", "EaseOutBack" }
		});

		window.gameObject.active = true;

		// Each difficultyUnLocked index matches the button at the same index. Locked buttons are
		// only ever locked here, never unlocked.
		if (!UserData.Instance().difficultyUnLocked[0])
		{
			((VALVIVEXSelectModeButton) button[0].GetComponent(typeof(VALVIVEXSelectModeButton))).SetLockItem();
		}

		if (!UserData.Instance().difficultyUnLocked[1])
		{
			((VALVIVEXSelectModeButton) button[1].GetComponent(typeof(VALVIVEXSelectModeButton))).SetLockItem();
		}

		if (!UserData.Instance().difficultyUnLocked[2])
		{
			((VALVIVEXSelectModeButton) button[2].GetComponent(typeof(VALVIVEXSelectModeButton))).SetLockItem();
		}

		this.SetHighLight(Control.gameMode);
		this.window.Init();
	}

	public override void OnDisappear()
	{
		BackAndroidButtCtrl.status = 0;

		this.window.FadeOut();
		// The oncomplete goes to this object, so AfterDisappear runs after the 0.5 s slide.
		iTween.MoveTo(this.gameObject, new Hashtable {
			{ "y", 10 },
			{ "time", 0.5f },
			{ "easetype", "EaseInBack" },
			{ "oncomplete", "AfterDisappear" }
		});
	}

	public virtual void AfterDisappear()
	{
		startMenuItem.gameObject.SetActiveRecursively(true);
		this.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Does nothing while paused or while the shop panel is active. Otherwise, tutorial mode
	/// instantiates TutorialManager and normal play initialises CannonSpawn. Both paths then spawn
	/// the countdown, show the in-game menu, set lives to startLife plus hearts and hide the title
	/// UI.
	/// </summary>
	public virtual void SetStartGame(GameMode mode)
	{
		if (!Control.pause && !shopNotification.gameObject.active)
		{
			Control.gameMode = mode;

			Debug.Log("tutorialMode " + Control.tutorialMode);
			if (Control.tutorialMode)
			{
				UnityEngine.Object.Instantiate(Resources.Load("TutorialManager"));
			}
			else
			{
				CannonSpawn.instance.myInit();
			}

			CannonSpawn.gameMode = mode;
			Control.gameMode = mode;
			Control.sceneId = 0;

			UnityEngine.Object.Instantiate(Resources.Load("GUI/GUICountdown"));
			ingameNotification.OnAppear();

			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[22];
			SoundBank.soundBank.audioSource.Play();
			Control.gameState = "PLAY";
			int nLifeSum = Control.startLife + UserData.Instance().GetHeart();
			GameSceneControl.Instance().SetLife(nLifeSum);

			StartCoroutine(BackAndroidButtCtrl.titleMenuNotification.HideUI());
		}
	}

	public virtual void SetGameMode(GameMode mode)
	{
		// Ignored while the shop panel is active, but the calling button still plays its sound and
		// moves the highlight.
		if (!shopNotification.gameObject.active)
		{
			Control.gameMode = mode;
			CannonSpawn.gameMode = mode;
		}
	}

	public virtual void NormalTabbed()
	{
		FlurryBinding.logEvent("ON_DIFFICULTY_NORMAL", false);
		this.PlayMenuSound();
		this.SetGameMode(GameMode.NORMAL);
		this.SetHighLight(GameMode.NORMAL);
	}

	public virtual void HardTabbed()
	{
		FlurryBinding.logEvent("ON_DIFFICULTY_NIGHTMARE", false);
		this.PlayMenuSound();
		this.SetGameMode(GameMode.HARD);
		this.SetHighLight(GameMode.HARD);
	}

	public virtual void HellTabbed()
	{
		FlurryBinding.logEvent("ON_DIFFICULTY_HELL", false);
		this.PlayMenuSound();
		this.SetGameMode(GameMode.HELL);
		this.SetHighLight(GameMode.HELL);
	}

	public virtual void TutorialTabbed()
	{
		// Set before SetStartGame so that its tutorial branch is taken. If the start is refused
		// because the game is paused or the shop is open, the flag stays set.
		Control.tutorialMode = true;
		this.window.FadeOut();
		this.PlayMenuSound();
		this.SetStartGame(GameMode.NORMAL);
		MoveCam.instance.InitCamPos();
	}

	public virtual void ExitSelectModeTabbed()
	{
		this.PlayMenuSound();
		this.OnDisappear();
	}

	public virtual void PlayMenuSound()
	{
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
	}

	/// <summary>
	/// The highlight moves to y 2.51 for NORMAL, 1.87 for HARD and 1.23 for HELL, 0.64 apart. Any
	/// other mode leaves it unchanged.
	/// </summary>
	public virtual void SetHighLight(GameMode gameMode)
	{
		if (gameMode == GameMode.NORMAL)
		{
			Vector3 localPosition = this.highlight.localPosition;
			localPosition.y = 2.51f;
			this.highlight.localPosition = localPosition;
		}
		else if (gameMode == GameMode.HARD)
		{
			Vector3 localPosition = this.highlight.localPosition;
			localPosition.y = 1.87f;
			this.highlight.localPosition = localPosition;
		}
		else if (gameMode == GameMode.HELL)
		{
			Vector3 localPosition = this.highlight.localPosition;
			localPosition.y = 1.23f;
			this.highlight.localPosition = localPosition;
		}
	}
}
