/*
 * Holds the game's shared state in static fields and, as a scene component, sets up saved
 * settings, ad banners, analytics, offer-wall rewards and the UI camera. Awake first optionally
 * wipes PlayerPrefs. It then reads the tutorial flags, tilt mode and rating counters, adds a
 * GameCenterManager once per process and hooks the banner-loaded event. Start resets the per-run
 * counters, fires the state-change event, loads the UserData stores and sizes the GUI camera.
 * Other scripts read and write the static fields directly and call the static helpers for combo,
 * cross price, drop rate and state changes, and several of those helpers save to PlayerPrefs
 * immediately.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class Control : MonoBehaviour
{
	/// <summary>
	/// OnApplicationQuit reads this to choose which quit event it logs.
	/// </summary>
	static public TRACK_STATE trackState = TRACK_STATE.TITLE;
	static public GameState state = GameState.MAINMENU;
	static public float timeFactor = 1f;
	static public int comboMultiplier = 10;
	static public int killOMeterCount = 20;
	
	static public int enemySpawnSet = 1;
	
	static public float scoreMultiplier = 0.2f;
	
	static public bool pause;
	static public int score;
	static public int combo;
	static public string gameState = "NONE";
	static public bool itweenAble = true;
	static public int ballCount = 1;
	static public string mode = "MENU";
	
	static public int comboMax = 100;
	
	static public bool canRecreateBall = true;
	static public bool comboCheck = true;
	
	static public int life = 1;
	static public int startLife = 1;
	static public int bulletLeft = 20;
	static public int crossPrice = 1;
	/// <summary>
	/// Base price that ResetCrossPrice restores, and the step that the parameterless AddCrossPrice
	/// adds.
	/// </summary>
	static private int crossDefaultPrice = 1;
	static private int crossIncrementPrice = 1;
	/// <summary>
	/// Amount added to the drop rate on each IncreaseCrossDroprate call.
	/// </summary>
	static public int incrementCrossDroprate = 6;
	/// <summary>
	/// Fallback that GetCrossDroprate uses when "CROSSDROPRATE" is missing, and the value
	/// ResetCrossDroprate writes; it is 0 unless assigned elsewhere.
	/// </summary>
	static public int defaultCrossDroprate;
	/// <summary>
	/// Stays -1 until one of the drop-rate methods assigns it.
	/// </summary>
	static public int currentCrossDroprate = -1;
	static public bool playerBallActive;
	static public int difficulty;
	static public string currentScene;
	static public int[] skillSlotId;
	/// <summary>
	/// When set, Awake skips reading the tutorial flags, so they keep their current static values
	/// (false on a first load).
	/// </summary>
	public bool tutorialDebug;
	static public int coinGet;
	static public int sceneId;
	static public bool bossExists;
	static public bool mute;
	static public float invulnerableTime;
	static public bool isInvulnerable;
	static public GameMode gameMode;
	
	static public int collectibleCount;
	static public int shotKillCount;
	
	static public int moneyReward;
	/// <summary>
	/// Static, so only the first Awake in a process adds GameCenterManager, even when scenes
	/// reload.
	/// </summary>
	static public bool initGameCenter;
	static public bool collectibleCheck;
	
	static public bool handgunMode;
	static public GUNTYPE gunType;
	/// <summary>
	/// When set, Awake skips UpdateActivateUnlock and the activate flags keep their current values
	/// (true by default).
	/// </summary>
	public bool activateBallDebug;
	public bool resetPlayerPrefData;
	protected bool deletedData;
	static public bool dailyGiftMode;
	
	static public bool isLoseLife;
	
	/// <summary>
	/// Play counter saved as "TIMEPLAYED"; ClearTimePlay sets it to 0 and NoMoreRateGame sets it to
	/// -1.
	/// </summary>
	static public int rateGameCheck;
	static public int countCheckRate;
	
	static public bool tutorialArmor;
	static public bool tutorialSpitter;
	
	static public bool tutorialBomb;
	static public bool tutorialInvincible;
	static public bool tutorialRegenerator;
	static public bool tutorialBoss;
	static public bool tutorialBigBoss;
	static public bool tutorialFlickBall;
	static public bool tutorialTilt;
	static public bool tutorialPowerup;
	static public bool tutorialActivateBall;
	static public bool tutorialIce;
	static public bool tutorialCannon;
	static public bool tutorialBouncing;
	
	static public bool tutorialShotgun;
	static public bool tutorialAcid;
	static public bool tutorialThunder;
	
	static public bool tutorialHandgun;
	static public bool tutorialBoomerang;
	static public bool tutorialHarpoon;
	static public bool tutorialRPG;
	

	static public bool tiltMode = true;
	static public bool activateIce = true;
	static public bool activateCannon = true;
	static public bool activateBouncing = true;
	static public bool activateShotgun = true;
	static public bool activateAcid = true;
	static public bool activateThunder = true;
	/// <summary>
	/// A game-side factor, separate from Unity's Time.timeScale, which Reset sets instead.
	/// </summary>
	static public float timeScale = 1f;
	
	static public int itemNum;
	static public bool useShield;
	static public int scoreChain;
	static public int chainMultiplier = 50;
	static public bool tutorialMode;
	static public bool runSplash;
	static public int sceneCount = 1;
	static public bool isMopubLoad;
	static public int restartCount;
	static public bool hintShow;
	static public bool endGameDead;
	
	/// <summary>
	/// Remembers the requested banner visibility so loadMoPubComplete can apply it again when a
	/// banner finishes loading.
	/// </summary>
	static bool isShowMopub;
	static public bool isShowAppAlert = false;
	
	/// <summary>
	/// hideBanner receives the inverse of isShow, so passing true here calls hideBanner(false).
	/// </summary>
	static public void setShowMopub(bool isShow) {
		isShowMopub = isShow;
		
		if(isShow){
			MoPubAndroid.hideBanner(false);
		}
		else{
			MoPubAndroid.hideBanner(true);
		}
	}
	static public int deadCount = 1;
	

	
	virtual public void Awake ()
	{
		// Runs first so a requested wipe clears PlayerPrefs before any key below is read; each
		// read then writes its default back.
		ClearData();
		
		if(!tutorialDebug) {
			tutorialArmor = GetBooleanKey("T_ARMOR");
			tutorialSpitter = GetBooleanKey("T_SPITTER");
			tutorialBomb = GetBooleanKey("T_BOMB");
			tutorialInvincible = GetBooleanKey("T_INVINCIBLE");
			tutorialRegenerator = GetBooleanKey("T_REGENERATOR");
			tutorialBoss = GetBooleanKey("T_BOSS");
			tutorialBigBoss = GetBooleanKey("T_BIGBOSS");
			tutorialFlickBall = GetBooleanKey("T_FLICKBALL");
			tutorialTilt = GetBooleanKey("T_TILT");
			tutorialPowerup = GetBooleanKey("T_POWERUP");
			tutorialActivateBall = GetBooleanKey("T_ACTIVATEBALL");
			tutorialIce = GetBooleanKey("T_ICE");
			tutorialCannon = GetBooleanKey("T_CANNON");
			tutorialBouncing = GetBooleanKey("T_BOUNCING");
			tutorialShotgun = GetBooleanKey("T_SHOTGUN");
			tutorialAcid = GetBooleanKey("T_ACID");
			tutorialThunder = GetBooleanKey("T_THUNDER");
			tutorialHandgun = GetBooleanKey("T_HANDGUN");
			tutorialBoomerang = GetBooleanKey("T_BOOMERANG");
			tutorialHarpoon = GetBooleanKey("T_HARPOON");
			tutorialRPG = GetBooleanKey("T_RPG");
			
		}	
		// Tilt mode defaults to on, and a missing key is stored as 1.
		tiltMode = GetBooleanKey("TILTMODE", true);
		rateGameCheck 	= PlayerPrefs.GetInt("TIMEPLAYED", 0);
		// A missing COUNTRATE key yields 6 and is not written back.
		countCheckRate 	= PlayerPrefs.GetInt("COUNTRATE", 6);
		
		if(!activateBallDebug) UpdateActivateUnlock();

		if(!initGameCenter) {
			initGameCenter = true;
			gameObject.AddComponent(typeof(GameCenterManager));
		}
		
		// The handler is added on every Awake.
		MoPubAndroidManager.onAdLoadedEvent += loadMoPubComplete;
	}
	
	virtual public void InitChartBoost() {
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		ChartBoostAndroid.cacheInterstitial(null);
	}
	
	static public void InitMoPub()
	{
		MoPubAndroid.createBanner("YOUR_MOPUB_AD_UNIT_ID", MoPubAdPlacement.BottomCenter); 
		MoPubAndroid.hideBanner(false);
		isShowMopub = true;
	}
	
	virtual public void loadMoPubComplete() {
		isMopubLoad = true;
		
		if(isShowMopub)
			MoPubAndroid.hideBanner(false);
		else
			MoPubAndroid.hideBanner(true);
	}
	
	static public void MoPubReportApp()
	{
		MoPubAndroid.reportApplicationOpen();
	}
	
	virtual public void Start ()
	{
		InterfaceCtrl.IsSixteenTen();
		// Clears the per-run counters before listeners react to the state-change event fired next.
		Reset();
		EventManager.TriggerChangeState();
		
		UserData.Instance().LoadMissionLevelData();
		UserData.Instance().LoadClickedData();
		UserData.Instance().LoadCoinsData();
		UserData.Instance().LoadPowerSlotData();
		UserData.Instance().LoadDelayData();
		UserData.Instance().LoadAmmoData();
		UserData.Instance().LoadItemData();
		UserData.Instance().LoadCrossData();
		UserData.Instance().LoadUnlockDifficulty();
		W3iAndroid.init(0, "YOUR_W3I_APP_ID", "UndeadSoccerTest", "com.melvifen.undeadsoccer", true);
		
		IAPHelper.canMakePayments();
		IAPHelper.Instance().getProductData();
		
		// Requires a scene object named "Cam_gui" that has a Camera.
		ChangeCam();
		
		FlurryBinding.startSession("YOUR_FLURRY_API_KEY");
		
	    FlurryBinding.setUserId(UserIdentifier.GetMACAddress());

	    FlurryBinding.setSessionReportsOnCloseEnabled(true);

	    FlurryBinding.setSessionReportsOnPauseEnabled(true);

		FlurryBinding.logEvent("ON_PLAY", false);
	}
	
	virtual public void OnApplicationQuit() {
		SetLocalNotification();
		// Schedules the notification first, then logs one event matching trackState; a state not
		// listed in the chain logs nothing.
		if ((Control.trackState == TRACK_STATE.TITLE))
		{
			FlurryBinding.logEvent("ON_QUIT_TITLE", false);
		}
		else
		{
			if ((Control.trackState == TRACK_STATE.NORMAL))
			{
				FlurryBinding.logEvent("ON_QUIT_PLAY_NORMAL", false);
			}
			else
			{
				if ((Control.trackState == TRACK_STATE.NIGHTMARE))
				{
					FlurryBinding.logEvent("ON_QUIT_PLAY_HNIGHTMARE", false);
				}
				else
				{
					if ((Control.trackState == TRACK_STATE.HELL))
					{
						FlurryBinding.logEvent("ON_QUIT_PLAY_HELL", false);
					}
					else
					{
						if ((Control.trackState == TRACK_STATE.DEAD_NORMAL))
						{
							FlurryBinding.logEvent("ON_QUIT_DEAD_NORMAL", false);
						}
						else
						{
							if ((Control.trackState == TRACK_STATE.DEAD_NIGHTMARE))
							{
								FlurryBinding.logEvent("ON_QUIT_DEAD_NIGHTMARE", false);
							}
							else
							{
								if ((Control.trackState == TRACK_STATE.DEAD_HELL))
								{
									FlurryBinding.logEvent("ON_QUIT_DEAD_HELL", false);
								}
								else
								{
									if ((Control.trackState == TRACK_STATE.SHOP))
									{
										FlurryBinding.logEvent("ON_QUIT_SHOP", false);
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	virtual public void OnApplicationPause(bool pause) {
		// Pausing schedules the notification and resuming calls ResetLocalNotification.
		if(pause) {
			SetLocalNotification();
			Debug.Log("pause");
		}
		else
		{
			ResetLocalNotification();
			Debug.Log("resume");
		}
	}
	
	
	/// <summary>
	/// Clears per-run counters only; life, bullets, cross price and trackState are left as they
	/// are. Setting Unity's Time.timeScale to 1 also unpauses a frozen game.
	/// </summary>
	static public void Reset() {
		score 			= 0;
		ballCount 		= 1;
		difficulty 		= 0;
		combo 			= 0;
		scoreChain 		= 0;
		coinGet 		= 0;
		
		collectibleCount = 0;
		
		pause = false;
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Values are stored as ints. A missing key is written as 0 so later reads find it, and any
	/// nonzero value reads as true.
	/// </summary>
	virtual public bool GetBooleanKey(string str) {
		int value = 0;
		
		if(PlayerPrefs.HasKey(str)) {
			value = PlayerPrefs.GetInt(str);
		} else {
			PlayerPrefs.SetInt(str, value);
			value = 0;
		}
		
		
		if(value == 0)		return false;
		else 				return true;
	}
	
	/// <summary>
	/// Example: "TILTMODE" missing with default true writes 1 and returns true. A stored 0 returns
	/// false whatever the default is.
	/// </summary>
	virtual public bool GetBooleanKey(string str, bool defaultValue) {
		int value = 0;
		
		if(defaultValue)		value = 1;
		else 					value = 0;
		
		if(PlayerPrefs.HasKey(str)) {
			value = PlayerPrefs.GetInt(str);
		} else {
			PlayerPrefs.SetInt(str, value);
		}
		
		if(value == 0)		return false;
		else 				return true;
	}
	
	/// <summary>
	/// Writes 1 or 0, the encoding that GetBooleanKey reads back.
	/// </summary>
	static public void SetBooleanKey(string str, bool boolValue) {
		int value = 0;
		
		if(boolValue){
			value = 1;
		}
		else 		{
			value = 0;
		}
		
		PlayerPrefs.SetInt(str, value);
	}
	
	static public void SlowTime(float amount, float time) {
		Debug.Log("slow down time to :"+ amount);
		timeScale = amount;
		
		Debug.Log("finish slow");
		timeScale = 1f;
	}
	
	/// <summary>
	/// The state is assigned before the event fires, so handlers see the new value.
	/// </summary>
	static public void ChangeState(GameState st) {
		state = st;
		EventManager.TriggerChangeState();
	}
	
	static public void UpdateActivateUnlock()
	{
		activateIce = UserData.Instance().GetUnlockActivate("ICE");
		activateCannon = UserData.Instance().GetUnlockActivate("CANNON");
		activateBouncing = UserData.Instance().GetUnlockActivate("BOUNCING");
		activateShotgun = UserData.Instance().GetUnlockActivate("SHOTGUN");
		activateAcid = UserData.Instance().GetUnlockActivate("ACID");
		activateThunder = UserData.Instance().GetUnlockActivate("THUNDER");
	}
	
	/// <summary>
	/// Needs a "TutorialCaption" prefab in Resources that carries a TutorialCaption component.
	/// </summary>
	static public void CreateCaption(string text) {
		GameObject obj = (GameObject) Instantiate(Resources.Load("TutorialCaption"));
		TutorialCaption tut = (TutorialCaption)obj.GetComponent(typeof(TutorialCaption));
		tut.InitNoEvent(text);
	}
	
	/// <summary>
	/// The unlock is saved for any id. Only ids 1 and 2 also set an achievement and spawn the
	/// "DifficultyUnlock" popup.
	/// </summary>
	static public void UnlockDifficulty(int _id) {
		UserData.Instance().UnlockDifficulty(_id);
		
		GameObject obj = null;
		DifficultyUnlock diff = null;
		
		if(_id == 1) {
			VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.PLAY_NIGHTMARE, 100);
			obj = (GameObject) Instantiate(Resources.Load("DifficultyUnlock"));
			diff = (DifficultyUnlock)obj.GetComponent(typeof(DifficultyUnlock));
			diff.Init(Diff.NIGHTMARE);
		} else if(_id == 2) {
			VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.PLAY_HELL, 100);
			obj = (GameObject) Instantiate(Resources.Load("DifficultyUnlock"));
			diff = (DifficultyUnlock)obj.GetComponent(typeof(DifficultyUnlock));
			diff.Init(Diff.HELL);
		}
	}
	
	/// <summary>
	/// Requests redemption here; the onRedeemEvent handler registered in OnEnable then opens the
	/// offer wall.
	/// </summary>
	static public void ShowOfferWall() {
		W3iAndroid.redeemCurrency();
	}
	
	/// <summary>
	/// Parses each entry's "Amount" as an int and adds it as coins, then saves once after the loop.
	/// An empty list skips the save, and int.Parse throws on non-integer text.
	/// </summary>
	static public void redeemOfferWall(ArrayList list) {
		if(list.Count > 0) {
			for(int i=0;i<list.Count;i++){
				
				Hashtable entry = list[i] as Hashtable;
				int amount = int.Parse(entry["Amount"].ToString());
				UserData.Instance().AddCoins(amount);
			}
			UserData.Instance().Save();
		}
	}
	static public void redeemFinishOfferWall(List<W3iBalance> list) {
			if(list.Count > 0) {
			for(int i=0;i<list.Count;i++){
				
				Hashtable entry = (object)list[i] as Hashtable;
				int amount = int.Parse(entry["Amount"].ToString());
				UserData.Instance().AddCoins(amount);
			}
			UserData.Instance().Save();
		}
	}
	static public void redeemStartOfferWall(List<W3iBalance> list) {
			W3iAndroid.showOfferWall(true);
	}
	virtual public void redeemOfferFail(string error) {
		Debug.Log("redeem error : " + error);
	}
	virtual public void redeemOfferStatus(bool status) {
		Debug.Log("redeem status : " + status);
	}
	
	/// <summary>
	/// Paired with OnDisable so the offer-wall handlers stay registered only while this component
	/// is enabled.
	/// </summary>
	virtual public void OnEnable() {
		W3iAndroidManager.balancesDidLoadEvent += redeemOfferStatus;
		W3iAndroidManager.onRedeemEvent += redeemStartOfferWall;
		W3iAndroidManager.onTransferBalancesEvent += redeemFinishOfferWall;
	}
	virtual public void OnDisable() {
		W3iAndroidManager.balancesDidLoadEvent -= redeemOfferStatus;
		W3iAndroidManager.onRedeemEvent -= redeemStartOfferWall;
		W3iAndroidManager.onTransferBalancesEvent -= redeemFinishOfferWall;
	}
	
	/// <summary>
	/// The time argument is not read, so this always shows the "WIN" result.
	/// </summary>
	static public void CheckObjective(float time) {
		ShowEndGame("WIN");
	}
	
	
	static public void ShowEndGame(string type) {
		EndgameNotification.guiResult.OnAppear();
		EndgameNotification.guiResult.Activate(type);
	}
	
	/// <summary>
	/// deletedData is per instance, so each component wipes PlayerPrefs at most once.
	/// </summary>
	virtual public void ClearData() {	
		if(resetPlayerPrefData && !deletedData) {
			PlayerPrefs.DeleteAll();
			deletedData = true;
		}
	}
	
	/// <summary>
	/// An iPad-size screen that is not a tall phone gets size 3, a tall phone gets 4 and any other
	/// screen gets 3. When both checks report true, the size is left unchanged.
	/// </summary>
	virtual public void ChangeCam() {
		
		Camera cam =  (Camera)GameObject.Find("Cam_gui").GetComponent(typeof(Camera));
		
		
		
		if(InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen()) {
			cam.orthographicSize = 3f;
			
		} else if(!InterfaceCtrl.IsIPadScreen() && InterfaceCtrl.IsIPhone5Screen())
		{
			cam.orthographicSize = 4f;
		} else if(!InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
		{
			cam.orthographicSize = 3f;
		}
	}
	
	/// <summary>
	/// Looks up "Cam_gui" on every call and returns the size that ChangeCam set.
	/// </summary>
	static public float GetUiCamSize() {
		Camera cam =  (Camera)GameObject.Find("Cam_gui").GetComponent(typeof(Camera));

		return cam.orthographicSize;
	}
	static public Camera GetUiCam() {
		return (Camera)GameObject.Find("Cam_gui").GetComponent(typeof(Camera));
	}
	
	static public void ResetCombo() {
		combo = 0;
	}
	
	/// <summary>
	/// Saves immediately; after NoMoreRateGame has stored -1, the next call brings the counter to
	/// 0.
	/// </summary>
	static public void AddTimePlay() {
		rateGameCheck++;
		PlayerPrefs.SetInt("TIMEPLAYED", rateGameCheck);
	}
	
	static public void ClearTimePlay() {
		rateGameCheck = 0;
		PlayerPrefs.SetInt("TIMEPLAYED", rateGameCheck);
	}
	
	static public void NoMoreRateGame() {
		rateGameCheck = -1;
		PlayerPrefs.SetInt("TIMEPLAYED", rateGameCheck);
	}
	
	
	
	/// <summary>
	/// Caches the "default" interstitial when none is cached, then calls show right away in either
	/// case.
	/// </summary>
	static public void TryShowChartBoost() {
		if(ChartBoostAndroid.hasCachedInterstitial("default") == false) {
			ChartBoostAndroid.cacheInterstitial("default");
		}
		
		ChartBoostAndroid.showInterstitial("default");
	}
	
	static public void ResetCrossPrice() {
		crossPrice = crossDefaultPrice;
	}
	
	/// <summary>
	/// Example: starting from the default of 1, two calls give 2 and then 3.
	/// </summary>
	static public void AddCrossPrice() {
		crossPrice += crossDefaultPrice;
	}
	
	static public void AddCrossPrice(int price) {
		crossPrice += price;
	}
	
	static public void SetTiltMode(bool tilt) {
		tiltMode = tilt;
		SetBooleanKey("TILTMODE", tilt);
	}
	
	static public void ResetCrossDroprate() {
		currentCrossDroprate = defaultCrossDroprate;
		PlayerPrefs.SetInt("CROSSDROPRATE" , currentCrossDroprate);
		
		Debug.Log("Droprate reset ="+currentCrossDroprate);
	}
	
	/// <summary>
	/// Example: with a default of 0 and a step of 6, two calls give 12, and each value is saved as
	/// it changes.
	/// </summary>
	static public void IncreaseCrossDroprate() {
		currentCrossDroprate += incrementCrossDroprate;
		PlayerPrefs.SetInt("CROSSDROPRATE" , currentCrossDroprate);
		
		Debug.Log("Droprate + ="+currentCrossDroprate);
	}
	
	
	/// <summary>
	/// Reloads from PlayerPrefs and overwrites the in-memory value.
	/// </summary>
	static public int GetCrossDroprate() {
		currentCrossDroprate = PlayerPrefs.GetInt("CROSSDROPRATE" , defaultCrossDroprate);
		
		return currentCrossDroprate;
	}
	
	virtual public void SetLocalNotification() {
		
		// The int overload of Random.Range excludes its max, so the result is 0 to 3; a result of
		// 3 matches no case and leaves msg null.
		int randomMsg = UnityEngine.Random.Range(0, 4);
		string msg = null;
		switch(randomMsg) {
		case 0: msg = "Where have you been? The city needs your help!!"; break;
		case 1: msg = "Where are you? The zombies are overwhelming the town!! "; break;
		case 2: msg = "Hero!! We need you assistance now"; break;
		}
	}
	
	 virtual public void ResetLocalNotification() {
	}
	
	virtual public  void IPhoneLocalNotification(string message) {
	}
}
