/*
 * Runs the startup sequence of the first scene: Awake starts Init, which on first launch
 * (Control.runSplash false) creates the Prime31 manager and initializes ChartBoost. For players
 * who have not bought an IAP, it also subscribes ad handlers, caches the "default" interstitial
 * and shows the first splash. LoadNextScene then plays the timed splash screens, sets runSplash
 * and starts StartScene. StartScene instantiates the GameControl and GUIScene prefabs and may open
 * the rating prompt, whose buttons call RateNow and RateLater.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InstantiateScene : MonoBehaviour
{
	/// <summary>
	/// Splash currently on screen; DestroyCurrentSplash destroys and clears it before the next one
	/// is created.
	/// </summary>
	protected SplashScript splash = null;
	protected bool loadScene = false;
	
	public System.Collections.ArrayList friendList;
	public int	numOfFriend;
	public FacebookData[] listIndex;
	
	public virtual void Awake (){
		StartCoroutine(Init());
	}
	
	public virtual IEnumerator Init (){
		if(Control.runSplash == false){
			yield return Instantiate(Resources.Load("Prime31Manager"));

			ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE");
			if(UserData.Instance().GetIsPlayerPurchaseIAP()==false){
				
					ChartBoostAndroidManager.didFinishInterstitialEvent += chartBoostHandleEvent;
					ChartBoostAndroidManager.didShowInterstitialEvent += chartBoostHandleEvent;
					ChartBoostAndroidManager.didFailToLoadInterstitialEvent += chartBoostHandleEvent;
	
					if (!ChartBoostAndroid.hasCachedInterstitial("default"))
						ChartBoostAndroid.cacheInterstitial("default");
				
				CreateSplashScreen("Splash_Elvonex");
				StartCoroutine(LoadNextScene());
				
			}
			else{
				Debug.Log("IAP had purchased");
				StartCoroutine(LoadNextScene());
			}
		}else{
			Debug.Log("already shown SplashScreen");
			
			StartCoroutine(LoadNextScene());

		}
	}
	
	public virtual void chartBoostHandleEvent(string obj)
	{
	}
	
	/// <summary>
	/// Unsubscribes the ad handlers first; removing a handler that was never added is a no-op. On
	/// first launch each splash is held 3.5 seconds and then faded out with a 2-second wait, about
	/// 16.5 seconds for all three. Later launches go straight to StartScene.
	/// </summary>
	public virtual IEnumerator LoadNextScene (){
			Debug.Log("loadscene");
	
			
					ChartBoostAndroidManager.didFinishInterstitialEvent -= chartBoostHandleEvent;
					ChartBoostAndroidManager.didShowInterstitialEvent -= chartBoostHandleEvent;
					ChartBoostAndroidManager.didFailToLoadInterstitialEvent -= chartBoostHandleEvent;	
			if(Control.runSplash==false){
				yield return new WaitForSeconds(3.5f);
			
				LoadScreen.instance.FadeOut(1.0f);
				yield return new WaitForSeconds(2.0f);
			
				LoadScreen.instance.FadeIn(1.0f);
				DestroyCurrentSplash();
				CreateSplashScreen("Splash_VALVIVEX");
				yield return new WaitForSeconds(3.5f);
				LoadScreen.instance.FadeOut(1.0f);
				yield return new WaitForSeconds(2.0f);
			
				LoadScreen.instance.FadeIn(1.0f);
				DestroyCurrentSplash();
				CreateSplashScreen("Splash_InGame");
				yield return new WaitForSeconds(3.5f);
			
				LoadScreen.instance.FadeOut(1.0f);
				yield return new WaitForSeconds(2.0f);
			
				DestroyCurrentSplash();
				
				// Set once the splashes finish, so later loads skip them.
				Control.runSplash = true;
				
				ShowChartBoost();
				
				 DailyGiftManager.instance.ShowDailyGiftPopup();
			}
			Debug.Log("StartScene");
			StartCoroutine(StartScene());

			LoadScreen.instance.DestroyFadeOut();
	}//end LoadNextScene
	
	/// <summary>
	/// Requests the Facebook profile only when the session is valid. Then it instantiates the game
	/// and GUI prefabs, yielding after each.
	/// </summary>
	public virtual IEnumerator StartScene (){
		
		if(CGMFBManager.Instance().GetSessionValid()) CGMFBManager.Instance().getMe();
		Control.gameState = "PLAY";
		
		CacheMoreApps();
		
		yield return Instantiate(Resources.Load("GameControl"));
		yield return Instantiate(Resources.Load("GUIScene"));

		// A rateGameCheck of -1 turns the rating check off. Otherwise, once it exceeds
		// countCheckRate, the play time is cleared and the prompt opens.
		if(Control.rateGameCheck != -1)
		{
			Control.AddTimePlay();
			if(Control.rateGameCheck > Control.countCheckRate)
			{
				Control.ClearTimePlay();
				RateGameActive();
			}
		}
		
		Resources.UnloadUnusedAssets();
	}//end load start scene
	
	
	public virtual void CreateSplashScreen (string _name  )
	{
		// create the splash on screen
		GameObject splashObject = (GameObject)Instantiate(Resources.Load(_name));
		splash = (SplashScript)splashObject.GetComponent(typeof(SplashScript));
	}
	
	public virtual void DestroyCurrentSplash ()
	{
		// destroy the game object containing the splash
		if(splash){
			Destroy(splash.gameObject);
			splash = null;
		}
	}
	
	public virtual void CallPrime31Manager(){
		Debug.Log("Create prime 31 manager");
		
		Instantiate(Resources.Load("Prime31Manager"));	
	}
	
	
	public virtual void RateGameActive(){
		string[] buttonCaption = new string[]{"Yes!","Maybe later"};
		// Both buttons send their message to the "GameManager" object: "RateNow" or "RateLater".
		string[] recieveHandler = new string[]{"GameManager","GameManager"};
		string[] recieveMessage = new string[]{"RateNow","RateLater"};
		NativeAlertView.ShowAlert("Please help rate UndeadSoccer.", "Your support will let us update contents faster!", 0x2, buttonCaption, recieveHandler, recieveMessage);
	}
	
	public virtual void RateNow(){
		Debug.Log("Rate Now.");
		Application.OpenURL("http://www.games-studio.example/redirect.php?product=undeadsoccer&to=rategame");
		Control.NoMoreRateGame();
	}
	
	public virtual void RateLater(){
		Debug.Log("Rate Later.");
		// Raises the threshold by 2 only while it is below 20, and stores it under "COUNTRATE" so
		// it persists. From 18 it stops at 20; from 19 it reaches 21.
		if(Control.countCheckRate < 20){
			Control.countCheckRate+=2;
			PlayerPrefs.SetInt("COUNTRATE",Control.countCheckRate);
		}
	}
	
	/// <summary>
	/// Copies the list into a FacebookData array; an element of any other type makes the cast throw
	/// InvalidCastException.
	/// </summary>
	public virtual 	void GetFriendList(System.Collections.ArrayList inputList){
		friendList = inputList;
		numOfFriend = friendList.Count;
		
		listIndex = new FacebookData[numOfFriend];
		
		for(var i = 0;i<numOfFriend;i++){	
			listIndex[i] = (FacebookData)friendList[i];
			Debug.Log(listIndex[i].userName);
		}
		Debug.Log("numOfFriend : "+numOfFriend);
	}
	
	public virtual void CacheMoreApps(){
		ChartBoostAndroid.cacheMoreApps();
	}
	
	public virtual void ShowChartBoost(){
		ChartBoostAndroid.showInterstitial("default");
	}
	
	public virtual void IPhoneLocalNotification(){
	}
	
	public virtual  void Main (){}
}// end class
