/*
 * Runs a social links panel. On appearing it registers with the back-button controller, loads the
 * saved click flags, hides reward badges already claimed and slides in. Each of the four link
 * handlers runs only when touch is allowed. It logs an analytics event, grants 200 coins the first
 * time by setting that link's saved flag, hides the badge, plays a sound and opens a web page.
 * Leaving hands touch back to the main menu and deactivates after the slide-out.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SocialNotification : VALVIVEXMenu {

	[NonSerialized]
	public static SocialNotification instance;
	public GameObject valvivexFBCoins;
	public GameObject valvivexTWCoins;
	public GameObject bulkFBCoins;
	public GameObject bulkTWCoins;
	/// <summary>
	/// Inserted into the query string of both redirect links.
	/// </summary>
	protected string productCode;

	public SocialNotification() {
		productCode = "undeadsoccer";
	}

	public virtual void Awake (){
		instance = this;
	}
	
	public override void OnAppear (){
		base.OnAppear();
		BackAndroidButtCtrl.socialNotification = this;
		BackAndroidButtCtrl.status = 5; 
		// The click flags must be loaded before ShowExtraCoin reads them, or claimed badges could
		// stay visible.
		UserData.Instance ().LoadClickedData ();
		gameObject.SetActive (true);
		ShowExtraCoin ();
		iTween.MoveTo(gameObject, new Hash{{"y",-0.45f},{"time",0.5f},{"easetype","EaseOutBack"}});
	}
	public override void OnDisappear (){
		BackAndroidButtCtrl.status = 2;
		// Re-enables touches on the main menu underneath before the slide-out starts.
		MainMenuNotification.instance.allowTouch = true;
		iTween.MoveTo(gameObject, new Hash{{"y",10},{"time",0.5f},{"easetype","EaseInBack"},{"oncomplete","AfterDisappear"}});
	}
	public virtual void AfterDisappear (){
		gameObject.SetActive (false);
	}
	public virtual void ExitSocialTabbed (){
		PlaySound ();
		OnDisappear ();
	}
	public virtual void PlaySound (){
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play ();
	}
	public virtual void ValvivexTwitterHit (){
		if (allowTouch) {
			FlurryBinding.logEvent ("ON_MENUBAR_TWITTER_CALTETEC", false);
			// The flag is set before coins are granted, so later taps still open the page but
			// grant nothing.
			if (!UserData.Instance ().GetTwitterClicked ()) {
				UserData.Instance ().SetTwitterClicked (true);
				UserData.Instance ().BuyCoins (200);
				valvivexTWCoins.SetActive (false);
			}
			PlaySound ();
			Application.OpenURL ("http://www.studio.example/redirect.php?product=" + productCode + "&to=twitter");
		}
	}
	public virtual void ValvivexFacebookHit (){
		if (allowTouch) {
			FlurryBinding.logEvent ("ON_MENUBAR_FACEBOOK_CALTETEC", false);
			if (!UserData.Instance ().GetFacebookClicked ()) {
				UserData.Instance ().SetFacebookClicked (true);
				UserData.Instance ().BuyCoins (200);
				valvivexFBCoins.SetActive (false);
			}
			PlaySound ();
			Application.OpenURL ("http://www.studio.example/redirect.php?product=" + productCode + "&to=facebook");
		}
	}
	public virtual void BulkTwitterHit (){
		if (allowTouch) {
			FlurryBinding.logEvent ("ON_MENUBAR_TWITTER_MELVIFEN", false);
			if (!UserData.Instance ().GetBulkTwitterClicked ()) {
				UserData.Instance ().SetBulkTwitterClicked (true);
				UserData.Instance ().BuyCoins (200);
				bulkTWCoins.SetActive (false);
				Debug.Log("1");
			}
			Debug.Log("2");
			PlaySound ();
			Application.OpenURL ("https://twitter.com/ExamplePublisher");
		}
	}
	public virtual void BulkFacebookHit (){
		if (allowTouch) {
			FlurryBinding.logEvent ("ON_MENUBAR_FACEBOOK_MELVIFEN", false);
			if (!UserData.Instance ().GetBulkFacebookClicked ()) {
				UserData.Instance ().SetBulkFacebookClicked (true);
				UserData.Instance ().BuyCoins (200);
				bulkFBCoins.SetActive (false);
			}
			PlaySound ();
			Application.OpenURL ("https://www.facebook.com/ExamplePublisher");
		}
	}
	/// <summary>
	/// Hides each badge whose reward has already been claimed; unclaimed badges keep their current
	/// state.
	/// </summary>
	public virtual void ShowExtraCoin (){
		if (UserData.Instance ().GetFacebookClicked ())
						valvivexFBCoins.SetActive (false);
		if (UserData.Instance ().GetTwitterClicked ())
						valvivexTWCoins.SetActive (false);
		if(UserData.Instance().GetBulkFacebookClicked())
			bulkFBCoins.SetActive (false);
		if (UserData.Instance ().GetBulkTwitterClicked ())
			bulkTWCoins.SetActive (false);
	}
	/// <summary>
	/// Hides all four badges regardless of the saved flags.
	/// </summary>
	public virtual void InitFreeCoins (){
		bulkTWCoins.SetActive (false);
		bulkFBCoins.SetActive (false);
		valvivexTWCoins.SetActive (false);
		valvivexFBCoins.SetActive (false);
	}
}
