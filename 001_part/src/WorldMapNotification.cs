/*
 * Runs the world map screen. Energy and per-map cooldowns are statics shared with WorldMapPopup.
 * Awake loads the saved cooldown and energy data only once per run, using the initCooldown flag.
 * Start launches Countdown, which lowers every cooldown each second, and RegenEnergy, which
 * refills energy up to the maximum. OnChangeState turns the scroll and buttons on only in the
 * WORLDMAP state, and OnDestroy unsubscribes it.
 */
using UnityEngine;
using System.Collections;

public class WorldMapNotification : VALVIVEXMenu {
	public static WorldMapNotification instance;
	
	public WorldMapPopup popup;
	public TextMesh txtEnergy;
	public TextMesh txtGold;
	public Scroll scroll;
	
	public VALVIVEXMenuItem[] buttonMenu;
	
	/// <summary>
	/// Seconds left per map, indexed by map id 0 to 7 in the same order as GetMapName.
	/// </summary>
	public static int[] mapCooldown = { 10, 15, 20, 5, 0, 15, 5, 10 };

	public static int energy = 10;
	public static int energyMax = 30;
	/// <summary>
	/// Seconds needed to regenerate one energy point.
	/// </summary>
	public static int energyTimeMax = 60;
	public static int energyTime;
	public int energyRegenRate = 10;
	
	/// <summary>
	/// A general countdown, in seconds, that the popup sets after a start.
	/// </summary>
	public int cooldown;
	
	public static int playMapId;
	
	public static bool initCooldown = false;

	public virtual void Awake() {
		instance = this;
		HidePopUp();
		
		if(!initCooldown) {
			SetCooldown();
			initCooldown = true;
		}
	}
	
	public override void Start() {
		StartCoroutine ( Countdown() );
		// Started by name so ChangeEnergy can stop and restart it with
		// StopCoroutine("RegenEnergy").
		StartCoroutine("RegenEnergy");
		
		txtGold.text = string.Empty + UserData.Instance().GetCoins();
		Control.moneyReward = 0;
		
		// Subscribed before ChangeState so this handler is in place for the WORLDMAP change below.
		EventManager.OnChangeState += this.OnChangeState;
		
		scroll.enabled = false;
		allowTouch = false;
		Control.ChangeState(GameState.WORLDMAP);
		
		SetEnergy(energy);
	}
	
	public virtual void OnChangeState() {
		if(Control.state == GameState.WORLDMAP) {
			Debug.Log("enable worldmap scroll");
			if(scroll != null)
				scroll.enabled = true;
			
			foreach(VALVIVEXMenuItem button in buttonMenu) {
				button.ActivateButton();
			}
		} else {
			Debug.Log("disable worldmap scroll");
			if(scroll != null)
				scroll.enabled = false;
			
			allowTouch = false;
			
			foreach(VALVIVEXMenuItem button in buttonMenu) {
				button.DeactivateButton();
			}
		}
		
	}
	
	public virtual IEnumerator Countdown() {
		while(true) {
			// The fixed count of 8 matches the length of mapCooldown.
			for(int i=0; i<8; i++) {
				if(mapCooldown[i] > 0)
					mapCooldown[i]--;
			}

			if(cooldown > 0)
				cooldown--;
			
			yield return new WaitForSeconds(1);
		}
	}
	
	public virtual void ShowPopup(int mapId) {
		if(popup != null) {
			popup.ShowPopup();
			popup.SetMapId(mapId);
			popup.SetTitle(UserData.Instance().GetTitle());
			popup.SetWeaponType(UserData.Instance().GetWeapon());
			popup.SetDifficulty(UserData.Instance().GetDifficulty());
			popup.SetPopup(UserData.Instance().GetDescription() + ". USE " + UserData.Instance().GetEnergy() + " ENERGY. REWARD " + UserData.Instance().GetReward() + " G");
		}
	}

