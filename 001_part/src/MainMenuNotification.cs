/*
 * Runs the title menu. It slides its parent in and out along x with iTween, sets the back-button
 * status, and routes taps to analytics, sound, social links, leaderboards, sub-menus and the
 * tutorial start. Every tap handler is gated by allowTouch, and the handlers that open a sub-menu
 * clear that flag. The social and rating buttons grant a one-time 200-coin reward that is
 * remembered in UserData, and ShowExtraCoin hides the badges of rewards already claimed.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class MainMenuNotification : VALVIVEXMenu {
	public VALVIVEXMenu statisticNotification;
	public VALVIVEXMenu objectiveNotification;
	
	public VALVIVEXMenu socialNotification;
	
	public GameObject multiply;
	public BGMultiply bgMultiply;

	public VALVIVEXMenuItem soundVALVIVEXMenu;
	
	public GameObject facebookCoins, twitterCoins, rateGameCoins;
		
	[System.NonSerialized]
	public static MainMenuNotification instance;
	
	public IngameMenuNotification ingameNotification;
	

	
	protected float mainMenuPosIn = 0.05f;
    protected float mainMenuPosOut = -1.66f;

	/// <summary>
	/// Static, so it keeps its value across level reloads: only the first Start in a run sets
	/// status 0, and later menu loads hide the objectives panel instead.
	/// </summary>
	[System.NonSerialized]
	public static bool atFirst;
	
	protected string productCode = "undeadsoccer";
	
	public virtual void Awake()
	{
		instance = this;
	}
	
	public override void Start()
	{
		base.Start();
		if(!atFirst)
		{
			atFirst = true;
			BackAndroidButtCtrl.status = 0;
		}
		else objectiveNotification.OnDisappear();
	}
	
	public override void OnAppear()
	{
		// Sets status 2, which ObjectiveNotification restores when its panel closes; base.OnAppear
		// is not called here.
		BackAndroidButtCtrl.status = 2;
		multiply.active = true;
		bgMultiply.Init();
		iTween.MoveTo(transform.parent.gameObject, new Hashtable{{"x", mainMenuPosIn}, {"time", 1}});
		isAppear = true;	
		ShowExtraCoin();
	}

	public override void OnDisappear()
	{
		BackAndroidButtCtrl.status = 0;
		bgMultiply.FadeOut();
		iTween.MoveTo(transform.parent.gameObject, new Hashtable{{"x", mainMenuPosOut}, {"time", 1}});
		isAppear = false;
	}


	public virtual float GetPosOut()
	{
		return mainMenuPosOut;
	}

	public virtual void ObjectiveHit()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_OBJECTIVE", false);
			Debug.Log("OBJECTIVES");
			PlaySound();
			objectiveNotification.OnAppear();
			// Clears allowTouch so further menu taps are ignored while the panel is open, until
			// something sets the flag again.
			allowTouch = false;
		}
	}

	public virtual void CreditBtn()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_CREDIT", false);
			allowTouch = false;
			PlaySound();
			CreditMenuNotification.instance.OnAppear();
			Debug.Log ("Credit");
		}
	}
	
	public virtual void SoundHit()
	{
		if(allowTouch)
		{
			PlaySound();
			Debug.Log("Sound");
			// Toggles mute, then swaps both button sprites and mutes the sound bank and the main
			// audio source to match.
			Control.mute = !Control.mute;
			Debug.Log("mute = " + Control.mute); 
			if(Control.mute)
			{
				soundVALVIVEXMenu.normalSprite.displayFrame("menu_sound_off.png");
				soundVALVIVEXMenu.selectedSprite.displayFrame("menu_sound_off.png");
			}
			else
			{
				soundVALVIVEXMenu.normalSprite.displayFrame("menu_sound_on.png");
				soundVALVIVEXMenu.selectedSprite.displayFrame("menu_sound_on.png");
			}
			SoundBank.soundBank.Mute();
			MainAudioSource.mainAudioSource.mute = Control.mute;
		}
	}
	
	public virtual void TwitterHit()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_TWITTER", false);
			// The reward flag is saved before the coins are added, so the 200-coin bonus is
			// granted once, while the link opens on every tap.
			if(!UserData.Instance().GetTwitterClicked())
			{
				UserData.Instance().SetTwitterClicked(true);
				UserData.Instance().BuyCoins(200);
				twitterCoins.SetActiveRecursively(false);
			}
			PlaySound();
			Application.OpenURL("http://www.studio.example/redirect.php?product=" + productCode +"&to=twitter");		
		}
	}
	
	public virtual void YoutubeHit ()
	{
		if(allowTouch)
		{
			PlaySound();
			Application.OpenURL("http://www.studio.example/redirect.php?product=" + productCode  +"&to=youtube");		
		}
	}
	
	public virtual void FacebookHit()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_FACEBOOK", false);
			if(!UserData.Instance().GetFacebookClicked())
			{
				UserData.Instance().SetFacebookClicked(true);
				UserData.Instance().BuyCoins(200);
				facebookCoins.SetActiveRecursively(false);
			}
			PlaySound();
			Application.OpenURL("http://www.studio.example/redirect.php?product=" + productCode + "&to=facebook");		
		}
	}
	
	public virtual void SocialHit()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_SOCIAL", false);
			PlaySound();
			socialNotification.OnAppear();
			allowTouch = false;
		}
	}
	
	public virtual void MoregameHit()
	{
		if(allowTouch)
		{
			Debug.Log("HitMoreGame");
			PlaySound();
		}
	}
	
	public virtual void AboutHit()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_TUTORIAL", false);
			PlaySound();	
			// tutorialMode must be set before ingameNotification.OnAppear so that ShowIngameUI
			// takes its tutorial branch, which hides the item slots and shows the skip button.
			Control.tutorialMode = true;
			Control.gameMode = GameMode.NORMAL;
			Debug.Log("tutorialMode " + Control.tutorialMode);
			if(Control.tutorialMode)
				Object.Instantiate(Resources.Load("TutorialManager"));
			else
				CannonSpawn.instance.myInit();
			CannonSpawn.gameMode = GameMode.NORMAL;
			Control.gameMode = GameMode.NORMAL;
			Control.sceneId = 0;
			Object.Instantiate(Resources.Load("GUI/GUICountdown"));
			ingameNotification.OnAppear();
			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[22];
			SoundBank.soundBank.audioSource.Play();
			Control.gameState = "PLAY";						
			// Starting life is the base value plus heart upgrades, for example 3 + 2 = 5.
			int startLife = Control.startLife + UserData.Instance().GetHeart();				
			GameSceneControl.Instance().SetLife(startLife);
			StartCoroutine(BackAndroidButtCtrl.titleMenuNotification.HideUI());
			MoveCam.instance.InitCamPos();
			bgMultiply.FadeOut();
			// Only the flag is cleared here; the slide-out and status change of OnDisappear are
			// not run.
			isAppear = false;
		}
	}
	
	public virtual void HighscoreHit()
	{
		if(allowTouch)
		{
			Debug.Log("high score");
			FlurryBinding.logEvent("ON_MENUBAR_HIGHSCORE", false);
			PlaySound();	
			GameCenterManager.instance.ShowLeaderboard();	
		}
	}
	
	public virtual void RategameHit ()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_RATEGAME", false);
			
			if(!UserData.Instance().GetRateGameClicked())
			{
				UserData.Instance().SetRateGameClicked(true);
				UserData.Instance().BuyCoins(200);
				rateGameCoins.SetActiveRecursively(false);
			}
			PlaySound();	
			Debug.Log("Rategame");
			Application.OpenURL("http://www.studio.example/redirect.php?product=" + productCode  +"&to=rategame");
		}
	}
	
	public virtual void StatisticHit()
	{
		if(allowTouch)
		{
			FlurryBinding.logEvent("ON_MENUBAR_ACHIEVEMENT", false);
			GameCenterManager.instance.ShowAchievement();
			Debug.Log("statistics");
			PlaySound();	
		}
	}
	
	public virtual void PlaySound()
	{
		// Shared click sound; PauseTabbed and SkipTabbed in the in-game HUD play the same clip
		// index.
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
	}
	
	public virtual void ShowExtraCoin()
	{
		// Called on every OnAppear, so claimed rewards stay hidden after a level reload.
		if(UserData.Instance().GetFacebookClicked()) facebookCoins.SetActiveRecursively(false);
		if(UserData.Instance().GetTwitterClicked()) twitterCoins.SetActiveRecursively(false);
		if(UserData.Instance().GetRateGameClicked()) rateGameCoins.SetActiveRecursively(false);
	}
}
