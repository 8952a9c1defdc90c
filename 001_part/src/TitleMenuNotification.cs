/*
 * Runs the title screen. Start moves the logo and smoke up and the menu groups down by the camera
 * offset from UICam, then hides the shop, in-game, mode-select and collect panels. Each Tabbed
 * handler is a button callback that acts only when no other panel is open and daily-gift mode is
 * off, so panels cannot stack. StartTabbed sets up the run, sets startKicked and runs HideUI.
 * HideUI animates the menu away, spawns the countdown and deactivates this object. ShowUI animates
 * the menu back once the object is active again.
 */
using UnityEngine;
using System.Collections;

public class TitleMenuNotification : VALVIVEXMenu {
	
	/// <summary>
	/// Assigned in Start, so it refers to the last title menu that started.
	/// </summary>
	public static TitleMenuNotification instance;
	
	public VALVIVEXMenu mainMenuNotification;
	public VALVIVEXMenu shopNotification;
	public VALVIVEXMenu ingameNotification;
	public VALVIVEXMenu selectModeNotification;
	public VALVIVEXMenu collectNotification;
	public VALVIVEXSprite startButtonFade;
	public GameObject startButtonMove;
	
	public GameObject logo;
	public GameObject shop;
	public GameObject difficulty;
	public GameObject start;
	public GameObject smoke;
	public GameObject collect;
	public GameObject main;

	/// <summary>
	/// True from an accepted start tap until HideUI ends, so StartTabbed rejects repeat taps during
	/// the exit animation.
	/// </summary>
	public bool startKicked = false;
	
	public BGMultiply bg;
	public fgSpriteTextMesh fg_buyableCount;
	
	public override void Start () {
		instance = this;
		base.Start();
		
		BackAndroidButtCtrl.titleMenuNotification = this;
		
		// Only y changes and x and z are kept. For example, with camdiff 0.5 the logo moves from y
		// 2 to 2.5 and the shop from y -1 to -1.5.
		float camdiff = UICam.instance.GetCamdiff();
		
		float logoTo = logo.transform.localPosition.y + camdiff;
		Vector3 logoPosition = logo.transform.localPosition;
		logoPosition.y = logoTo;
		logo.transform.localPosition = logoPosition;
		
		float smokeTo = smoke.transform.localPosition.y + camdiff;
		Vector3 smokePosition = smoke.transform.localPosition;
		smokePosition.y = smokeTo;
		smoke.transform.localPosition = smokePosition;
		
		// The bottom groups subtract camdiff, moving the opposite way to the logo and smoke.
		float mainTo = main.transform.localPosition.y - camdiff;
		Vector3 mainPosition = main.transform.localPosition;
		mainPosition.y = mainTo;
		main.transform.localPosition = mainPosition;
		
		float collectTo = collect.transform.localPosition.y - camdiff;
		Vector3 collectPosition = collect.transform.localPosition;
		collectPosition.y = collectTo;
		collect.transform.localPosition = collectPosition;
		
		float shopTo = shop.transform.localPosition.y - camdiff;
		Vector3 shopPosition = shop.transform.localPosition;
		shopPosition.y = shopTo;
		shop.transform.localPosition = shopPosition;
		
		float difTo = difficulty.transform.localPosition.y - camdiff;
		Vector3 difficultyPosition = difficulty.transform.localPosition;
		difficultyPosition.y = difTo;
		difficulty.transform.localPosition = difficultyPosition;
		
		// mainMenuNotification is not hidden here; MainMenuTabbed reads its isAppear flag to
		// decide between opening and closing.
		shopNotification.OnDisappear();
		ingameNotification.OnDisappear();
		selectModeNotification.OnDisappear();
		collectNotification.OnDisappear();
	}
	
	public virtual void Update() {
		// The offset is added every frame, so the button drifts up while the sine is positive and
		// down while it is negative, over a cycle of about 6.28 seconds.
		startButtonMove.transform.Translate(0, 0.0015f * Mathf.Sin(Time.time), 0);
	}

