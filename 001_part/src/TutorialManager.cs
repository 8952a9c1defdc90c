/*
 * Runs the tutorial as a numbered sequence of steps held in state, from 0 to 28. StartState sets
 * up a step by creating captions, finger tips or pointers, toggling kicking and starting timers or
 * counters. NextState moves the current event caption out, destroys the tip and starts the
 * following step. Captions report their end through OnCaptionEnd, which may spawn enemies and
 * advance the step, while game callbacks such as OnKickBall, OnTiltDevice or OnKillZombies check
 * the current step before advancing. Timings and counts go to analytics, and step 28 calls
 * EndTutorial, which returns to normal play and destroys the manager.
 */
using UnityEngine;

public class TutorialManager : YieldDelegateCtrl {
	/// <summary>
	/// Set in Awake; TutorialCaption.OnDestroy reaches the manager through this field.
	/// </summary>
	[System.NonSerialized]

	public static TutorialManager instance;
	
	private int state = 0;
	private int tiltAmount = 0;
	/// <summary>
	/// Counts kills during step 24; from the fifth kill on, each kill queues an advance one second
	/// later.
	/// </summary>
	private int slowKillCount = 0;
	
	private bool allowKick = false;
	
	[HideInInspector]
	public NormalCaption currentCaption = null;
	
	[HideInInspector]
	public GameObject currentTip = null;
	
	private bool countTime = false;
	
	private float timePass = 0;
	
	private System.Collections.Generic.Dictionary<string,string> dict;
	
	/// <summary>
	/// Each count is reset at the start of the step it measures and logged as that step's attempt
	/// count when the step is passed.
	/// </summary>
	private int kickCount = 0;
	private int missCount = 0;
	
	/// <summary>
	/// dict is also created here, so it exists before the first StartCountTime.
	/// </summary>
	public TutorialManager () {
		dict = new System.Collections.Generic.Dictionary<string,string>();
	}
	
	virtual public void Awake() {
		instance = this;
	}
	
	virtual public void Start() {
		Control.isInvulnerable = true;
		UserData.Instance().LoadItemData();
		ItemSlotNotification.instance.UpdateitemCount();
		
		if(Control.gameState != "PLAY")
			Control.gameState = "PLAY";
		
		// The first step is queued through AddYieldDelegate with a 3 second delay.
		AddYieldDelegate( delegate() {
				StartState(state);
			},3f);
	}
	
	override public void Update () {
		base.Update();	
		if(countTime)
			TimeCount();
	}
	
	virtual public void TimeCount() {
		timePass += Time.deltaTime;
	}
	
