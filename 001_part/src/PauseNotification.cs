/*
 * Runs the in-game pause panel. OnAppear refreshes the tilt/touch sprites, closes the settings
 * slide, shows the ad banner to players who have not bought an in-app purchase, tweens the panel
 * down to y 0, hides the restart popup and enables the buttons. Resume tweens the panel up to y
 * 12, and the tween's completion sets state to MOVEOUT2 before calling OnDisappear, which then
 * spawns the GUICountdown prefab. Restart hands input to RestartGameNotification, and the title
 * button reloads the current level in main-menu state. Every tween passes ignoretimescale, so it
 * keeps moving whatever Time.timeScale is.
 */
using UnityEngine;
using System.Collections;
using FlurryPluginNS;

[System.Serializable]
public class PauseNotification : VALVIVEXMenu
{
	[System.NonSerialized]
	public static PauseNotification instance;

	/// <summary>
	/// Starts as NORMAL. OnDisappear spawns the countdown only when this equals MOVEOUT2, which
	/// MoveOutComplete sets.
	/// </summary>
	public string state;
	
	public VALVIVEXSprite pauseBack;
	
	public GameObject pauseObj;
	public GameObject pauseHeader;
	
	public GameObject slideGroup;
	
	public VALVIVEXMenuItem[] buttonMenu;
	
	public BGMultiply bgMultiply;
	
	public VALVIVEXMenuItem tiltMenu;

	public VALVIVEXMenuItem touchMenu;
	
	public bool isTitleTab;
	
	public VALVIVEXMenuItem close_ui;

	private int count;

	/// <summary>
	/// Gates the tilt and touch buttons. It becomes true one frame after OpenSlide starts and false
	/// as soon as CloseSlide begins.
	/// </summary>
	private bool isSlideOpen;

	public PauseNotification()
	{
		state = "NORMAL";
	}

	public virtual void Awake()
	{
		instance = this;
		this.isTitleTab = false;
	}

	public virtual void MoveIn()
	{
		iTween.MoveTo(this.gameObject, new Hashtable {
			{
				"y",
				0
			},
			{
				"time",
				0.5f
			},
			{
				"ignoretimescale",
				true
			}
		});
	}

	public virtual void MoveOut()
	{
		iTween.MoveTo(this.gameObject, new Hashtable {
			{
				"y",
				12
			},
			{
				"time",
				0.5f
			},
			{
				"ignoretimescale",
				true
			},
			{
				"oncomplete",
				"MoveOutComplete"
			}
		});
	}

	public virtual void MoveOutComplete()
	{
		this.state = "MOVEOUT2";
		this.OnDisappear();
	}

	public override void OnAppear()
	{
		base.OnAppear();
		this.UpdateControlSprite();
		this.slideGroup.SetActive(false);

		// If the banner is already loaded it is shown. Otherwise it is initialised.
		if (!UserData.Instance().GetIsPlayerPurchaseIAP())
		{
			if (Control.isMopubLoad)
				Control.setShowMopub(true);
			else
				Control.InitMoPub();
		}

		this.MoveIn();
		RestartGameNotification.instance.gameObject.SetActiveRecursively(false);
		this.ActivateMenu(true);
	}

	public override void OnDisappear()
	{
		base.OnDisappear();
		this.bgMultiply.FadeOut();
		Control.setShowMopub(false);
		if ((this.state == "MOVEOUT2"))
		{
			UnityEngine.Object.Instantiate(Resources.Load("GUI/GUICountdown"));
		}
	}

