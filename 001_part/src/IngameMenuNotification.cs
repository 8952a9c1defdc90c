/*
 * Drives the in-game HUD. Each frame it copies coin, score, life and wave from the static Control
 * state into text meshes, redrawing a value only when it differs from the cached copy, and it runs
 * the utility-button cooldown. Tapping the utility button starts the cooldown and raises the
 * shield. FixedUpdate then counts shieldTime down while Control.useShield is set and lowers the
 * shield when the time runs out, and Update re-arms the button once the cooldown ends. The pause
 * and skip handlers change Control and Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using Hashtable = System.Collections.Hashtable;

[System.Serializable]
public class IngameMenuNotification : VALVIVEXMenu
{
	public PauseNotification pauseNotification;
	public EndgameNotification endgameNotification;
	public BuyLifeNotification buylifeNotification;
	public GameObject menuGroup;
	public VALVIVEXMenuItem utilBT;
	public TextMesh utilCountdownText;
	/// <summary>
	/// Cooldown length in seconds before upgrades are applied; UtilTabbed subtracts twice the
	/// shield upgrade, so 30 with upgrade 3 gives 24.
	/// </summary>
	public float utilCountdownBase = 30;
	public float utilCountdownTemp;
	
	public GameObject shield;
	
	/// <summary>
	/// Cached copies of the last shown values; the Show methods redraw only when Control differs.
	/// Because life starts at 0, the first Update with a nonzero Control.life plays the blink
	/// sequence.
	/// </summary>
	private int coin = 0;
	private int score = 0;
	private int life = 0;
	public VALVIVEXMenuItem pauseBT;
	public VALVIVEXSprite coinVALVIVEX, scoreVALVIVEX, lifeVALVIVEX, waveVALVIVEX, shieldVALVIVEX;
	public Transform shieldBtnTran;
	public VALVIVEXSprite uiBar;
	public TextMesh coinTextMesh, scoreTextMesh, lifeTextMesh, waveTextMesh;

	public int wave = -1;
	public AudioSource audioSource;	
	public float shieldTime;
	public bool shieldTabbed;
	public GameObject skipButton;
	protected bool onTween;
	
	[System.NonSerialized]
	public static IngameMenuNotification instance;
	
	protected float scoreSize = 0.015f;
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public override void Start()
	{
		base.Start();
		BackAndroidButtCtrl.ingameMenuNotification = this;
		utilCountdownText.gameObject.active = false;
		shieldVALVIVEX.gameObject.active = false;
	
		
		coin = 0;
		coinTextMesh.text = "0";
		scoreTextMesh.text = "0";
		lifeTextMesh.text = "0";
	
		pauseNotification.OnDisappear();
		endgameNotification.OnDisappear();
		buylifeNotification.OnDisappear();
	}
	
	public virtual IEnumerator FadeMusic()
	{
		// Lowers the volume by 0.01 per frame until it is no longer above zero (about 100 frames
		// from full volume), then sets the sound bank source to 0.8.
		while(instance.audioSource.volume > 0)
		{
			instance.audioSource.volume -= 0.01f;
			yield return null;
		}
		SoundBank.soundBank.audioSource.volume = 0.8f;
	}
	
	public virtual void Update () {
		
		if(utilCountdownText.gameObject.active == true)
		{
			if(utilCountdownTemp > 0)
			{
				// Counts in scaled time, so the cooldown freezes while PauseTabbed holds
				// Time.timeScale at 0; with 12.7 seconds left the text shows 12.
				utilCountdownTemp -= Time.deltaTime;
				utilCountdownText.text = "" + Mathf.Floor(utilCountdownTemp);	
			}
			else
			{	
				// Cooldown finished: spawns the ready effect offset 0.1 along z from the shield
				// button, undoes the 0.1 alpha set by EnableShield, re-enables taps and resets the
				// timer for the next use.
				Object.Instantiate(Resources.Load("UtilityReady"), shieldBtnTran.position + new Vector3(0, 0, 0.1f), shieldBtnTran.rotation);
				utilBT.normalSprite.color = Color.white;
				utilBT.selectedSprite.color = Color.white;
				utilBT.collider.enabled = true;
				utilCountdownTemp = utilCountdownBase;
				utilCountdownText.gameObject.active = false;
			}
		}
		
		this.ShowCoin();
		ShowScore();
		ShowLife();
		ShowWave();
	}

	public override void OnAppear()
	{
		base.OnAppear();
		pauseNotification.OnDisappear();
		endgameNotification.OnDisappear();
		buylifeNotification.OnDisappear();
		ShowIngameUI();
	}

	
	/// <summary>
	/// Writes the coins picked up this run (Control.coinGet) when they change.
	/// </summary>
	public virtual void ShowCoin()
	{
		if(coin != Control.coinGet)
		{
			coin = Control.coinGet;
			coinTextMesh.text = "" + coin;
		}
	}
	
	/// <summary>
	/// Writes Control.score when it changes.
	/// </summary>
	public virtual void ShowScore()
	{
		if(score != Control.score)
		{
			score = Control.score;
			scoreTextMesh.text = "" + score;
		}
	}
	
	public virtual void ShowWave()
	{
		if(Control.sceneId != wave)
		{
			wave = Control.sceneId;
			waveTextMesh.text = "" + (wave+1);
		}
	}
	
	public virtual void ShowLife()
	{
		if(life != Control.life)
		{
			// Scales the icon up, flashes it red and white three times and scales it back, at 0.2
			// seconds per step or 1.6 seconds in all; the text shows the value clamped to 0..999.
			lifeVALVIVEX.runAction (new VALVIVEXSequence(	new VALVIVEXScaleTo(0.2f, 0.007f),
				new VALVIVEXTintTo(0.2f,Color.red),
				new VALVIVEXTintTo(0.2f,Color.white),
				new VALVIVEXTintTo(0.2f,Color.red),
				new VALVIVEXTintTo(0.2f,Color.white),
				new VALVIVEXTintTo(0.2f,Color.red),
				new VALVIVEXTintTo(0.2f,Color.white),
				new VALVIVEXScaleTo(0.2f, 0.0055f)));
			life = Mathf.Clamp (Control.life, 0, 999);
			lifeTextMesh.text = "" + life;
		}
	}
	
	public virtual void PauseTabbed()
	{
		if(!Control.pause && !Control.tutorialMode)
		{
			BackAndroidButtCtrl.status = 0;
			FlurryBinding.logEvent("ON_PAUSE", false);
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];		
			MainAudioSource.mainAudioSource.Play();
			
			Control.pause = true;
			// A timeScale of 0 also stops FixedUpdate, so the cooldown and the shield timer both
			// hold until play resumes.
			Time.timeScale = 0;
			pauseNotification.OnAppear();
		}
	}
			
	public virtual void HideIngameUI()
	{
		iTween.MoveTo (utilBT.gameObject, new Hashtable { { "y", -3f }, { "time", 1	} });
		ItemSlotNotification.instance.OnDisappear();
	}
	

	
	
	public virtual void ShowIngameUI()
	{
		float camdiff = (3 - InterfaceCtrl.aspectRatio)/2;	
		// Places the menu group 3 units below the top of the UI camera, so an orthographic size of
		// 5 gives y 2.
		float menuGroupPosY = UICam.instance.cam.orthographicSize - 3f;
		iTween.MoveTo(menuGroup, new Hashtable(){{"y", menuGroupPosY},{"time" , 1}});
		
		
		if(!Control.tutorialMode)
		{
			ShowUtil();
			ItemSlotNotification.instance.OnAppear();
			skipButton.SetActiveRecursively(false);
		}
		else
		{
			ItemSlotNotification.instance.OnDisappear();
			skipButton.SetActiveRecursively(true);
		}
	}
	
	public virtual void ShowUtil()
	{
		float camdiff = (3 - InterfaceCtrl.aspectRatio)/2;
		// camdiff lowers the button on narrower aspect ratios: an aspect of 1.5 gives (3 - 1.5)/2
		// = 0.75 and a target y of -1.15.
		iTween.MoveTo (utilBT.gameObject, new Hashtable{{"y", -1.9f + camdiff}, {"time", 1}});
		
		float menuGroupPosY = UICam.instance.cam.orthographicSize - 3f;
		iTween.MoveTo (menuGroup, new Hashtable{{"y", menuGroupPosY}, {"time", 1}});
		
		GameObject ui_bullet = GameObject.Find ("UI_bullet");
		if (ui_bullet)
			Destroy (ui_bullet);
	}
	
	public virtual void FixedUpdate()
	{
		if(Control.useShield)
		{
			shieldTime -= Time.fixedDeltaTime;
			
			if(!(shieldTime >= 0)) DisableShield();
		}
	}
	
	public virtual void UtilTabbed()
	{
		if(!Control.tutorialMode)
		{
			// An active countdown text acts as the cooldown lock, so a second tap before the
			// countdown ends does nothing.
			if(!Control.pause && Control.gameState == "PLAY" && !utilCountdownText.gameObject.active && Control.handgunMode == false)
			{
				utilCountdownTemp = utilCountdownBase - (UserData.Instance().GetShield() * 2);
				utilCountdownText.gameObject.active = true;
				
				EnableShield();
				shieldTabbed = true;
			}
		}
		else
		{
			if(!Control.pause && TutorialManager.instance.GetState() >= 21)
			{
				utilCountdownTemp = 5;
				utilCountdownText.gameObject.active = true;
			
				EnableShield();
				shieldTabbed = true;
			}
		}
	}
	
	
	
	public virtual IEnumerator SkipTabbed()
	{
		Debug.Log("skip tabbed");
		LoadScreen.instance.Show();
		
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
				
		Control.ChangeState(GameState.MAINMENU);
		Control.sceneId = 0;		
		
		// WaitForSeconds runs on scaled time, so timeScale must be restored before the yield or,
		// if the game was paused, the level reload would never happen.
		if(Control.pause)
		{
			Control.pause = false;
			Time.timeScale = 1;
		}
		UserData.Instance().SetPlayFirstTime();
		
		yield return new WaitForSeconds(1);
		
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public virtual void UtilTabbedRelease()
	{
		shieldTabbed = false;
	}
	
	public virtual void EnableShield()
	{
		string textureName = null;
		
		// -1 means no shield is equipped and selects the plain texture; otherwise the index is
		// padded to three digits, so 7 becomes shield_dec_007.png.
		if(UserData.Instance().GetEquipShield() == -1)
			textureName = "shield_bin.png";
		else
		{
			int equippedShield = UserData.Instance().GetEquipShield();
			textureName = "shield_dec_" + equippedShield.ToString ("000") + ".png";
			
		}
		
		
		if(shieldVALVIVEX != null && textureName != null)
			shieldVALVIVEX.displayFrame (textureName);
		iTween.MoveTo(shield, new Hashtable{{"y", -0.7f - UICam.instance.GetCamdiff()}, {"x", -1},{"time",0.5f}, {"easetype", "easeOutExpo"}});
		shieldVALVIVEX.gameObject.active = true;
		// Setting useShield starts the FixedUpdate countdown, and the 0.1 alpha marks the button
		// as spent until Update restores white. Each upgrade level adds 0.1 second, so level 5
		// gives 2.5 seconds.
		Control.useShield = true;
		utilBT.normalSprite.color.a = 0.1f;
		utilBT.selectedSprite.color.a = 0.1f;
		shieldTime = 2 + UserData.Instance().shieldLevel * 0.1f;
	}
	
	public virtual void DisableShield()
	{
		iTween.MoveTo(shield, new Hashtable{{"y", -4.5f}, {"x", -1.5f}, {"time", 1}});
		Control.useShield = false;
	}
	
	public virtual void ShieldHit()
	{
		iTween.ShakePosition(shield, new Hashtable{{"amount", new Vector3(0.2f,0.2f,0.2f)},{"time",0.3f}});
	}
}