	/// <summary>
	/// Many event steps start a timer or reset a counter and are followed by a praise dialog that
	/// logs it. Example: step 2 starts the timer and enables kicking, a kick moves to step 3, and
	/// step 3 logs the elapsed seconds under ON_TUTORIAL_PASS_FLICK1.
	/// </summary>
	virtual public void StartState (int _state) {
		switch (_state) {
		case 0 :
			CreateDialog("WELCOME TO UNDEAD SOCCER!",2f);
			break;
		case 1 :
			CreateDialog("YOU CAN FLICK THE BALL TO KICK.",2f);
			break;
			
		case 2 :			
			ShowTip(0);
			StartCountTime();
			CreateEventDialog("TRY TO FLICK THE BALL.");
			SetEnableKick(true);
			break;
			
		case 3 :			
			LogCountTime("ON_TUTORIAL_PASS_FLICK1");
			CreateDialog("NICE!",2);
			break;
			
		case 4 :
			ShowTip(1);
			StartCountTime();
			
			CreateEventDialog("YOU CAN FLICK THE BALL TO ANY DIRECTION. TRY TO FLICK AGAIN.");
			break;
			
		case 5 :
			LogCountTime("ON_TUTORIAL_PASS_FLICK2");
			CreateDialog("Excellent!",2);
			SetEnableKick(false);
			break;
			
		case 6 :
			// The tilt steps 6 and 8 create no caption and are advanced from OnTiltDevice.
			StartCountTime();
			ShowPointer(new Vector2(-1.6f,1.5f),90);
			break;
			
		case 7 :
			LogCountTime("ON_TUTORIAL_PASS_TILT_LEFT");
			CreateDialog("GOOD!",2);
			break;
			
		case 8 :
			ShowPointer(new Vector2(1.6f,1.5f),270);
			StartCountTime();
			break;
			
		case 9 :
			LogCountTime("ON_TUTORIAL_PASS_TILT_RIGHT");
			CreateDialog("GREAT!",2);
			break;
			
		case 10 :
			SetEnableKick(true);
			
			kickCount = 0;
			CreateEventDialog("UNDEADS WILL RISE UP AND COME TO GET YOU. FLICK THE BALL TO KILL IT.");
			break;
			
		case 11 :
			LogFlurry("ON_TUTORIAL_PASS_KILL_ZOMBIE1", kickCount.ToString());
			CreateDialog("AWESOME!",2);
			break;
			
		case 12 :
			kickCount = 0;
			CreateEventDialog("ONE MORE.");
			break;
			
		case 13 :
			LogFlurry("ON_TUTORIAL_PASS_KILL_ZOMBIE2", kickCount.ToString());
			SetEnableKick(false);
			CreateDialog("WICKED!",2f);
			break;
			
		case 14 :
			kickCount = 0;
			SetEnableKick(true);	
			CreateEventDialog("POWER UP MAY BE DROPPED. FLICK THE BALL TO HIT IT.");
			break;
			
		case 15 :
			LogFlurry("ON_TUTORIAL_PASS_COLLECT_POWERUP", kickCount.ToString());
			SetEnableKick(false);
			ShowPointer(new Vector2(1.3f,-0.55f),300);
			StartCountTime();
			CreateEventDialog("NOW TAP POWER UP TO USE IT'S POWER.");
			break;
			
		case 16 :
			LogCountTime("ON_TUTORIAL_PASS_TAP_LIGHTING");
			StartCountTime();
			ShowTip(1);
			SetEnableKick(true);
			CreateEventDialog("YOU NOW TEMPORARILY HAVE LIGHTING POWER! TRY TO FLICK THE BALL.");
			break;
			
		case 17 :
			LogCountTime("ON_TUTORIAL_PASS_FLICK_LIGHTINGBALL");
			CreateDialog("NICE!",3f);
			SetEnableKick(false);
			break;
			
		case 18 :
			SetEnableKick(false);
			CreateDialog("SPECIAL ITEMS CAN HELP YOU SURVIVE LONGER.",2f);
			break;
			
		case 19 :
			ShowPointer(new Vector2(0.7f,1.12f),60);
			CreateEventDialog("THIS IS A SHOP MENU. YOU CAN BUY ITEMS AND UPGRADE YOUR SKILLS HERE. TAP ITEMS BUTTON");
			break;	
			
		case 20 :
			ShowPointer(new Vector2(0.75f,1.5f),300);
			UserData.Instance().BuyCoins(400);
			CreateEventDialog("I WILL GIVE YOU SOME COINS. NOW SELECT BUY BUTTON TO PURCHASE C4.");
			break;
			
		case 21 :
			CreateDialog("EXCELLENT!",2f);
			break;
			
		case 22 :
			CreateDialog("LET'S GET BACK TO THE GAME.",2f);
			BackAndroidButtCtrl.status = 8;
			break;
			
		case 23 :			
			TutorialShopNotification.instance.OnDisappear();
			ItemSlotNotification.instance.OnAppear();
			
			SetEnableKick(false);
			StartCountTime();
			
			ShowPointer(new Vector2(-1.5f, -0.25f),60,true);
			CreateEventDialog("TAP THE BUTTON TO OPEN ITEM BAR.");
			break;
			
		case 24 :
			LogCountTime("ON_TUTORIAL_PASS_TAP_SIDE_BAR");
			StartCountTime();

			ShowPointer(new Vector2(-1.5f, 0.2f),45,true);
			CreateEventDialog("NOW TAP THE BOMB TO USE IT.");
			break;
		
		case 25 :
			LogCountTime("ON_TUTORIAL_PASS_TAP_BOMB");
			
			CreateDialog("AWESOME!",2f);
			break;
		
		case 26 :
			IngameMenuNotification.instance.ShowUtil();
			ItemSlotNotification.instance.HideUI();
			
			// Starting at 1 makes the logged value the number of tries: one failed block and then
			// a success logs 2.
			missCount = 1;  
			
			var shieldPos = new Vector2(-1.15f,-1.6f+UICam.instance.InterfaceSize()/2);
			ShowPointer(shieldPos,125);
			CreateEventDialog("SOME UNDEAD CAN ATTACK FROM AFAR. USE THE SHIELD TO BLOCK IT.");
			break;
			
		case 27 :
			LogFlurry("ON_TUTORIAL_PASS_BLOCK", missCount.ToString());
			
			kickCount = 0;
			SetEnableKick(true);
			
			CreateEventDialog("NOW, KILL THE SNEEZER.");
			break;
			
		case 28 :
			LogFlurry("ON_TUTORIAL_PASS_KILL_SNEEZER", kickCount.ToString());
			
			CreateDialog("SWEET!  LET THE FIGHT BEGINS.",2f);
			
			EndTutorial();
			break;	
		}
	}
	