	/// <summary>
	/// Grows both axes by 0.3 per call until x reaches 0.9. Starting from 0.0001, successive calls
	/// give 0.3001, 0.6001 and 0.9001, and a fourth call changes nothing.
	/// </summary>
	public virtual void ScaleIn(GameObject sp)
	{
		if ((!(sp.transform.localScale.x >= 0.899999976158142f)))
		{
			Vector3 scale = sp.transform.localScale;
			scale.x = (sp.transform.localScale.x + 0.300000011920929f);
			sp.transform.localScale = scale;
			scale = sp.transform.localScale;
			scale.y = (sp.transform.localScale.y + 0.300000011920929f);
			sp.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Shrinks both axes by 0.3 per call and clamps each to 0.0001–1, so the scale never reaches
	/// zero. For example, 0.9001 falls to 0.6001, then 0.3001, then 0.0001, and further calls leave
	/// it there.
	/// </summary>
	public virtual void ScaleOut(GameObject sp)
	{
		if ((!(sp.transform.localScale.x <= 0)))
		{
			Vector3 scale = sp.transform.localScale;
			scale.x = (sp.transform.localScale.x - 0.300000011920929f);
			sp.transform.localScale = scale;
			scale = sp.transform.localScale;
			scale.x = Mathf.Clamp(sp.transform.localScale.x, 9.99999974737875E-05f, 1);
			sp.transform.localScale = scale;
			scale = sp.transform.localScale;
			scale.y = (sp.transform.localScale.y - 0.300000011920929f);
			sp.transform.localScale = scale;
			scale = sp.transform.localScale;
			scale.y = Mathf.Clamp(sp.transform.localScale.y, 9.99999974737875E-05f, 1);
			sp.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Collapses both axes to the same 0.0001 floor that ScaleOut clamps to.
	/// </summary>
	public virtual void ResetScale(GameObject sp)
	{
		Vector3 scale = sp.transform.localScale;
		scale.x = 9.99999974737875E-05f;
		sp.transform.localScale = scale;
		scale = sp.transform.localScale;
		scale.y = 9.99999974737875E-05f;
		sp.transform.localScale = scale;
	}

	public virtual void TitleTabbed()
	{
		// isTitleTab blocks a second run and is cleared only in Awake.
		if ((!this.isTitleTab))
		{
			this.isTitleTab = true;

			Control.trackState = TRACK_STATE.TITLE;

			FlurryBinding.logEvent("ON_PAUSE_MAINMENU", false);
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
			MainAudioSource.mainAudioSource.Play();
			Vector3 position = (this.transform.position + new Vector3(0.1f, - (0.7f), 0.01f));
			UnityEngine.Debug.Log("TITLE TAB");
			Control.ChangeState(GameState.MAINMENU);
			Control.sceneId = 0;
			Application.LoadLevel(Application.loadedLevelName);

			// Time.timeScale carries over a level load, so a paused game is unpaused here.
			if (Control.pause)
			{
				Control.pause = false;
				Time.timeScale = 1;
			}

			// Title returns and confirmed restarts share Control.restartCount, so either one can
			// be the third that ChartBoostCheck acts on.
			Control.restartCount++;
			ChartBoostCheck();
		}
	}

	public virtual void SettingsTabbed()
	{
		if (this.isSlideOpen)
			CloseSlide();
		else
			StartCoroutine(OpenSlide());
	}

	public virtual void RestartTabbed()
	{
		// While the restart popup is open, the back button is pointed at close_ui and this panel's
		// buttons are disabled, so taps reach only the popup.
		BackAndroidButtCtrl.status = 10;
		BackAndroidButtCtrl.buttToBack = close_ui;
		FlurryBinding.logEvent("ON_PAUSE_RESTART", false);
		RestartGameNotification.instance.gameObject.SetActiveRecursively(true);
		this.ActivateMenu(false);
	}

	public virtual void ResumeTabbed()
	{
		BackAndroidButtCtrl.status = 8;
		FlurryBinding.logEvent("ON_PAUSE_RESUME", false);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		this.MoveOut();
	}

	public virtual void TiltTabbed()
	{
		if (this.isSlideOpen)
		{
			Control.SetTiltMode(true);
			UpdateControlSprite();
		}
	}

	public virtual void TouchTabbed()
	{
		if (this.isSlideOpen)
		{
			Control.SetTiltMode(false);
			UpdateControlSprite();
		}
	}

	/// <summary>
	/// Activates the group before tweening it to y -1.7. isSlideOpen is set after one frame and set
	/// again by OnSlideOpened.
	/// </summary>
	public virtual IEnumerator OpenSlide()
	{
		slideGroup.SetActive(true);
		iTween.MoveTo(this.slideGroup, new Hashtable {
			{
				"y",
				- (1.7f)
			},
			{
				"time",
				0.5f
			},
			{
				"ignoretimescale",
				true
			},
			{
				"oncomplete",
				"OnSlideOpened"
			}
		});
		yield return null;
		this.isSlideOpen = true;
	}

	public virtual void OnSlideOpened()
	{
		this.isSlideOpen = true;
	}

	public virtual void CloseSlide()
	{
		// Cleared before the tween, so tilt and touch taps are ignored during the closing
		// animation. OnSlideClosed deactivates the group at the end.
		this.isSlideOpen = false;
		iTween.MoveTo(this.slideGroup, new Hashtable {
			{
				"y",
				0
			},
			{
				"time",
				0.5f
			},
			{
				"ignoretimescale",
				true
			},
			{
				"oncomplete",
				"OnSlideClosed"
			}
		});
	}

	public virtual void OnSlideClosed()
	{
		slideGroup.SetActive(false);
	}

	public virtual void ActivateMenu(bool activate)
	{
		if (activate)
		{
			int i = 0;
			int len = this.buttonMenu.Length;
			while ((i < len))
			{
				this.buttonMenu[i].ActivateButton();
				i++;
			}
		}
		else
		{
			int i = 0;
			int len = this.buttonMenu.Length;
			while ((i < len))
			{
				this.buttonMenu[i].DeactivateButton();
				i++;
			}
		}
	}

	/// <summary>
	/// At a restartCount of 3 or more, the counter resets to 0 and Control is asked to try an ad.
	/// Counts of 1 and 2 are only logged.
	/// </summary>
	public virtual void ChartBoostCheck()
	{
		UnityEngine.Debug.Log(("RestartCount =" + Control.restartCount));
		if ((Control.restartCount >= 3))
		{
			Control.restartCount = 0;
			Control.TryShowChartBoost();
		}
	}

	/// <summary>
	/// Swaps the two frames of each control item by mode. In tilt mode the tilt item's normal
	/// sprite shows frame 0001 and the touch item's shows 0000; touch mode reverses both.
	/// </summary>
	public virtual void UpdateControlSprite()
	{
		if (Control.tiltMode)
		{
			tiltMenu.normalSprite.displayFrame("pause_control_tilt_0001.png");
			tiltMenu.selectedSprite.displayFrame("pause_control_tilt_0000.png");
			touchMenu.normalSprite.displayFrame("pause_control_touch_0000.png");
			touchMenu.selectedSprite.displayFrame("pause_control_touch_0001.png");
		}
		else
		{
			tiltMenu.normalSprite.displayFrame("pause_control_tilt_0000.png");
			tiltMenu.selectedSprite.displayFrame("pause_control_tilt_0001.png");
			touchMenu.normalSprite.displayFrame("pause_control_touch_0001.png");
			touchMenu.selectedSprite.displayFrame("pause_control_touch_0000.png");
		}
	}
}