	/// <summary>
	/// Toggles the main menu panel. The shop, mode-select and collect panels are checked through
	/// gameObject.active, while the main menu is checked through its isAppear flag.
	/// </summary>
	public virtual void MainMenuTabbed() {
		if(!CreditMenuNotification.instance.isInCredit
		   && !Control.dailyGiftMode
		   && !shopNotification.gameObject.active
		   && !selectModeNotification.gameObject.active
		   && !collectNotification.gameObject.active) {
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[39];
            MainAudioSource.mainAudioSource.Play();
			
			ShowFeatureAlert();
			
			VALVIVEXMainMenuButton cgmmmb = null;
			
			// Opening makes main's menu item the Android back target and swaps the "mm_main"
			// sprites to the hide frames. It also hides the collect group. Closing restores the
			// show frames and the collect group.
			if(!mainMenuNotification.isAppear) {
				BackAndroidButtCtrl.buttToBack = (VALVIVEXMenuItem)main.GetComponent(typeof(VALVIVEXMenuItem));
				
				mainMenuNotification.OnAppear();
				
				// The button is matched by name, so if no button is named "mm_main", the sprites
				// and the collect group stay as they are.
				foreach(VALVIVEXButton bt in button) {
					if(bt.name == "mm_main") {
						cgmmmb = (VALVIVEXMainMenuButton)bt.GetComponent("VALVIVEXMainMenuButton");
						cgmmmb.cgmmItem.normalSprite.displayFrame("menu_hide_0000.png");
						cgmmmb.cgmmItem.selectedSprite.displayFrame("menu_hide_0001.png");
						cgmmmb.fadeSprite.displayFrame("menu_hide_0001.png");
						
						collect.SetActiveRecursively(false);
					}
				}
			}
			else {
				mainMenuNotification.OnDisappear();
				
				foreach(VALVIVEXButton bt in button) {
					if(bt.name == "mm_main") {
						cgmmmb = (VALVIVEXMainMenuButton)bt.GetComponent("VALVIVEXMainMenuButton");
						cgmmmb.cgmmItem.normalSprite.displayFrame("menu_show_0000.png");
						cgmmmb.cgmmItem.selectedSprite.displayFrame("menu_show_0001.png");
						cgmmmb.fadeSprite.displayFrame("menu_show_0001.png");
						
						collect.SetActiveRecursively(true);
					}
				}
			}	
		}
	}
	
	/// <summary>
	/// Unlike the other handlers, this also requires the main menu panel to be closed and no start
	/// already in progress.
	/// </summary>
	public virtual void StartTabbed() {
		if(!startKicked
		   && !shopNotification.gameObject.active
		   && !selectModeNotification.gameObject.active
		   && !mainMenuNotification.isAppear
		   && !collectNotification.gameObject.active
		   && !Control.dailyGiftMode) {
			FlurryBinding.logEvent("ON_START", false);
			MoPubBinding.showBanner(false);
			
			// Looked up by object name before the branch, although only the returning-player
			// branch uses it.
			CannonSpawn cs = (CannonSpawn)GameObject.Find("ControlSpawn").GetComponent("CannonSpawn");
					
			Control.sceneId = 0;
			
			ingameNotification.OnAppear();
			
			// A first play loads the tutorial and sets back status 0. Otherwise the spawner is
			// initialised and the mode picks the track: NORMAL maps to NORMAL, HARD to NIGHTMARE,
			// and any other mode to HELL.
			if(UserData.Instance().IsPlayFirstTime()) {
				Control.gameState = "PLAY";
				
				Instantiate(Resources.Load("TutorialManager"));
				BackAndroidButtCtrl.status = 0;
			}
			else {
				BackAndroidButtCtrl.status = 8;
				
				cs.myInit();
				
				if(Control.gameMode == GameMode.NORMAL) Control.trackState = TRACK_STATE.NORMAL;
				else if(Control.gameMode == GameMode.HARD) Control.trackState = TRACK_STATE.NIGHTMARE;
				else Control.trackState = TRACK_STATE.HELL;
			}
			
			Control.setShowMopub(false);
			
			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[22];
			SoundBank.soundBank.audioSource.Play();
			
			// Starting life is the base plus purchased hearts; a base of 3 with 2 hearts gives 5.
			int life = Control.startLife + UserData.Instance().GetHeart();
			GameSceneControl.Instance().SetLife(life);
			
			// Set before HideUI starts, so the guard above holds for the 1.35 seconds until HideUI
			// clears it.
			startKicked = true;
			
			StartCoroutine ( HideUI() );
		}
	}
	