	virtual public void NextState () {
		// Only event captions are stored in currentCaption, so timed dialogs are left to finish.
		// The tip is destroyed before the next step can create a new one.
		if(currentCaption)
			currentCaption.MoveOut();
		
		if(currentTip)
			Destroy(currentTip);
		
		state++;
		StartState(state);
	}
	
	virtual public void GoToState (int _state) {
		state = _state;
		StartState(state);
	}
	
	virtual public void FinishState (int _state) {}
	
	virtual public void CreateCaption (string text) {
		GameObject tutorialCaption = (GameObject)Instantiate(Resources.Load("NormalCaption"));
		NormalCaption cap = (NormalCaption)tutorialCaption.GetComponent(typeof(NormalCaption));
		cap.Init(text);
	}
	
	virtual public void CreateCaption (string text, bool autoNextState) {
		GameObject tutorialCaption = (GameObject)Instantiate(Resources.Load("NormalCaption"));
		NormalCaption cap = (NormalCaption)tutorialCaption.GetComponent(typeof(NormalCaption));
		cap.Init(text,autoNextState);
	}
	
	/// <summary>
	/// Uses the NormalCaption_down prefab; the time parameter is not read, and 2 is passed instead.
	/// </summary>
	virtual public void CreateCaptionNoState (string text,float time) {
		GameObject tutorialCaption = (GameObject)Instantiate(Resources.Load("NormalCaption_down"));
		NormalCaption cap = (NormalCaption)tutorialCaption.GetComponent(typeof(NormalCaption));
		cap.InitNoEvent(text,2f);
	}
	
	/// <summary>
	/// Timed dialog: the caption is not kept in currentCaption, so NextState never moves it out.
	/// </summary>
	virtual public void CreateDialog (string text, float time) {
		GameObject tutorialCaption = (GameObject)Instantiate(Resources.Load("NormalCaption"));
		NormalCaption cap = (NormalCaption)tutorialCaption.GetComponent(typeof(NormalCaption));
		cap.InitTime(text,true,time);
	}
	
	/// <summary>
	/// Replaces currentCaption, so NextState moves this caption out when the awaited event happens.
	/// </summary>
	virtual public void CreateEventDialog (string text) {
		GameObject tutorialCaption = (GameObject)Instantiate(Resources.Load("NormalCaption"));
		currentCaption = (NormalCaption)tutorialCaption.GetComponent(typeof(NormalCaption));
		currentCaption.InitEvent(text);
	}
	
	virtual public int GetState () {
		return state;
	}
	
	/// <summary>
	/// Called as each caption is destroyed, and it reads the step current at that moment. At step 9
	/// it spawns a zombie for the kill step. At step 11 it spawns a second zombie a second later.
	/// At step 17 it spawns a row of five zombies at x -2 to 2 plus the shop notice. At step 25 it
	/// spawns the spitter for the shield step.
	/// </summary>
	virtual public void OnCaptionEnd ( bool autoNext ) {
		if(state == 9)
			CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(0, -1.5f, 100));
		
