/*
 * Shows the popup for a single map. WorldMapNotification fills it in through the Set methods.
 * Update mirrors the chosen map's cooldown every frame, and SetCooldown enables the start button
 * only once that cooldown reaches 0. StartTabbed spends energy, stores the cooldowns, hides the
 * world map and sets up gameplay for the chosen weapon.
 */
using UnityEngine;

public class WorldMapPopup : VALVIVEXMenu {
	public fgSpriteTextMesh txtDescription;
	public fgSpriteTextMesh txtTitle;
	public fgSpriteTextMesh txtDifficulty;
	public fgSpriteTextMesh txtTimeLeft;
	public fgSpriteTextMesh txtWeapon;
	
	public Scroll scroll;
	
	public VALVIVEXMenuItem btnButton;
	public VALVIVEXMenuItem[] btnMenu;
	
	public int popupType;
	
	public int difficulty;
	public string description;
	
	public GameState weaponType;
	
	public int mapId;
	
	private int energyCost = 5;
	/// <summary>
	/// Starts at a value that real cooldowns are unlikely to match, so the first SetCooldown call
	/// updates the text and the button.
	/// </summary>
	private int thisCooldown = 9999999;
	private int cooldownRate = 30;
	
	public GameMode gameMode;
	
	public virtual void Update() {
		// mapId indexes mapCooldown, so it must be between 0 and 7.
		SetCooldown(WorldMapNotification.mapCooldown[mapId]);
	}
	
	public virtual void ExitPopupTabbed() {
		ActivateButton();
		HidePopup();
	}
	
	public virtual void StartTabbed() {
		// Needs at least 5 energy. It spends the energy, sets the general cooldown to 30 and the
		// map cooldown from UserData, and saves the cooldown data.
		if(WorldMapNotification.energy >= energyCost) {
			WorldMapNotification.playMapId = mapId;
			WorldMapNotification.instance.ChangeEnergy(-energyCost);
			HidePopup();
			WorldMapNotification.instance.cooldown = cooldownRate;
			WorldMapNotification.mapCooldown[mapId] = UserData.Instance().GetCooldown();
			UserData.Instance().SaveCooldownData();
			// Deactivating the world map object stops its Countdown and RegenEnergy coroutines.
			WorldMapNotification.instance.gameObject.SetActiveRecursively(false);
			
			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[22];
			SoundBank.soundBank.audioSource.Play();
			
			Control.gameState = "PLAY";

            int life = Control.startLife + UserData.Instance().GetHeart();
 			GameSceneControl.Instance().SetLife(life);
			GameSceneControl.Instance().AddNextScene(mapId);
			
			Instantiate(Resources.Load("GUI/GUICountdown"));
            
             IngameMenuNotification.instance.OnAppear();
            
            CannonSpawn.gameMode = gameMode;
            Control.gameMode = gameMode;
            
            CannonSpawn.instance.myInit();
            
            CannonSpawn.instance.StartCoroutine ( CannonSpawn.instance.CreateBoss("EnemyBoss_01") );
			
			Control.ChangeState(weaponType);
			Debug.Log("gameState :" + Control.state);
			
			// Spawns a manager for four of the weapon states; any other state spawns none.
			switch(Control.state) {
				case GameState.BALL : Instantiate(Resources.Load("Manager/SoccerManager")); break;
				case GameState.DODGEBALL : Instantiate(Resources.Load("Manager/DodgeBallManager")); break;
				case GameState.BOW : Instantiate(Resources.Load("Manager/BowManager")); break;
				case GameState.KENDO : Instantiate(Resources.Load("Manager/KendoManager")); break;
				default : break;
			}
			
			MoveCam.instance.InitCamPos();
		}
	}
	
	public virtual void ShowPopup() {
		this.gameObject.SetActiveRecursively(true);
		scroll.enabled = false;
		
		// At first the popup shows the general cooldown; Update then replaces it with this map's
		// cooldown.
		SetCooldown(WorldMapNotification.instance.cooldown);
		
		Control.sceneId = 0;
	}
	
	public virtual void HidePopup() {
		this.gameObject.SetActiveRecursively(false);
		scroll.enabled = true;
	}
	
	public virtual void SetPopup(string str) {
		description = str;
		txtDescription.Text = description;
	}

    public virtual void SetTitle(string str) {
    	txtTitle.Text = str;
	}
    
    public virtual void SetDifficulty(int diff) {
    	switch(diff) {
    		case 0 : gameMode = GameMode.NORMAL; break;
    		case 1 : gameMode = GameMode.HARD; break;
    		case 2 : gameMode = GameMode.HELL; break;
			// An unknown value keeps the previous gameMode.
			default : break;
    	}
    	
    	txtDifficulty.Text = gameMode.ToString();
	}
    
    public virtual void SetCooldown(int cooldown) {
    	bool isActive = true;
    	
    	// Acts only when the value changes. A value of 0 or below clears the text and activates
    	// the button. A positive value shows the formatted time and deactivates the button.
    	if(thisCooldown != cooldown) {
    		thisCooldown = cooldown;
    		if(thisCooldown <= 0) {
    			txtTimeLeft.Text = string.Empty;
    			
    			if(btnButton.buttonActive != isActive)
    				btnButton.ActivateButton();
    		} else {
    			txtTimeLeft.Text = "Time " + WorldMapNotification.instance.ToTimeFormat(thisCooldown, true);
    		
    			if(btnButton.buttonActive)
    				btnButton.DeactivateButton();
    		}
    	}
    }
    
    public virtual void SetWeaponType(GameState state) {
    	weaponType = state;
    	
    	txtWeapon.Text = weaponType.ToString();
	}
    
    public virtual void SetMapId(int id) {
    	mapId = id;
	}
	
	public virtual void ActivateButton() {
		foreach(VALVIVEXMenuItem button in btnMenu) {
			button.ActivateButton();
		}
	}
}