	/// <summary>
	/// Switches state to SHOP and shows the panel. If the player has made no in-app purchase, it
	/// shows the loaded ad or initialises MoPub. It then deactivates the shop and difficulty
	/// buttons.
	/// </summary>
	public virtual void ShopMenuTabbed() {
		if(!shopNotification.gameObject.active
		   && !selectModeNotification.gameObject.active
		   && !mainMenuNotification.isAppear
		   && !collectNotification.gameObject.active
		   && !Control.dailyGiftMode) {
			ShowFeatureAlert();
			
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();
			
			Debug.Log("Show Shop");
			
			Control.ChangeState ( GameState.SHOP );
			shopNotification.OnAppear();
			
			if(!UserData.Instance().GetIsPlayerPurchaseIAP()) {
				if(Control.isMopubLoad)
					Control.setShowMopub(true);
				else 
					Control.InitMoPub();
			}
			
			((VALVIVEXMenuItem)shop.GetComponent(typeof(VALVIVEXMenuItem))).DeactivateButton();
			((VALVIVEXMenuItem)difficulty.GetComponent(typeof(VALVIVEXMenuItem))).DeactivateButton();
		}
	}

	/// <summary>
	/// Uses the same guard as the shop but changes no game state and leaves the buttons active.
	/// </summary>
	public virtual void SelectMenuTabbed() {
		if(!shopNotification.gameObject.active
			&& !selectModeNotification.gameObject.active
			&& !mainMenuNotification.isAppear
			&& !collectNotification.gameObject.active
			&& !Control.dailyGiftMode) {
			FlurryBinding.logEvent("ON_DIFFICULTY", false);
			
			ShowFeatureAlert();
			
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();
            
			Debug.Log("Show SelectMenuTabbed");
			
			selectModeNotification.OnAppear();
		}
	}
	
	/// <summary>
	/// Same guard as the shop; it shows the collect panel without playing a sound.
	/// </summary>
	public virtual void CollectMenuTabbed() {
		if(!shopNotification.gameObject.active
			&& !selectModeNotification.gameObject.active
			&& !mainMenuNotification.isAppear
			&& !collectNotification.gameObject.active
			&& !Control.dailyGiftMode) {
			FlurryBinding.logEvent("ON_COLLECTIBLE", false);
			
			ShowFeatureAlert();
			
			Debug.Log("collect menu tabbed.");
			
			collectNotification.OnAppear();
		}
	}
	