		if(state == 11)
			AddYieldDelegate( delegate() {
			CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(0, -1.5f, 100));
			},1f);
		
		if(state == 17) {
			CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(-2, -1.5f, 108));
			CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(-1, -1.5f, 110));
			CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(0, -1.5f, 112));
			CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(1, -1.5f, 110));
			CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(2, -1.5f, 108));
		}
		
		if(state == 25) {
			CannonSpawn.instance.SpawnName("EnemySpitter", new Vector3(0, -1.5f, 100));
		}
		
		if(state == 17) {
			Instantiate(Resources.Load("TutorialShopNotification"));
			Debug.Log("SHOW SHOP");
		}
		
		// When autoNext is true, the step advances after a 0.1 second delay.
		if(autoNext)
			AddYieldDelegate( delegate() {NextState();},0.1f);
	}
	
	/// <summary>
	/// Steps 2 and 4 advance on the kick itself. NextState has already moved the step to 3 or 5 by
	/// then, so the counting check below does not add the kick a second time.
	/// </summary>
	virtual public void OnKickBall () {
		if(state == 2 || state == 4) {
			NextState();
			kickCount += 1;
		}
		
		// The kill, power-up and sneezer steps count their kicks for the logged count.
		if(state == 10 || state == 12 || state == 14 || state == 27)
			kickCount += 1;
		
		if(state == 16) {
			AddYieldDelegate( delegate() {
				var gaugeObj = GameObject.FindGameObjectWithTag("BallGauge");
				BallGauge gauge = (BallGauge)gaugeObj.GetComponent(typeof(BallGauge));
				gauge.ForceCountTemp(0);
				// Only the first flick's delay moves the step on; a second flick finds it passed.
				if(state == 16)
					NextState();
				kickCount += 1;
			},0.5f);
		}
	}

	virtual public void OnTiltDevice ( float _amount ) {
		
		Debug.Log("tilt Recieved" + _amount);
		// Step 6 passes when a reading is at most rotateMin plus 2, and step 8 passes when a
		// reading is at least rotateMax minus 2. For example, with rotateMin -20, a reading of -18
		// or less passes. tiltAmount only accumulates truncated readings for the log line.
		if(state == 6 || state == 8) {
			Debug.Log("tiltAmout = " + tiltAmount);
			tiltAmount = (int) ( tiltAmount + _amount );
			
			if(!(_amount > MoveCam.instance.rotateMin+2) && state == 6) {
				NextState();
			}
			else if(!(_amount < MoveCam.instance.rotateMax-2) && state == 8) {
				NextState();
			}
		}
	}
	
	virtual public void OnKillZombies () {
		if(state == 10 || state == 12) {
			NextState();
		}
		
		if(state == 24) {
			slowKillCount++;
			if(slowKillCount >= 5)
				AddYieldDelegate( delegate() {
					NextState();
				},1f);
		}
		
		// Any kill during step 27 queues the final advance after 1.5 seconds.
		if(state == 27) {
			AddYieldDelegate( delegate() {
					NextState();
				},1.5f);
		}
	}
	
	virtual public void OnGetPowerup () {
		// Step 14 waits 2 seconds after the power-up is collected before step 15 asks the player
		// to tap it.
		if(state == 14) {
			AddYieldDelegate( delegate() {
					NextState();
				},2f);
		}
	}
	
	virtual public void OnActivatePower () {
		if(state == 15) {
			NextState();
		}
	}
	
	/// <summary>
	/// The shop, C4 and shop-exit callbacks advance whatever the current step is.
	/// </summary>
	virtual public void OnTapShop () {
		NextState();
	}
	
	virtual public void OnBuyC4 () {
		NextState();
	}
	
	virtual public void OnShopExit () {
		NextState();
	}
	
	virtual public void OnConsumableOpen () {
		if(state == 23){
			NextState();
		}
	}
	
	virtual public void OnShieldUse () {
	}
	
	virtual public void OnDefSpit () {
		if(state == 26) {
			AddYieldDelegate( delegate() {
					NextState();
				},1f);
		}
	}
	
	/// <summary>
	/// A failed block during step 26 counts a miss and shows a short retry caption after 0.2
	/// seconds.
	/// </summary>
	virtual public void CantDefSpit () {
		if(state == 26) {
			missCount += 1;
			AddYieldDelegate( delegate() {
					CreateCaptionNoState("Try again",2f);
				},0.2f);
		}
	}
	
	virtual public void OnConsumeableUse () {
	}
	
	virtual public void SetEnableKick ( bool _enable ){
		allowKick = _enable;
	}
	
	virtual public bool AllowKick () {
		return allowKick;
	}
	
	virtual public void ShowTip (int _id) {
		// Only ids up to 1 create a Finger; other ids leave currentTip unchanged.
		if(_id <= 1) {
			currentTip = (GameObject)Instantiate(Resources.Load("Finger"));
			Finger finger = (Finger)currentTip.GetComponent(typeof(Finger));
			finger.Init(_id);
		}
	}
	
	virtual public void ShowPointer ( Vector2 pos, float rot ) {
		currentTip = (GameObject)Instantiate(Resources.Load("TutorialPointer"));
		TutorialPointer pointer = (TutorialPointer)currentTip.GetComponent(typeof(TutorialPointer));
		pointer.Init(pos,rot);
	}
	
	virtual public void ShowPointer ( Vector2 pos, float rot, bool autoAlign ) {
		currentTip = (GameObject)Instantiate(Resources.Load("TutorialPointer"));
		TutorialPointer pointer = (TutorialPointer)currentTip.GetComponent(typeof(TutorialPointer));
		if(autoAlign) {
			// Raises the pointer by half of how far aspectRatio is below 3; for example, an
			// aspectRatio of 1.5 adds 0.75 to y.
			var heightAddjust = (3f - InterfaceCtrl.aspectRatio)/2;
			pos.y += heightAddjust;
		}
		pointer.Init(pos,rot);
	}
	
	/// <summary>
	/// Restores normal play (vulnerability, first-play flag, tutorial mode and spawner), then the
	/// shared UI, before the manager destroys itself.
	/// </summary>
	virtual public void EndTutorial () {
		
		ControlCannon.instance.ClearBall();
		
		Control.isInvulnerable = false;
		
		UserData.Instance().SetPlayFirstTime();
		
		Control.tutorialMode = false;
		CannonSpawn.instance.myInit();
		
		if(currentCaption)
			Destroy(currentCaption);
		
		if(currentTip)
			Destroy(currentTip);
		
		ItemSlotNotification.instance.OnAppear();
		IngameMenuNotification.instance.ShowUtil();
		IngameMenuNotification.instance.skipButton.SetActiveRecursively(false);
		
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Each timed step gets a fresh dict because LogCountTime adds a TIME key, which Dictionary.Add
	/// rejects if the key is already present. StartCountTime must therefore run between any two
	/// LogCountTime calls.
	/// </summary>
	virtual public void StartCountTime () {
		timePass = 0;
		countTime = true;
		dict = new System.Collections.Generic.Dictionary<string,string>();
		dict.Clear();
	}
	
	virtual public float StopCountTime () {
		countTime = false;
		Debug.Log("Time passed : " + timePass);
		return timePass;
	}
	
	/// <summary>
	/// Stops the timer and logs whole seconds; for example, 4.6 seconds is logged as TIME 5.
	/// </summary>
	virtual public float LogCountTime ( string key ) {
		countTime = false;
		var dataStr = Mathf.RoundToInt(timePass).ToString();
		Debug.Log(key + " : " + dataStr);
		dict.Add("TIME",dataStr);
		FlurryBinding.logEventWithParameters(key,dict,false);
		return timePass;
	}
	
	/// <summary>
	/// Uses the key both as the event name and as the name of its single parameter.
	/// </summary>
	virtual public void LogFlurry ( string key, string data  ){
		System.Collections.Generic.Dictionary<string,string> myDict = new System.Collections.Generic.Dictionary<string,string>();
		myDict.Add(key,data);
		FlurryBinding.logEventWithParameters(key,myDict,false);
		Debug.Log("LOG>>" + key + " : " + data);
	}
}