    public virtual void ShowPopup(int mapId, int missionId, GameState weapon) {
		if(popup != null) {
			popup.ShowPopup();
			popup.SetMapId(mapId);
			popup.SetTitle(GetMapName(mapId));
			popup.SetWeaponType(UserData.Instance().GetWeapon());
			// The number after "USE" is the current energy pool, and the reward is
			// Control.moneyReward, which Start set to 0.
			popup.SetPopup("KILL ALL ZOMBIES IN " + GetMapName(mapId) + " WITH " + weapon + ". USE " + energy + " ENERGY. REWARD " + Control.moneyReward + " G");
		}
	}
	
	public virtual void HidePopUp() {
		if(popup != null)
			popup.HidePopup();
	}
	
	public override void OnDestroy() {
		instance = null;
		EventManager.OnChangeState -= this.OnChangeState;
	}
	
	public virtual IEnumerator RegenEnergy() {
		// Stops once energy reaches the maximum; ChangeEnergy restarts it. Each second energyTime
		// drops by 1, and at 0 or below one point is added and the timer resets to 60.
		while(energy < energyMax) {
			yield return new WaitForSeconds(1);
			
			energyTime--;
			
			if(energyTime <= 0 && energy < energyMax) {
				energy++;
				energyTime = energyTimeMax;
			}
			
			SetEnergy(energy);
		}
	}
	
	public virtual void SetEnergy(int amount) {
		// Shows the current amount, the cap and the seconds left until the next point.
		txtEnergy.text = "Energy " + amount + "/" + energyMax + ": " + energyTime;
	}
	
	/// <summary>
	/// A negative amount spends energy, and the value is not clamped. Restarting the coroutine
	/// resumes regeneration when spending drops energy below the cap.
	/// </summary>
	public virtual void ChangeEnergy(int amount) {
		energy += amount;
		
		StopCoroutine("RegenEnergy");
		
		SetEnergy(energy);
		
		UserData.Instance().SaveEnergyData();
		
		StartCoroutine("RegenEnergy");
	}
	
	public virtual string GetMapName(int id) {
		switch(id) {
			case 0: return "STADIUM";
			case 1: return "PORT";
			case 2: return "FUNPARK";
			case 3: return "COLLOSIUM";
			case 4: return "CHINATOWN";
			case 5: return "PRISON";
			case 6: return "AIRPORT";
			case 7: return "NEWCITY";
			default: return "NULL";
		}
	}
	
	public virtual void SetCooldown(){
		UserData.Instance().LoadCooldownData();
		UserData.Instance().LoadEnergyData();
	}

	/// <summary>
	/// Breaks seconds into days, hours, minutes and seconds; 90061 gives 01d:01h:01m:01s. With
	/// autoFormat, leading zero units are dropped, so 125 gives "02m:05s".
	/// </summary>
	public virtual string ToTimeFormat(int second, bool autoFormat) {
		int days;
		int hours;
		int minutes;
		int seconds;
		
		days = second / (24 * 3600);
		 
	    second = second % (24 * 3600);
	    hours = second / 3600;
	 
	    second = second % 3600;
	    minutes = second / 60;
	 
	    second = second % 60;
	    seconds = second;
	    
		string timeText = null;
		
		if(!autoFormat) {
			timeText = string.Format("{0:00}d:{1:00}h:{2:00}m:{3:00}s", days, hours, minutes, seconds);
		} else {
			if(days > 0)
				timeText = string.Format("{0:00}d:{1:00}h:{2:00}m:{3:00}s", days, hours, minutes, seconds);
			else if(hours > 0)
				timeText = string.Format("{0:00}h:{1:00}m:{2:00}s", hours, minutes, seconds);
			else if(minutes > 0)
				timeText = string.Format("{0:00}m:{1:00}s", minutes, seconds);
			else
				timeText = string.Format("{0:00}s", seconds);
		}
		
		return timeText;
	}
}
