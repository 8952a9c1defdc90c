/*
 * Runs the timed continue offer at game over. OnAppear pauses play (Control.pause, timeScale 0),
 * shows Control.crossPrice as the price and starts a countdown that Update lowers and draws on the
 * gauge. Paying in BuyLifeTabbed, a timeout, or ExitBuyLifeTabbed all close through OnDisappear,
 * which sets timeScale back to 1. menuActivate gates every action, so taps or timeouts after
 * closing do nothing.
 */
using UnityEngine;

[System.Serializable]
public class BuyLifeNotification : VALVIVEXMenu
{

	[System.NonSerialized]
	public static BuyLifeNotification instance;
	public fgSpriteTextMesh priceText;
	public fgSpriteTextMesh buyBtnText;
	public VALVIVEXMenuItem buyLifeButton;
	public Transform gauge;
	float timeLeft;
	[HideInInspector]
	public int defaultTimeLeft = 3;

	
	public bool menuActivate;
	
	public static BuyLifeNotification Instance()
	{
		if(instance == null)	
			instance = new BuyLifeNotification();
			
		return instance;
	}

	public virtual void Awake ()
	{
		instance = this;
	}
	
	public virtual void Update ()
	{
		if(menuActivate){
			// Time.fixedDeltaTime is read because it stays nonzero while timeScale is 0;
			// Time.deltaTime would be 0 there and the countdown would never end.
			timeLeft -= Time.fixedDeltaTime;
			
			UpdateTime(timeLeft,defaultTimeLeft);
			
			if(timeLeft <= 0){
				FlurryBinding.logEvent("ON_GAMEOVER_TIMEOUT",false);
				ExitBuyLifeTabbed();			
			}
			
		}
	}

	public override void OnAppear ()
	{
		base.OnAppear ();
		menuActivate = true;
		timeLeft = defaultTimeLeft;
		Control.pause = true;
		Time.timeScale = 0;
		priceText.Text = "" + GetPrice();
		
		UpdateMenu();
	}

	public virtual void BuyLifeTabbed ()
	{
		if(menuActivate){
			if(GetPrice() <= UserData.Instance().GetCross()){
				FlurryBinding.logEvent("ON_GAMEOVER_EXTRALIFE",false);
				UserData.Instance().UseCross(Control.crossPrice);
				
				
				
				// The event uses the price before AddCrossPrice raises it: a price of 3 logs
				// ON_GAMEOVER_USECROSS_3, and any price of 5 or more logs the 5ORMORE bucket.
				if(Control.crossPrice <5 ){
					FlurryBinding.logEvent("ON_GAMEOVER_USECROSS_"+Control.crossPrice,false);
					
				}	else{
					FlurryBinding.logEvent("ON_GAMEOVER_USECROSS_"+"5ORMORE",false);
				}
				
				Control.AddCrossPrice();
				int life = Control.startLife + UserData.Instance().GetHeart();
				GameSceneControl.Instance().SetLife(life);

				Control.invulnerableTime = 5;
				Control.gameState = "PLAY";
				Instantiate(Resources.Load("BuyBallFx"));
				
				OnDisappear();
				
			}else{
				// With too few crosses and outside the shop state, the offer freezes and a popup
				// to get more is spawned; menuActivate off also stops the countdown in Update.
				if(Control.state != GameState.SHOP){
					menuActivate = false;
					allowTouch = false;
					Instantiate(Resources.Load("GetMoreCrossPopup"));
				}
			}
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
			MainAudioSource.mainAudioSource.Play();
		}
	}

	public virtual void ExitBuyLifeTabbed ()
	{
		if(menuActivate){
			FlurryBinding.logEvent("ON_GAMEOVER_NOEXTRALIFE",false);
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[42];
			MainAudioSource.mainAudioSource.Play();
			
			if(Control.handgunMode)	{
				GameObject dynamicText = GameObject.Find("UI_bullet");
				if(dynamicText)
					Destroy(dynamicText);
			}
			
			Control.gameState = "NONE";
			EndgameNotification.guiResult.Activate("LOSE");

			OnDisappear();
		}
	}
	
	
	public override void OnDisappear ()
	{
		Control.pause = false;
		menuActivate = false;
		Time.timeScale = 1;
		base.OnDisappear ();
	}

	public virtual int GetPrice ()
	{
		return Control.crossPrice;
	}

	public virtual void ResetTimeLeft ()
	{
		timeLeft = defaultTimeLeft;
		UpdateMenu();
	}

	public virtual void UpdateMenu ()
	{
		buyBtnText.Text = "Use";
	}

	public virtual void UpdateTime (float time, float maxTime)
	{
		if(time > 0 ){
			// Gauge width is the remaining fraction, e.g. 1.5 of 3 seconds gives an x scale of
			// 0.5; at or below zero it is pinned to 0.
			float percentTime = time/maxTime;
			Vector3 scale = gauge.localScale;
			scale.x = percentTime;
			gauge.localScale = scale;
		}else{
			Vector3 scale = gauge.localScale;
			scale.x = 0;
			gauge.localScale = scale;
		}
	}
	
}