	/// <summary>
	/// HideUI deactivates this object with all its children, so each re-enable turns every button
	/// back on and refreshes the buyable count.
	/// </summary>
	public virtual void OnEnable () {
		CheckAllBuyAble();
		
		foreach(VALVIVEXButton bt in button) {
			bt.gameObject.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// All moves run for 3 seconds. The start button grows to 1.2 in 0.35 seconds, then shrinks to
	/// 0. The countdown spawns and the object deactivates at 1.35 seconds, before the 3-second
	/// moves have finished.
	/// </summary>
	public virtual IEnumerator HideUI() {

		Hashtable hash1 = new Hashtable();
		hash1.Add("x", -2.8f);
		hash1.Add("time", 3.0f);
		iTween.MoveTo(VALVIVEXMainMenuButton.instance.gameObject, hash1);
		
		Hashtable hash2 = new Hashtable();
		hash2.Add("x", -1.2f);
		hash2.Add("time", 3.0f);
		iTween.MoveTo(collect, hash2);
		
		Hashtable hash3 = new Hashtable();
		hash3.Add("y", 3.5f);
		hash3.Add("time", 3.0f);
		iTween.MoveTo(logo, hash3);
		
		Hashtable hash4 = new Hashtable();
		hash4.Add("y", 5.8f);
		hash4.Add("time", 3.0f);
		iTween.MoveTo(smoke, hash4);
		
		Hashtable hash5 = new Hashtable();
		hash5.Add("x", 2.8f);
		hash5.Add("time", 3.0f);
		iTween.MoveTo(difficulty, hash5);
		
		Hashtable hash6 = new Hashtable();
		hash6.Add("x", 2.8f);
		hash6.Add("time", 3.0f);
		iTween.MoveTo(shop, hash6);
		
		Hashtable hash7 = new Hashtable();
		hash7.Add("x", 1.2f);
		hash7.Add("y", 1.2f);
		hash7.Add("time", 0.35f);
		hash7.Add("easetype", "easeOutBack");
		iTween.ScaleTo(start, hash7);
		
		yield return new WaitForSeconds(0.35f);
		
		Hashtable hash8 = new Hashtable();
		hash8.Add("x", 0);
		hash8.Add("y", 0);
		hash8.Add("time", 0.5f);
		hash8.Add("easetype", "easeInCirc");
		iTween.ScaleTo(start, hash8);
		
		yield return new WaitForSeconds(1);
		
		Instantiate(Resources.Load("GUI/GUICountdown"));
		
		// Cleared before deactivation, so the next time the menu is shown it accepts a start tap
		// again.
		startKicked = false;
		
		this.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// A coroutine cannot start on an inactive object, so the caller must reactivate this object
	/// first; OnEnable then restores the buttons. The start button scales from 0 up to 1.2 and
	/// settles at 1.
	/// </summary>
	public virtual IEnumerator ShowUI() {	
		Control.ChangeState ( GameState.MAINMENU );
		
		// The logo target is camdiff itself, not the logo's position plus the offset that Start
		// applied.
		float logoTo = UICam.instance.GetCamdiff();
		
		// With xValue 0, the main button, difficulty, shop and collect all return to x 0; -xValue
		// is also 0.
		float xValue = 0f;
		

		Hashtable hash1 = new Hashtable();
		hash1.Add("x", -xValue);
		hash1.Add("time", 3.0f);
		iTween.MoveTo(VALVIVEXMainMenuButton.instance.gameObject, hash1);
		
		Hashtable hash2 = new Hashtable();
		hash2.Add("y", logoTo);
		hash2.Add("time", 3.0f);
		iTween.MoveTo(logo, hash2);
		
		Hashtable hash3 = new Hashtable();
		hash3.Add("x", 0);
		hash3.Add("time", 3.0f);
		iTween.MoveTo(collect, hash3);
		
		Hashtable hash4 = new Hashtable();
		hash4.Add("x", xValue);
		hash4.Add("time", 3.0f);
		iTween.MoveTo(difficulty, hash4);
		
		Hashtable hash5 = new Hashtable();
		hash5.Add("x", xValue);
		hash5.Add("time", 3.0f);
		iTween.MoveTo(shop, hash5);
		
		// The smoke goes back with the logo, as Start placed both.
		Hashtable hashSmoke = new Hashtable();
		hashSmoke.Add("y", logoTo);
		hashSmoke.Add("time", 3.0f);
		iTween.MoveTo(smoke, hashSmoke);
		
		Hashtable hash6 = new Hashtable();
		hash6.Add("x", 1.2f);
		hash6.Add("y", 1.2f);
		hash6.Add("time", 0.35f);
		hash6.Add("easetype", "easeOutBack");
		iTween.ScaleTo(start, hash6);
		
		yield return new WaitForSeconds(0.35f);
		
		Hashtable hash7 = new Hashtable();
		hash7.Add("x", 1);
		hash7.Add("y", 1);
		hash7.Add("time", 0.5f);
		hash7.Add("easetype", "easeInCirc");
		iTween.ScaleTo(start, hash7);
	}
	
	public virtual void CheckAllBuyAble() {
		// Concatenating with the empty string turns the count into text.
		fg_buyableCount.Text = string.Empty + PriceCountManager.GetAllBuyAble();
	}
	
	/// <summary>
	/// Shows the featured offer once, after which the flag blocks it until other code clears the
	/// flag.
	/// </summary>
	public virtual void ShowFeatureAlert() {
		if(!Control.isShowAppAlert) {
			Debug.Log("******TestFeaturedOffer******");
			Control.isShowAppAlert = true;
			W3iBinding.showFeaturedOffer();
		}
	}
}
