/*
 * Keeps one player's progress for a Unity game: coins, upgrade levels, item and cross counts,
 * style and difficulty unlocks, one-time flags, energy, map cooldowns and mission levels. Most of
 * this is stored as separate PlayerPrefs integer keys, written through by each setter or purchase
 * method. Mission and objective settings come from plist XML text assets, which Load parses into
 * the shared data table. Awake parses the user file, takes ballData and the objective arrays from
 * it, and reads the upgrade levels from PlayerPrefs. The upgrade methods share one flow: check the
 * cap, get a price, compare it with coins, deduct, raise the level, persist it and test the
 * all-maxed achievement.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using System.Collections;
using System.Xml;
using Runtime = Boo.Lang.Runtime;

[Serializable]
public class UserData : MonoBehaviour
{
	/// <summary>
	/// Replaced as a whole by each successful Load. Fields copied out of it earlier, such as
	/// ballData or the objective arrays, keep their references to the tables they were taken from.
	/// </summary>
	public Hashtable data = new Hashtable();
	/// <summary>
	/// LoadAllWord assigns a new array to this field, so the initial 20 slots are discarded rather
	/// than filled.
	/// </summary>
	public string[] allWord = new string[20];
	/// <summary>
	/// Multiplies the score in GetScoreMultiplier. SaveObjective stores it as an int, so 2.7 is
	/// saved and reloaded as 2.
	/// </summary>
	public float objectiveLevel;
	/// <summary>
	/// Taken from the objective table's "CLEAR" entry in Awake. SaveObjective and LoadObjective
	/// index 0 to 2, so it needs at least three entries.
	/// </summary>
	public bool[] isClearObjective;
	/// <summary>
	/// Taken from "PROCESS" in Awake. ResetObjective walks isClearObjective's length over this
	/// array too, so it must be at least as long.
	/// </summary>
	public int[] objectiveProcess;
	/// <summary>
	/// Kept only in memory; UnlockStyle sets it and also writes a STYLEUNLOCKnn key. GetUnlockBall
	/// reads BALLSTYLEUNLOCKnn keys, not this array.
	/// </summary>
	public bool[] styleUnlocked = new bool[100];
	/// <summary>
	/// Set by UnlockShield, but no method shown writes it to PlayerPrefs. Persisted shield-style
	/// unlocks use the SHIELDSTYLEUNLOCKnn keys instead.
	/// </summary>
	public bool[] shieldUnlocked = new bool[9];
	/// <summary>
	/// Filled from the plist in Awake. Entries 1 and 2 are then forced to false there.
	/// </summary>
	public bool[] difficultyUnLocked;
	/// <summary>
	/// -1 means nothing is equipped. GetUnlockBall and GetUnlockShield report -1 as unlocked.
	/// </summary>
	public int ballStyle = -1;
	public int shieldStyle = -1;
	/// <summary>
	/// Heart, shield and power levels are persisted by Save. Delay, ammo and slot levels have their
	/// own Save*Data methods.
	/// </summary>
	public int heartLevel;
	public int shieldLevel;
	public int delayLevel;
	public int powerLevel;
	public int powerSlot;
	public int ammoLevel;
	/// <summary>
	/// Maps each BallType name to a table keyed by BALLUPGRADETYPEKEY names. It mirrors the
	/// "TYPE_KEY" PlayerPrefs ints but is not the source that GetBallData reads.
	/// </summary>
	public Hashtable ballData = new Hashtable();
	public int energyData;
	/// <summary>
	/// Changed only by the purchase and add methods of this class and persisted by SaveCoins under
	/// "COIN". LoadCoinsData must run before any purchase, or the balance starts at 0.
	/// </summary>
	private int coins;
	private bool isCoin2X;
	private string key = "UserData";
	public int selectLevel;
	public int itemBomb;
	public int itemAcid;
	public int itemThunder;
	public int itemSlow;
	public int itemHeal;
	public int iapCross;
	public string stage;
	public string description;
	public string title;
	public GameState weapon;
	public int difficulty;
	public int energy;
	public int reward;
	public int cooldown;
	public string spawnPattern;
	public string defaultPattern;
	public int[] missionCooldown = new int[8];
	public int[] missionLevel = new int[8];
	[NonSerialized]
	private static string FileName = "user";
	[NonSerialized]
	private static string xmlFile = PropertyListSerializer.FilePath() + FileName;
	[NonSerialized]
	public static string[] OBJECTIVEKEY = new string[]{"OBJECTIVE00", "OBJECTIVE01", "OBJECTIVE02"};
	/// <summary>
	/// Bounds the scan in UnlockBallStyle that decides the all-balls achievement. Indices 0 to 24
	/// must all be unlocked.
	/// </summary>
	public int ballStyleCount = 25;
	/// <summary>
	/// Same bound for the shield scan in UnlockShieldStyle, covering indices 0 to 14.
	/// </summary>
	public int sheildStyleCount = 15;
	[NonSerialized]
	public static string[] BallTypeStr = new string[]{"ALL", "NORMAL", "CANNON", "ICE", "PUSH", "THUNDER", "SHOTGUN", "ACID"};
	/// <summary>
	/// Filled by ReadPattern with one int for each two-character chunk of the pattern string.
	/// </summary>
	public ArrayList patternData = new ArrayList();
	/// <summary>
	/// Holds DateTime.Now.ToString() in the current culture, and GetTimePass reads it back with
	/// DateTime.Parse. Both steps therefore depend on the same culture settings.
	/// </summary>
	public string lastDateTime;
	/// <summary>
	/// The caps below bound the Upgrade* methods and CheckSuperManAchievement. GetShield clamps to
	/// a literal 5, so changing MaxShieldLevel does not change that clamp.
	/// </summary>
	private int MaxHeartLevel = 5;
	private int MaxPowerSlot = 4;
	private int MaxPowerLevel = 5;
	private int MaxShieldLevel = 5;
	private int MaxDelayLevel = 5;
	private int MaxAmmoLevel = 5;
	/// <summary>
	/// Cached copies of five one-time flags. LoadClickedData fills them, and each setter writes the
	/// matching key at once.
	/// </summary>
	private bool facebookClicked;
	private bool twitterClicked;
	private bool bulkFacebookClicked;
	private bool bulkTwitterClicked;
	private bool rateGameClicked;
	[NonSerialized]
	public static UserData instance;
	
	/// <summary>
	/// Returns the component assigned in Awake. If none is set, it builds one with new and caches
	/// it. The null test uses Unity's overloaded equality, so a destroyed component also counts as
	/// null.
	/// </summary>
	public static UserData Instance()
	{
		if (UserData.instance == null)
			UserData.instance = new UserData();
		return UserData.instance;
	}
	
	public virtual void SetIsPlayerPurchaseIAP(bool _bool)
	{
		this.SetBooleanKey("ISPLAYERBUYIAP", _bool);
	}
	
	/// <summary>
	/// The first read of a missing key stores false through GetBooleanKey, so the key exists after
	/// this call.
	/// </summary>
	public virtual bool GetIsPlayerPurchaseIAP()
	{
		return this.GetBooleanKey("ISPLAYERBUYIAP", false);
	}
	
	/// <summary>
	/// Each missing key is written with false as it is read, so all five keys exist after the first
	/// call.
	/// </summary>
	public virtual void LoadClickedData()
	{
		this.facebookClicked = this.GetBooleanKey("FACEBOOKCLICKED", false);
		this.twitterClicked = this.GetBooleanKey("TWITTERCLICKED", false);
		this.bulkFacebookClicked = this.GetBooleanKey("BULKFACEBOOKCLICKED", false);
		this.bulkTwitterClicked = this.GetBooleanKey("BULKTWITTERCLICKED", false);
		this.rateGameClicked = this.GetBooleanKey("RATEGAMECLICKED", false);
	}
	
	/// <summary>
	/// The setters already write their keys, so this rewrites values that are normally already
	/// stored.
	/// </summary>
	public virtual void SaveClickedData()
	{
		this.SetBooleanKey("FACEBOOKCLICKED", this.facebookClicked);
		this.SetBooleanKey("TWITTERCLICKED", this.twitterClicked);
		this.SetBooleanKey("BULKFACEBOOKCLICKED", this.bulkFacebookClicked);
		this.SetBooleanKey("BULKTWITTERCLICKED", this.bulkTwitterClicked);
		this.SetBooleanKey("RATEGAMECLICKED", this.rateGameClicked);
	}
	
	public virtual bool GetFacebookClicked()
	{
		return this.facebookClicked;
	}
	
	public virtual bool GetBulkFacebookClicked()
	{
		return this.bulkFacebookClicked;
	}
	
	/// <summary>
	/// The cache and the stored key change together, so the getter and the next LoadClickedData
	/// agree.
	/// </summary>
	public virtual void SetFacebookClicked(bool clicked)
	{
		this.facebookClicked = clicked;
		this.SetBooleanKey("FACEBOOKCLICKED", clicked);
	}
	
	public virtual void SetBulkFacebookClicked(bool clicked)
	{
		this.bulkFacebookClicked = clicked;
		this.SetBooleanKey("BULKFACEBOOKCLICKED", clicked);
	}
	
	public virtual bool GetTwitterClicked()
	{
		return this.twitterClicked;
	}
	
	public virtual bool GetBulkTwitterClicked()
	{
		return this.bulkTwitterClicked;
	}
	
	public virtual void SetTwitterClicked(bool clicked)
	{
		this.twitterClicked = clicked;
		this.SetBooleanKey("TWITTERCLICKED", clicked);
	}
	
	public virtual void SetBulkTwitterClicked(bool clicked)
	{
		this.bulkTwitterClicked = clicked;
		this.SetBooleanKey("BULKTWITTERCLICKED", clicked);
	}
	
	public virtual bool GetRateGameClicked()
	{
		return this.rateGameClicked;
	}
	
	public virtual void SetRateGameClicked(bool clicked)
	{
		this.rateGameClicked = clicked;
		this.SetBooleanKey("RATEGAMECLICKED", clicked);
	}
	
	/// <summary>
	/// Reads "WORD" from whichever plist was loaded last and coerces it to string[] through the Boo
	/// runtime when it is not one already.
	/// </summary>
	public virtual void LoadAllWord()
	{
		object entry;
		this.allWord = (string[])(((entry = this.data["WORD"]) is string[]) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(string[]))) ;
	}
	
	/// <summary>
	/// Reads PlayerPrefs through LoadUpgradeBall, not the in-memory ballData table.
	/// </summary>
	public virtual int GetBallData(BallType ballType, BALLUPGRADETYPEKEY ballKey)
	{
		return this.LoadUpgradeBall(ballType, ballKey);
	}
	
	public virtual void UnlockBall(BallType ballType)
	{
		// Any other value logs no event but still reaches the unlock steps below.
		switch (ballType)
		{
		case BallType.CANNON:
			FlurryBinding.logEvent("ON_SHOP_BALLUP_CANNONACTIV", false);
			break;
		
		case BallType.ICE:
			FlurryBinding.logEvent("ON_SHOP_BALLUP_ICEACTIV", false);
			break;
		
		case BallType.PUSH:
			FlurryBinding.logEvent("ON_SHOP_BALLUP_BOUNCEACTIV", false);
			break;
		
		case BallType.THUNDER:
			FlurryBinding.logEvent("ON_SHOP_BALLUP_THUNDERACTIV", false);
			break;
		
		case BallType.SHOTGUN:
			FlurryBinding.logEvent("ON_SHOP_BALLUP_SHOTGUNACTIV", false);
			break;
		
		case BallType.ACID:
			FlurryBinding.logEvent("ON_SHOP_BALLUP_POISONACTIV", false);
			break;
		
		}
		// ballData is keyed by enum names, for example "CANNON" mapping to a table whose "UNLOCK"
		// entry becomes 1; it is saved too, where GetBallData reads it.
		Hashtable hashtable = (Hashtable) this.ballData[Enum.GetName(typeof(BallType), ballType)] ;
		hashtable[Enum.GetName(typeof(BALLUPGRADETYPEKEY), BALLUPGRADETYPEKEY.UNLOCK)] = 1;
		// Stores, for example, "CANNON_UNLOCK" = 1 in PlayerPrefs.
		this.SaveUpgradeBall(ballType, BALLUPGRADETYPEKEY.UNLOCK, 1);
	}
	
	/// <summary>
	/// Ball upgrades stop at level 4. The price comes from the next level, level + 1. The ballKey
	/// value is cast straight to BUYUPGRADETYPE, so the two enums must keep matching numeric
	/// values.
	/// </summary>
	public virtual void UpgradeBall(BallType ballType, BALLUPGRADETYPEKEY ballKey)
	{
		// Read from PlayerPrefs, so the cap and price follow the stored value even if ballData
		// differs.
		int level = this.LoadUpgradeBall(ballType, ballKey);
		// The price is fetched before the cap test, so it is looked up even when the upgrade is
		// refused.
		int price = ObjectiveControl.Instance().GetUpGradeCost((BUYUPGRADETYPE) ballKey, level + 1);
		if (level < 4)
		{
			if (this.coins >= price)
			{
				// The event name depends on type and key. Any key other than AREA or TIME logs
				// that type's activation event.
				switch (ballType)
				{
				case BallType.CANNON:
					if (ballKey == BALLUPGRADETYPEKEY.AREA)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_CANNONRAD", false);
					}
					else if (ballKey == BALLUPGRADETYPEKEY.TIME)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_CANNONDUR", false);
					}
					else
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_CANNONACTIV", false);
					}
					break;
				
				case BallType.ICE:
					if (ballKey == BALLUPGRADETYPEKEY.AREA)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_ICERAD", false);
					}
					else if (ballKey == BALLUPGRADETYPEKEY.TIME)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_ICEDUR", false);
					}
					else
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_ICEACTIV", false);
					}
					break;
				
				case BallType.PUSH:
					if (ballKey == BALLUPGRADETYPEKEY.AREA)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_BOUNCERAD", false);
					}
					else if (ballKey == BALLUPGRADETYPEKEY.TIME)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_BOUNCEDUR", false);
					}
					else
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_BOUNCEACTIV", false);
					}
					break;
				
				case BallType.THUNDER:
					if (ballKey == BALLUPGRADETYPEKEY.AREA)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_THUNDERRAD", false);
					}
					else if (ballKey == BALLUPGRADETYPEKEY.TIME)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_THUNDERDUR", false);
					}
					else
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_THUNDERACTIV", false);
					}
					break;
				
				case BallType.SHOTGUN:
					if (ballKey == BALLUPGRADETYPEKEY.AREA)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_SHOTGUNRAD", false);
					}
					else if (ballKey == BALLUPGRADETYPEKEY.TIME)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_SHOTGUNDUR", false);
					}
					else
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_SHOTGUNACTIV", false);
					}
					break;
				
				case BallType.ACID:
					if (ballKey == BALLUPGRADETYPEKEY.AREA)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_POISONRAD", false);
					}
					else if (ballKey == BALLUPGRADETYPEKEY.TIME)
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_POISONDUR", false);
					}
					else
					{
						FlurryBinding.logEvent("ON_SHOP_BALLUP_POISONACTIV", false);
					}
					break;
				
				}
				// The clip at index 35 plays on each successful purchase path in this class, and
				// index 36 on each refused one.
				this.coins -= price;
				Hashtable hashtable = (Hashtable) this.ballData[Enum.GetName(typeof(BallType), ballType)] ;
				hashtable[Enum.GetName(typeof(BALLUPGRADETYPEKEY), ballKey)] = level + 1;
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
				MainAudioSource.mainAudioSource.Play();
				this.SaveCoins();
				this.SaveUpgradeBall(ballType, ballKey, ++level);
				// Save writes only the heart, shield and power keys; the ball level was already
				// stored on the line above.
				this.Save();
				UnityEngine.Debug.Log("Upgrade Type : " + ballType + " as " + ((Hashtable) this.ballData[Enum.GetName(typeof(BallType), ballType)] )[Enum.GetName(typeof(BALLUPGRADETYPEKEY), ballKey)])  ;
			}
			else
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
				MainAudioSource.mainAudioSource.Play();
				UnityEngine.Debug.Log("Not have enough coins");
			}
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
			UnityEngine.Debug.Log("Upgrade Full");
		}
	}
	
	/// <summary>
	/// The key is "&lt;BallType name&gt;_&lt;key name&gt;", for example "THUNDER_TIME". A missing
	/// key reads as 0.
	/// </summary>
	public virtual int LoadUpgradeBall(BallType ballType, BALLUPGRADETYPEKEY ballKey)
	{
		return PlayerPrefs.GetInt(Enum.GetName(typeof(BallType), ballType) + "_" + Enum.GetName(typeof(BALLUPGRADETYPEKEY), ballKey), 0);
	}
	
	public virtual void SaveUpgradeBall(BallType ballType, BALLUPGRADETYPEKEY ballKey, int _value)
	{
		PlayerPrefs.SetInt(Enum.GetName(typeof(BallType), ballType) + "_" + Enum.GetName(typeof(BALLUPGRADETYPEKEY), ballKey), _value);
		UnityEngine.Debug.LogWarning(string.Empty + Enum.GetName(typeof(BallType), ballType) + "_" + Enum.GetName(typeof(BALLUPGRADETYPEKEY), ballKey) + " = " + _value)  ;
	}
	
	/// <summary>
	/// Example: heartLevel 2 is priced with GetUpGradeCost(HEART, 3). On success the level becomes
	/// 3 and Save stores it under HEARTLEVEL.
	/// </summary>
	public virtual void UpgradeHeart()
	{
		if (this.heartLevel < this.MaxHeartLevel)
		{
			int price = ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.HEART, this.heartLevel + 1);
			if (this.coins >= price)
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
				MainAudioSource.mainAudioSource.Play();
				this.coins -= price;
				this.heartLevel++;
				this.SaveCoins();
				this.Save();
				// GetHeart reads HEARTLEVEL, which Save wrote on the line above. Reversing these
				// two steps would report the old level.
				Control.life = (int) this.GetHeart();
				// The displayed life is the base life plus the stored heart level.
				GameSceneControl.Instance().SetLife(Control.startLife + this.GetHeart());
				this.CheckSuperManAchievement();
			}
			else
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
				MainAudioSource.mainAudioSource.Play();
			}
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Returns the stored value rather than heartLevel. The two agree only after Save has run.
	/// </summary>
	public virtual int GetHeart()
	{
		return PlayerPrefs.GetInt("HEARTLEVEL", 0);
	}
	
	public virtual void UpgradeShield()
	{
		if (this.shieldLevel < this.MaxShieldLevel)
		{
			int price = ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.SHIELD, this.shieldLevel + 1);
			if (this.coins >= price)
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
				MainAudioSource.mainAudioSource.Play();
				this.coins -= price;
				this.shieldLevel++;
				this.SaveCoins();
				this.Save();
				this.CheckSuperManAchievement();
			}
			else
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
				MainAudioSource.mainAudioSource.Play();
			}
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Persisted twice: SavePowerSlotData writes POWERSLOT, and Save writes the other levels.
	/// </summary>
	public virtual void UpgradePowerSlot()
	{
		if (this.powerSlot < this.MaxPowerSlot)
		{
			int price = ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.POWERSLOT, this.powerSlot + 1);
			if (this.coins >= price)
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
				MainAudioSource.mainAudioSource.Play();
				this.coins -= price;
				this.powerSlot++;
				this.SavePowerSlotData();
				this.SaveCoins();
				this.Save();
				this.CheckSuperManAchievement();
			}
			else
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
				MainAudioSource.mainAudioSource.Play();
			}
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	
	public virtual void UpgradeAmmo()
	{
		if (this.ammoLevel < this.MaxAmmoLevel)
		{
			int price = ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.AMMO, this.ammoLevel + 1);
			if (this.coins >= price)
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
				MainAudioSource.mainAudioSource.Play();
				this.coins -= price;
				this.ammoLevel++;
				this.SaveAmmoData();
				this.SaveCoins();
				this.Save();
				this.CheckSuperManAchievement();
			}
			else
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
				MainAudioSource.mainAudioSource.Play();
			}
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	
	public virtual void UpgradePower()
	{
		if (this.powerLevel < this.MaxPowerLevel)
		{
			int price = ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.POWER, this.powerLevel + 1);
			if (this.coins >= price)
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
				MainAudioSource.mainAudioSource.Play();
				this.coins -= price;
				this.powerLevel++;
				// The power level reaches PlayerPrefs through Save below, under POWERLEVEL.
				this.SavePower(BUYUPGRADETYPE.POWER, this.powerLevel);
				this.SaveCoins();
				this.Save();
				this.CheckSuperManAchievement();
			}
			else
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
				MainAudioSource.mainAudioSource.Play();
			}
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	public virtual void SavePower(BUYUPGRADETYPE type, int level)
	{
	}
	
	/// <summary>
	/// Indexed by the current level, giving the price of the next step: 0 gives 500 and 4 gives
	/// 16000. Level 5 or above returns 0, but UpgradeDelay stops at MaxDelayLevel first.
	/// </summary>
	public virtual int GetDelayCost(int _level)
	{
		switch (_level)
		{
		case 0:
			return 500;
		
		case 1:
			return 2000;
		
		case 2:
			return 4000;
		
		case 3:
			return 8000;
		
		case 4:
			return 16000;
		
		default:
			return 0;
		
		}
	}
	/// <summary>
	/// Maps a ball style index to its price; an index outside 0 to 14 returns 0.
	/// </summary>
	public virtual int GetBallDecCost(int _index)
	{
		switch (_index)
		{
		case 0:
			return 1000;
		
		case 1:
			return 2000;
		
		case 2:
			return 5000;
		
		case 3:
			return 4000;
		
		case 4:
			return 10000;
		
		case 5:
			return 7500;
		
		case 6:
			return 12500;
		
		case 7:
			return 15000;
		
		case 8:
			return 175000;
		
		case 9:
			return 20000;
		
		case 10:
			return 25000;
		
		case 11:
			return 40000;
		
		case 12:
			return 100000;
		
		case 13:
			return 30000;
		
		case 14:
			return 150000;
		
		default:
			return 0;
		
		}
	}
	/// <summary>
	/// Maps a shield style index to its price; an index outside 0 to 14 returns 0.
	/// </summary>
	public virtual int GetShieldDecCost(int _index)
	{
		switch (_index)
		{
		case 0:
			return 1000;
		
		case 1:
			return 2000;
		
		case 2:
			return 2500;
		
		case 3:
			return 5000;
		
		case 4:
			return 7000;
		
		case 5:
			return 10000;
		
		case 6:
			return 12500;
		
		case 7:
			return 15000;
		
		case 8:
			return 175000;
		
		case 9:
			return 20000;
		
		case 10:
			return 25000;
		
		case 11:
			return 50000;
		
		case 12:
			return 75000;
		
		case 13:
			return 75000;
		
		case 14:
			return 100000;
		
		default:
			return 0;
		
		}
	}
	/// <summary>
	/// The two UnlockActivate overloads use their own literal 2500 rather than calling this, so
	/// changing one does not change the others.
	/// </summary>
	public virtual int GetBallActivatePrice()
	{
		return 2500;
	}
	
	/// <summary>
	/// Prices come from GetDelayCost here, not from ObjectiveControl. Example: delayLevel 0 costs
	/// 500 and becomes 1, stored by SaveDelayData.
	/// </summary>
	public virtual void UpgradeDelay()
	{
		UnityEngine.Debug.Log("UpgradeDlay");
		if (this.delayLevel < this.MaxDelayLevel)
		{
			int price = this.GetDelayCost(this.delayLevel);
			if (this.coins >= price)
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
				MainAudioSource.mainAudioSource.Play();
				this.coins -= price;
				this.delayLevel++;
				this.SaveCoins();
				this.Save();
				this.SaveDelayData();
				this.CheckSuperManAchievement();
			}
			else
			{
				MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
				MainAudioSource.mainAudioSource.Play();
			}
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Repeat calls do nothing. indexBall must be between 0 and 99, and 7 writes "STYLEUNLOCK07".
	/// SaveCoins rewrites coins, which this method does not change.
	/// </summary>
	public virtual void UnlockStyle(int indexBall)
	{
		if (!this.styleUnlocked[indexBall])
		{
			this.styleUnlocked[indexBall] = true;
			PlayerPrefs.SetInt("STYLEUNLOCK" + string.Format("{0:00}", indexBall), 1);
			UnityEngine.Debug.Log("STYLEUNLOCK" + string.Format("{0:00}", indexBall))  ;
			this.Save();
			this.SaveCoins();
		}
	}
	
	/// <summary>
	/// LoadUnlockDifficulty or Awake must have filled the array first, or this throws.
	/// </summary>
	public virtual bool GetUnlockDifficulty(int id)
	{
		return this.difficultyUnLocked[id];
	}
	
	public virtual void UnlockDifficulty(int id)
	{
		this.difficultyUnLocked[id] = true;
		this.SaveUnlockDifficulty();
	}
	
	/// <summary>
	/// A missing key unlocks difficulty 0 by default and leaves 1 and 2 locked.
	/// </summary>
	public virtual void LoadUnlockDifficulty()
	{
		int stored = PlayerPrefs.GetInt("UNLOCKDIFFICULTY00", 1);
		this.difficultyUnLocked[0] = this.IntToBool(stored);
		stored = PlayerPrefs.GetInt("UNLOCKDIFFICULTY01", 0);
		this.difficultyUnLocked[1] = this.IntToBool(stored);
		stored = PlayerPrefs.GetInt("UNLOCKDIFFICULTY02", 0);
		this.difficultyUnLocked[2] = this.IntToBool(stored);
	}
	
	public virtual void SaveUnlockDifficulty()
	{
		PlayerPrefs.SetInt("UNLOCKDIFFICULTY00", this.BoolToInt(this.difficultyUnLocked[0]));
		PlayerPrefs.SetInt("UNLOCKDIFFICULTY01", this.BoolToInt(this.difficultyUnLocked[1]));
		PlayerPrefs.SetInt("UNLOCKDIFFICULTY02", this.BoolToInt(this.difficultyUnLocked[2]));
	}
	
	/// <summary>
	/// Returns the new count with no lower bound, so 0 becomes -1. It does not persist;
	/// SaveItemData must run afterwards to keep the change.
	/// </summary>
	public virtual int UseItem(ITEM item)
	{
		switch (item)
		{
		case ITEM.HEAL:
			return --this.itemHeal;
		
		case ITEM.ACID:
			return --this.itemAcid;
		
		case ITEM.BOMB:
			return --this.itemBomb;
		
		case ITEM.SLOW:
			return --this.itemSlow;
		
		case ITEM.THUNDER:
			return --this.itemThunder;
		
		default:
			return 0;
		
		}
	}
	
	/// <summary>
	/// Unlike UseItem, this writes CROSS at once.
	/// </summary>
	public virtual void UseCross()
	{
		this.iapCross--;
		this.UpdateCrossData();
	}
	
	public virtual void UseCross(int amount)
	{
		this.iapCross -= amount;
		this.UpdateCrossData();
	}
	
	/// <summary>
	/// An unrecognised item changes no count, but all five counts are still saved and the slot
	/// display refreshed when it exists.
	/// </summary>
	public virtual void AddItem(ITEM item, int amount)
	{
		switch (item)
		{
		case ITEM.HEAL:
			this.itemHeal += amount;
			break;
		
		case ITEM.ACID:
			this.itemAcid += amount;
			break;
		
		case ITEM.BOMB:
			this.itemBomb += amount;
			break;
		
		case ITEM.SLOW:
			this.itemSlow += amount;
			break;
		
		case ITEM.THUNDER:
			this.itemThunder += amount;
			break;
		
		}
		this.SaveItemData();
		if (ItemSlotNotification.instance != null)
		{
			ItemSlotNotification.instance.UpdateitemCount();
		}
	}
	
	public virtual void AddCross(int amount)
	{
		this.iapCross += amount;
		this.UpdateCrossData();
	}
	
	/// <summary>
	/// SaveCoins runs on both branches. On success, AddItem has already saved the item counts.
	/// </summary>
	public virtual void BuyItem(ITEM item, int _price)
	{
		if (this.coins >= _price)
		{
			this.coins -= _price;
			this.AddItem(item, 1);
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
			MainAudioSource.mainAudioSource.Play();
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
		this.SaveCoins();
	}
	
	public virtual int GetItem(ITEM item)
	{
		switch (item)
		{
		case ITEM.HEAL:
			return this.itemHeal;
		
		case ITEM.ACID:
			return this.itemAcid;
		
		case ITEM.BOMB:
			return this.itemBomb;
		
		case ITEM.SLOW:
			return this.itemSlow;
		
		case ITEM.THUNDER:
			return this.itemThunder;
		
		default:
			return 0;
		
		}
	}
	
	/// <summary>
	/// A missing key reads as 1, so the first run reports true. The result is also written to
	/// Control.tutorialMode.
	/// </summary>
	public virtual bool IsPlayFirstTime()
	{
		Control.tutorialMode = this.IntToBool(PlayerPrefs.GetInt("ISPLAYFIRSTTIME", 1));
		return Control.tutorialMode;
	}
	
	public virtual void SetPlayFirstTime()
	{
		PlayerPrefs.SetInt("ISPLAYFIRSTTIME", 0);
		Control.tutorialMode = false;
	}
	
	public virtual void LoadItemData()
	{
		this.itemBomb = PlayerPrefs.GetInt("BOMB", 0);
		this.itemAcid = PlayerPrefs.GetInt("ACID", 0);
		this.itemThunder = PlayerPrefs.GetInt("THUNDER", 0);
		this.itemSlow = PlayerPrefs.GetInt("SLOW", 0);
		this.itemHeal = PlayerPrefs.GetInt("HEAL", 0);
	}
	
	public virtual void SaveItemData()
	{
		PlayerPrefs.SetInt("BOMB", this.itemBomb);
		PlayerPrefs.SetInt("ACID", this.itemAcid);
		PlayerPrefs.SetInt("THUNDER", this.itemThunder);
		PlayerPrefs.SetInt("SLOW", this.itemSlow);
		PlayerPrefs.SetInt("HEAL", this.itemHeal);
	}
	
	/// <summary>
	/// Writes one value to all five keys without touching the fields. They differ from the stored
	/// values until LoadItemData runs.
	/// </summary>
	public virtual void SaveItemData(int i)
	{
		PlayerPrefs.SetInt("BOMB", i);
		PlayerPrefs.SetInt("ACID", i);
		PlayerPrefs.SetInt("THUNDER", i);
		PlayerPrefs.SetInt("SLOW", i);
		PlayerPrefs.SetInt("HEAL", i);
	}
	
	public virtual void LoadCrossData()
	{
		this.iapCross = PlayerPrefs.GetInt("CROSS", (int) 0);
	}
	
	public virtual int GetCross()
	{
		return this.iapCross;
	}
	
	public virtual void UpdateCrossData()
	{
		PlayerPrefs.SetInt("CROSS", this.iapCross);
	}
	
	/// <summary>
	/// Only exactly 1 maps to true, so a stored 2 reads false here. GetBooleanKey treats any
	/// nonzero value as true.
	/// </summary>
	public virtual bool IntToBool(int i)
	{
		switch (i)
		{
		case 0:
			return false;
		
		case 1:
			return true;
		
		default:
			return false;
		
		}
	}
	
	public virtual int BoolToInt(bool b)
	{
		if (b)
		{
			return (int) 1;
		}
		return (int) 0;
	}
	
	/// <summary>
	/// Save and SaveCoins do not write shieldUnlocked, so this flag lasts only for the session.
	/// </summary>
	public virtual void UnlockShield(int id)
	{
		if (!this.shieldUnlocked[id])
		{
			this.shieldUnlocked[id] = true;
			this.Save();
			this.SaveCoins();
		}
	}
	
	public virtual void EquipBall(int indexBall)
	{
		this.ballStyle = indexBall;
	}
	
	public virtual int GetEquipBall()
	{
		return this.ballStyle;
	}
	
	/// <summary>
	/// -1, the empty style, counts as unlocked. Otherwise 3 reads "BALLSTYLEUNLOCK03", defaulting
	/// to locked.
	/// </summary>
	public virtual bool GetUnlockBall(int indexBall)
	{
		if (indexBall != -1)
		{
			return this.IntToBool(PlayerPrefs.GetInt("BALLSTYLEUNLOCK" + string.Format("{0:00}", indexBall), 0));
		}
		return true;
	}
	
	public virtual void UnlockBallStyle(int indexBall)
	{
		PlayerPrefs.SetInt("BALLSTYLEUNLOCK" + string.Format("{0:00}", indexBall), 1);
		int index = 0;
		bool allUnlocked = true;
		// The step reads index i and then increments it. If style 5 is locked, the loop stops with
		// allUnlocked false after reading 5; if all are unlocked, the last value read is index 24.
		for (; (index < this.ballStyleCount) && (allUnlocked != false); allUnlocked = this.GetUnlockBall(index), ++index)
		{
		}
		if (allUnlocked)
		{
			VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.ALLBALL, 100f);
		}
	}
	
	public virtual void UnlockShieldStyle(int indexBall)
	{
		PlayerPrefs.SetInt("SHIELDSTYLEUNLOCK" + string.Format("{0:00}", indexBall), 1);
		int index = 0;
		bool allUnlocked = true;
		// Same scan as the ball loop, over shield indices 0 to sheildStyleCount - 1.
		for (; (index < this.sheildStyleCount) && (allUnlocked != false); allUnlocked = this.GetUnlockShield(index), ++index)
		{
		}
		if (allUnlocked)
		{
			VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.ALLSHIELD, 100f);
		}
	}
	
	public virtual void EquipShield(int id)
	{
		this.shieldStyle = id;
	}
	
	public virtual int GetEquipShield()
	{
		return this.shieldStyle;
	}
	
	public virtual bool GetUnlockShield(int id)
	{
		if (id != -1)
		{
			return this.IntToBool(PlayerPrefs.GetInt("SHIELDSTYLEUNLOCK" + string.Format("{0:00}", id), 0));
		}
		return true;
	}
	
	public virtual int GetDelayLevel()
	{
		return this.delayLevel;
	}
	
	/// <summary>
	/// Clamps the field itself to 5 but does not write the clamped value to PlayerPrefs.
	/// </summary>
	public virtual int GetShield()
	{
		if (this.shieldLevel > 5)
			this.shieldLevel = 5;
		return this.shieldLevel;
	}
	
	public virtual int GetAmmo()
	{
		return this.ammoLevel;
	}
	
	public virtual int GetCoins()
	{
		return this.coins;
	}
	
	/// <summary>
	/// The two coin keys are always written together, so the balance and the doubler flag stay in
	/// step.
	/// </summary>
	public virtual void SaveCoins()
	{
		PlayerPrefs.SetInt("COIN", this.coins);
		PlayerPrefs.SetInt("COIN2X", this.BoolToInt(this.isCoin2X));
	}
	
	public virtual void LoadCoinsData()
	{
		this.coins = PlayerPrefs.GetInt("COIN", (int) 0);
		this.isCoin2X = this.IntToBool(PlayerPrefs.GetInt("COIN2X", (int) 0));
	}
	
	/// <summary>
	/// Clamps the field to the cap in place; only the next Save stores the clamped value.
	/// </summary>
	public virtual int GetPower()
	{
		if (this.powerLevel > this.MaxPowerLevel)
		{
			this.powerLevel = this.MaxPowerLevel;
		}
		return this.powerLevel;
	}
	
	public virtual int GetPowerSlot()
	{
		return this.powerSlot;
	}
	
	/// <summary>
	/// A missing key gives -1, meaning nothing equipped.
	/// </summary>
	public virtual void LoadStyleData()
	{
		this.ballStyle = PlayerPrefs.GetInt("BALLSTYLE", -1);
		this.shieldStyle = PlayerPrefs.GetInt("SHIELDSTYLE", -1);
	}
	
	
	public virtual void SaveStyleData()
	{
		PlayerPrefs.SetInt("BALLSTYLE", this.ballStyle);
		PlayerPrefs.SetInt("SHIELDSTYLE", this.shieldStyle);
	}
	
	public virtual void LoadDelayData()
	{
		this.delayLevel = PlayerPrefs.GetInt("DELAYLEVEL", 0);
	}
	
	public virtual void SaveDelayData()
	{
		PlayerPrefs.SetInt("DELAYLEVEL", this.delayLevel);
	}
	
	public virtual void LoadAmmoData()
	{
		this.ammoLevel = PlayerPrefs.GetInt("AMMOLEVEL", 0);
	}
	
	public virtual void SaveAmmoData()
	{
		PlayerPrefs.SetInt("AMMOLEVEL", this.ammoLevel);
	}
	
	public virtual void LoadPowerSlotData()
	{
		this.powerSlot = PlayerPrefs.GetInt("POWERSLOT", 0);
	}
	
	public virtual void SavePowerSlotData()
	{
		PlayerPrefs.SetInt("POWERSLOT", this.powerSlot);
	}
	
	/// <summary>
	/// A positive amount feeds the four gain achievements. Zero or a negative amount feeds the
	/// spend ones with its magnitude. AddCoins(-300) adds 300 to each spend counter and lowers
	/// coins by 300, with no floor.
	/// </summary>
	public virtual void AddCoins(int addCoin)
	{
		if (addCoin > 0)
		{
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.GETACOIN, addCoin);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.GET2000COIN, addCoin);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.COIN1HOUND, addCoin);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.COIN5HOUND, addCoin);
		}
		else
		{
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.USE10000COIN, -addCoin);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.USE5000COIN, -addCoin);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.USE2000COIN, -addCoin);
		}
		this.coins += addCoin;
		this.SaveCoins();
		UnityEngine.Debug.Log("Add Coins : " + addCoin + "\nCurrent coins : " + this.coins)  ;
	}
	
	public virtual void BuyCoin2X()
	{
		this.isCoin2X = true;
		this.SaveCoins();
		this.Save();
	}
	
	public virtual bool IsCoin2X()
	{
		return this.isCoin2X;
	}
	
	/// <summary>
	/// Raises no achievements, unlike AddCoins. The clip plays only when the audio source exists,
	/// using Unity's Object-to-bool test.
	/// </summary>
	public virtual void BuyCoins(int addCoin)
	{
		this.coins += addCoin;
		if ((bool) MainAudioSource.mainAudioSource)
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
			MainAudioSource.mainAudioSource.Play();
		}
		this.SaveCoins();
		this.Save();
	}
	
	public virtual string GetStage()
	{
		return this.stage;
	}
	
	public virtual string GetTitle()
	{
		return this.title;
	}
	
	public virtual string GetDescription()
	{
		return this.description;
	}
	
	public virtual GameState GetWeapon()
	{
		return this.weapon;
	}
	
	public virtual int GetDifficulty()
	{
		return this.difficulty;
	}
	
	public virtual int GetEnergy()
	{
		return this.energy;
	}
	
	public virtual int GetReward()
	{
		return this.reward;
	}
	
	public virtual int GetCooldown()
	{
		return this.cooldown;
	}
	
	public virtual string GetSpawnPattern()
	{
		return this.spawnPattern;
	}
	
	public virtual string GetDefaultPattern()
	{
		return this.defaultPattern;
	}
	
	/// <summary>
	/// The key comes from IntToBallType, so 4 reads "ACTIVATE_BOUNCING". An unmapped int gives
	/// null, and the key becomes just "ACTIVATE_". A missing key is written as 0.
	/// </summary>
	public virtual bool GetUnlockActivate(int ballType)
	{
		return this.GetBooleanKey("ACTIVATE_" + this.IntToBallType(ballType));
	}
	
	public virtual bool GetUnlockActivate(string ballType)
	{
		return this.GetBooleanKey("ACTIVATE_" + ballType);
	}
	
	/// <summary>
	/// The flag is set before Control.UpdateActivateUnlock, so that call sees the new unlock.
	/// </summary>
	public virtual void UnlockActivate(int ballType)
	{
		UnityEngine.Debug.Log("UnlockActivateData from" + this.IntToBallType(ballType))  ;
		int price = 2500;
		if (this.coins >= price)
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
			MainAudioSource.mainAudioSource.Play();
			this.coins -= price;
			this.SetBooleanKey("ACTIVATE_" + this.IntToBallType(ballType), true);
			Control.UpdateActivateUnlock();
			this.SaveCoins();
			this.Save();
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	
	/// <summary>
	/// The caller's string must use IntToBallType's spellings, such as "BOUNCING", to share keys
	/// with the int overload.
	/// </summary>
	public virtual void UnlockActivate(string ballType)
	{
		UnityEngine.Debug.Log("UnlockActivateData from" + ballType)  ;
		int price = 2500;
		if (this.coins >= price)
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[35];
			MainAudioSource.mainAudioSource.Play();
			this.coins -= price;
			this.SetBooleanKey("ACTIVATE_" + ballType, true);
			Control.UpdateActivateUnlock();
			this.SaveCoins();
			this.Save();
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = (AudioClip) SoundBank.soundBank.sound[36];
			MainAudioSource.mainAudioSource.Play();
		}
	}
	
	/// <summary>
	/// Maps 2 to 7 to names. 4 gives "BOUNCING", not the PUSH name used in the upgrade keys; any
	/// other value returns null.
	/// </summary>
	public virtual string IntToBallType(int i)
	{
		switch (i)
		{
		case 2:
			return "CANNON";
		
		case 3:
			return "ICE";
		
		case 4:
			return "BOUNCING";
		
		case 5:
			return "THUNDER";
		
		case 6:
			return "SHOTGUN";
		
		case 7:
			return "ACID";
		
		default:
			return null;
		
		}
	}
	
	/// <summary>
	/// Example: a scoreMultiplier of 1.5 with objectiveLevel 2 gives 3. An objectiveLevel of 0
	/// gives 0.
	/// </summary>
	public virtual float GetScoreMultiplier()
	{
		return Control.scoreMultiplier * this.objectiveLevel;
	}
	
	public virtual void Awake()
	{
		UserData.instance = this;
		// xmlFile still names the "user" file here, because no LoadMissionData call has run yet.
		this.Load();
		object entry;
		Hashtable objective = (Hashtable) (((entry = this.data[USERDATAKEY.OBJECTIVE.ToString()]) is Hashtable) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(Hashtable)))  ;
		this.ballData = (Hashtable) (((entry = this.data[USERDATAKEY.BALL.ToString()]) is Hashtable) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(Hashtable)))  ;
		this.heartLevel = PlayerPrefs.GetInt("HEARTLEVEL", 0);
		this.shieldLevel = PlayerPrefs.GetInt("SHIELDLEVEL", 0);
		this.powerLevel = PlayerPrefs.GetInt("POWERLEVEL", 0);
		// LoadStyleData below replaces this with the stored BALLSTYLE, which defaults to -1.
		this.ballStyle = Runtime.RuntimeServices.UnboxInt32(this.data[USERDATAKEY.STYLE.ToString()]);
		this.difficultyUnLocked = (bool[]) (((entry = this.data[USERDATAKEY.DIFFICULTY.ToString()]) is bool[]) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(bool[])))  ;
		// Entries 1 and 2 start locked whatever the plist holds. LoadUnlockDifficulty restores the
		// stored values when it is called.
		this.difficultyUnLocked[1] = false;
		this.difficultyUnLocked[2] = false;
		this.LoadStyleData();
		this.objectiveProcess = (int[]) (((entry = objective["PROCESS"]) is int[]) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(int[])))  ;
		this.isClearObjective = (bool[]) (((entry = objective["CLEAR"]) is bool[]) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(bool[])))  ;
		// Writes back the levels just read, which creates the three keys with 0 on first run.
		this.Save();
	}
	
	/// <summary>
	/// Stage 3, mission 1 looks up "STAGE03" and then "MISSION01" in the mission file. Afterwards
	/// data holds that file rather than the user file.
	/// </summary>
	public virtual void LoadMissionData(int stageId, int missionId)
	{
		string stageKey = "STAGE" + string.Format("{0:00}", stageId);
		string missionKey = "MISSION" + string.Format("{0:00}", missionId);
		UserData.FileName = "mission";
		UserData.xmlFile = PropertyListSerializer.FilePath() + UserData.FileName;
		this.Load();
		object entry;
		Hashtable stageData = (Hashtable) (((entry = this.data[stageKey]) is Hashtable) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(Hashtable)))  ;
		// A missing stage table yields null, and this indexer throws. A missing mission is handled
		// by the else branch.
		Hashtable missionData = (Hashtable) (((entry = stageData[missionKey]) is Hashtable) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(Hashtable)))  ;
		if (!Runtime.RuntimeServices.EqualityOperator(missionData, null))
		{
			this.title = (string) (((entry = missionData["TITLE"]) is string) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(string)))  ;
			this.description = (string) (((entry = missionData["DESCRIPTION"]) is string) ? entry : Runtime.RuntimeServices.Coerce(entry, typeof(string)))  ;
			// The WEAPON string must match a GameState name exactly, or Enum.Parse throws.
			this.weapon = (GameState) Enum.Parse(typeof(GameState), (string) (((entry = missionData["WEAPON"]) is string) ? entry : Runtime.RuntimeServices.Coerce(missionData["WEAPON"], typeof(string)))  )  ;
			this.difficulty = Runtime.RuntimeServices.UnboxInt32(missionData["DIFFICULTY"]);
			this.energy = Runtime.RuntimeServices.UnboxInt32(missionData["ENERGY"]);
			this.reward = Runtime.RuntimeServices.UnboxInt32(missionData["REWARD"]);
			this.cooldown = Runtime.RuntimeServices.UnboxInt32(missionData["COOLDOWN"]);
			bool hasPattern = false;
			// Pattern keys sit at the top level of data, for example "PATTERN01", with
			// "PATTERNDEFAULT" as the fallback.
			if (this.data.Contains("PATTERN" + string.Format("{0:00}", missionId)) )
				hasPattern = true;
			if (hasPattern)
			{
				UnityEngine.Debug.LogWarning("found key")  ;
				this.spawnPattern = (string) (((entry = this.data["PATTERN" + string.Format("{0:00}", missionId)]) is string) ? entry : Runtime.RuntimeServices.Coerce(this.data["PATTERN" + string.Format("{0:00}", missionId)], typeof(string)))  ;
			}
			else
			{
				this.spawnPattern = (string) (((entry = this.data["PATTERNDEFAULT"]) is string) ? entry : Runtime.RuntimeServices.Coerce(this.data["PATTERNDEFAULT"], typeof(string)))  ;
				UnityEngine.Debug.LogWarning("key not founded. use default")  ;
			}
			UnityEngine.Debug.Log("Get spawn pattern stage " + missionId + ". pattern : " + this.spawnPattern)  ;
			this.ReadPattern(this.spawnPattern);
		}
		else
		{
			this.title = "----";
			this.description = "mission unavailble";
		}
	}
	
	/// <summary>
	/// Switches the shared path to the objective file, so later Loads read it too.
	/// </summary>
	public virtual void LoadMissionData(int missionId)
	{
		UserData.FileName = "objective";
		UserData.xmlFile = PropertyListSerializer.FilePath() + UserData.FileName;
		this.Load();
		bool hasPattern = false;
		if (this.data.Contains("PATTERN" + string.Format("{0:00}", missionId)) )
			hasPattern = true;
		object entry;
		if (hasPattern)
		{
			UnityEngine.Debug.LogWarning("found key")  ;
			this.spawnPattern = (string) (((entry = this.data["PATTERN" + string.Format("{0:00}", missionId)]) is string) ? entry : Runtime.RuntimeServices.Coerce(this.data["PATTERN" + string.Format("{0:00}", missionId)], typeof(string)))  ;
		}
		else
		{
			this.spawnPattern = (string) (((entry = this.data["PATTERNDEFAULT"]) is string) ? entry : Runtime.RuntimeServices.Coerce(this.data["PATTERNDEFAULT"], typeof(string)))  ;
			UnityEngine.Debug.LogWarning("key not founded. use default")  ;
		}
		UnityEngine.Debug.Log("Get spawn pattern stage " + missionId + ". pattern : " + this.spawnPattern)  ;
		this.ReadPattern(this.spawnPattern);
	}
	
	/// <summary>
	/// Each of the 8 cooldowns loses the seconds elapsed and is clamped to 0 to 99999999. With 600
	/// stored, 250 s gives 350 and 900 s gives 0. GetTimePass re-reads LASTDATETIME on each pass.
	/// </summary>
	public virtual void LoadCooldownData()
	{
		int i = 0;
		while (i < 8)
		{
			string key = "COOLDOWN_" + string.Format("{0:00}", i);
			WorldMapNotification.mapCooldown[i] = PlayerPrefs.GetInt(key, 0);
			WorldMapNotification.mapCooldown[i] = WorldMapNotification.mapCooldown[i] - this.GetTimePass();
			WorldMapNotification.mapCooldown[i] = Mathf.Clamp(WorldMapNotification.mapCooldown[i], 0, 99999999);
			i++;
		}
	}
	
	public virtual void LoadMissionLevelData()
	{
		int i = 0;
		while (i < 8)
		{
			string key = "MISSIONLEVEL_" + string.Format("{0:00}", i);
			this.missionLevel[i] = PlayerPrefs.GetInt(key, 0);
			i++;
		}
	}
	
	public virtual void SaveMissionLevelData()
	{
		int i = 0;
		while (i < 8)
		{
			string key = "MISSIONLEVEL_" + string.Format("{0:00}", i);
			PlayerPrefs.SetInt(key, this.missionLevel[i]);
			i++;
		}
	}
	
	/// <summary>
	/// Writes 0 to the stored keys without changing missionLevel, so the fields keep their values
	/// until LoadMissionLevelData runs.
	/// </summary>
	public virtual void ResetMissionLevelData()
	{
		int i = 0;
		while (i < 8)
		{
			string key = "MISSIONLEVEL_" + string.Format("{0:00}", i);
			PlayerPrefs.SetInt(key, 0);
			i++;
		}
	}
	
	public virtual void SaveCooldownData()
	{
		int i = 0;
		while (i < 8)
		{
			string key = "COOLDOWN_" + string.Format("{0:00}", i);
			PlayerPrefs.SetInt(key, WorldMapNotification.mapCooldown[i]);
			i++;
		}
	}
	
	public virtual void Load()
	{
		string text = null;
		if (UnityEngine.Debug.isDebugBuild)
			UnityEngine.Debug.Log("DevBuild")  ;
		UnityEngine.Debug.Log("load From XML")  ;
		UnityEngine.Debug.Log("xml Load : ")  ;
		// Resources.Load runs outside the try block. A missing asset makes the .text access throw
		// to the caller instead of being caught below.
		TextAsset textAsset = (TextAsset) Resources.Load(UserData.xmlFile, typeof(TextAsset))   ;
		text = textAsset.text;
		try
		{
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external resources referenced by the text are not fetched.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(text);
			// The plist element is expected as the document's last node, after any declaration or
			// doctype.
			XmlNode lastChild = xmlDocument.LastChild;
			if (lastChild.Name != "plist")
			{
				UnityEngine.Debug.LogError("This is not a plist file: " + UserData.xmlFile)  ;
				return;
			}
			string version = lastChild.Attributes["version"].Value;
			string supportedVersion = "1.0";
			if (version != supportedVersion)
			{
				UnityEngine.Debug.LogError("This is an unsupported plist version: " + version + ". Require version " + supportedVersion)  ;
				return;
			}
			XmlNode firstChild = lastChild.FirstChild;
			if (firstChild.Name != "dict")
			{
				UnityEngine.Debug.LogError("Missing root dict from plist file: " + UserData.xmlFile)  ;
				return;
			}
			UnityEngine.Debug.Log("File written.")  ;
			Hashtable hashtable = new Hashtable();
			// data changes only when the dictionary parse succeeds. On any failure, including the
			// early returns, the previous table stays.
			if (PropertyListSerializer.LoadDictFromPlistNode(firstChild, hashtable) )
				this.data = hashtable;
		}
		catch (Exception e)
		{
			UnityEngine.MonoBehaviour.print("The file could not be read:"  )  ;
			UnityEngine.MonoBehaviour.print(e.Message  )  ;
		}
	}
	
	/// <summary>
	/// Clears memory only; SaveObjective must run afterwards to store the reset.
	/// </summary>
	public virtual void ResetObjective()
	{
		int i = 0;
		while (i < this.isClearObjective.Length)
		{
			this.isClearObjective[i] = false;
			this.objectiveProcess[i] = 0;
			i++;
		}
	}
	
	public virtual void SaveObjective()
	{
		PlayerPrefs.SetInt("OBJECTIVELEVEL", (int) this.objectiveLevel);
		PlayerPrefs.SetInt("PROCESS00", this.objectiveProcess[0]);
		PlayerPrefs.SetInt("PROCESS01", this.objectiveProcess[1]);
		PlayerPrefs.SetInt("PROCESS02", this.objectiveProcess[2]);
		PlayerPrefs.SetInt("CLEAR00", this.BoolToInt(this.isClearObjective[0]));
		PlayerPrefs.SetInt("CLEAR01", this.BoolToInt(this.isClearObjective[1]));
		PlayerPrefs.SetInt("CLEAR02", this.BoolToInt(this.isClearObjective[2]));
	}
	
	public virtual void LoadObjective()
	{
		this.objectiveLevel = (float) PlayerPrefs.GetInt("OBJECTIVELEVEL", 0);
		this.objectiveProcess[0] = PlayerPrefs.GetInt("PROCESS00", 0);
		this.objectiveProcess[1] = PlayerPrefs.GetInt("PROCESS01", 0);
		this.objectiveProcess[2] = PlayerPrefs.GetInt("PROCESS02", 0);
		this.isClearObjective[0] = this.IntToBool(PlayerPrefs.GetInt("CLEAR00", 0));
		this.isClearObjective[1] = this.IntToBool(PlayerPrefs.GetInt("CLEAR01", 0));
		this.isClearObjective[2] = this.IntToBool(PlayerPrefs.GetInt("CLEAR02", 0));
	}
	
	/// <summary>
	/// Writes only these three levels. Every other value has its own save method.
	/// </summary>
	public virtual void Save()
	{
		PlayerPrefs.SetInt("HEARTLEVEL", this.heartLevel);
		PlayerPrefs.SetInt("SHIELDLEVEL", this.shieldLevel);
		PlayerPrefs.SetInt("POWERLEVEL", this.powerLevel);
	}
	
	/// <summary>
	/// Splits the string into two-digit chunks: "010203" gives 1, 2, 3, and "01023" gives 1, 2
	/// because the odd last character is dropped. A non-digit chunk makes int.Parse throw.
	/// </summary>
	public virtual void ReadPattern(string str)
	{
		this.patternData = new ArrayList();
		if (str == null)
		{
			UnityEngine.Debug.LogWarning("Pattern not found. using default pattern data instaed.")  ;
			// If defaultPattern is also null, str.Length below throws.
			str = this.defaultPattern;
		}
		this.patternData.Clear();
		int i = 0;
		while (i < str.Length / 2)
		{
			this.patternData.Add(int.Parse(str.Substring(i * 2, 2)));
			i++;
		}
		// An empty string yields no chunks, so a single 0 is added and consumers always find at
		// least one entry.
		if (this.patternData.Count <= 0)
		{
			this.patternData.Add(0);
			UnityEngine.Debug.LogWarning("pattern data not found. Set to default pattern")  ;
		}
		else
		{
			UnityEngine.Debug.Log("pattern data :" + this.patternData)  ;
		}
	}
	
	/// <summary>
	/// Uses the same two-character count as ReadPattern.
	/// </summary>
	public virtual int CountPatternItem(string str)
	{
		return str.Length / 2;
	}
	
	/// <summary>
	/// A missing key falls back to now, so the first GetTimePass reports about 0 seconds.
	/// </summary>
	public virtual void LoadLastDateTime()
	{
		this.lastDateTime = PlayerPrefs.GetString("LASTDATETIME", System.DateTime.Now.ToString())  ;
	}
	
	public virtual void SaveLastDateTime()
	{
		PlayerPrefs.SetString("LASTDATETIME", System.DateTime.Now.ToString())  ;
	}
	
	public virtual void LoadEnergyData()
	{
		WorldMapNotification.energy = PlayerPrefs.GetInt("ENERGYDATA", 0);
		WorldMapNotification.energyTime = PlayerPrefs.GetInt("ENERGYTIMELEFT", 0);
		int secondsAway = this.GetTimePass();
		// Integer division: 1000 s away with an energyTimeMax of 300 adds 3, and the remaining 100
		// s is dropped. energyTime itself is not changed.
		WorldMapNotification.energy += secondsAway / WorldMapNotification.energyTimeMax;
		UnityEngine.Debug.Log("energy add " + (secondsAway / WorldMapNotification.energyTimeMax) + ". energy =" + WorldMapNotification.energy)  ;
		WorldMapNotification.energy = Mathf.Clamp(WorldMapNotification.energy, 0, WorldMapNotification.energyMax);
	}
	
	public virtual void SaveEnergyData()
	{
		PlayerPrefs.SetInt("ENERGYDATA", WorldMapNotification.energy);
		PlayerPrefs.SetInt("ENERGYTIMELEFT", WorldMapNotification.energyTime);
		UnityEngine.Debug.Log("Save energy data")  ;
	}
	
	/// <summary>
	/// Spans of a day or more use TotalSeconds, because TimeSpan.ToString then adds a "d." prefix
	/// that would shift ToSecond's fixed offsets. For 1:02:03, "01:02:03" gives 3723.
	/// </summary>
	public virtual int GetTimePass()
	{
		this.LoadLastDateTime();
		System.DateTime lastTime = System.DateTime.Parse(this.lastDateTime)  ;
		System.TimeSpan timeSpan = System.DateTime.Now.Subtract(lastTime)  ;
		if (timeSpan.Days > 0)
			return (int) timeSpan.TotalSeconds;
		return this.ToSecond(timeSpan.ToString());
	}
	
	/// <summary>
	/// Reads fixed offsets 0, 3 and 6, assuming the "hh:mm:ss" form that TimeSpan.ToString uses
	/// under one day; any fraction after the seconds is ignored.
	/// </summary>
	public virtual int ToSecond(string str)
	{
		int hours = int.Parse(str.Substring(0, 2))  ;
		int minutes = int.Parse(str.Substring(3, 2))  ;
		int seconds = int.Parse(str.Substring(6, 2))  ;
		UnityEngine.Debug.Log("time" + hours + ":" + minutes + ":" + seconds)  ;
		int total = 0;
		total += hours * 3600;
		total += minutes * 60;
		total += seconds;
		UnityEngine.Debug.Log("TimePass" + total)  ;
		return total;
	}
	
	/// <summary>
	/// A missing key is written as 0 and reads false. Any nonzero stored value reads true.
	/// </summary>
	public virtual bool GetBooleanKey(string str)
	{
		int num;
		num = default(int);
		bool flag;
		if (PlayerPrefs.HasKey(str) )
			num = (int) PlayerPrefs.GetInt(str)  ;
		else
		{
			PlayerPrefs.SetInt(str, num);
			num = 0;
		}
		if (num == 0)
			flag = (bool) false;
		else
			flag = (bool) true;
		return flag;
	}
	
	/// <summary>
	/// A missing key is written with the given default, which is returned. Any nonzero stored value
	/// reads true.
	/// </summary>
	public virtual bool GetBooleanKey(string str, bool _default)
	{
		int num;
		bool flag;
		if (PlayerPrefs.HasKey(str) )
			num = (int) PlayerPrefs.GetInt(str)  ;
		else
		{
			this.SetBooleanKey(str, _default);
			return _default;
		}
		if (num == 0)
			flag = (bool) false;
		else
			flag = (bool) true;
		return flag;
	}
	
	public virtual void SetBooleanKey(string str, bool @bool)
	{
		int num;
		if (@bool)
			num = (int) 1;
		else
			num = 0;
		PlayerPrefs.SetInt(str, num);
	}
	
	public virtual int GetCollectible(int id)
	{
		string key = "COLLECTIBLE_" + string.Format("{0:00}", id);
		return PlayerPrefs.GetInt(key, 0);
	}
	
	/// <summary>
	/// Only the first collection of an id adds 1 to the three achievement counters; repeats just
	/// raise the count. An id of 7 uses "COLLECTIBLE_07".
	/// </summary>
	public virtual void AddCollectible(int id)
	{
		string key = "COLLECTIBLE_" + string.Format("{0:00}", id);
		int count = PlayerPrefs.GetInt(key, 0);
		if (count == 0)
		{
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.SHIELDABLE10, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.DESTROYBRICK30, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BALLFRENZY30, 1);
		}
		count++;
		PlayerPrefs.SetInt(key, count);
	}
	
	/// <summary>
	/// All six levels must equal their caps exactly. For example, delayLevel 4 with everything else
	/// maxed grants nothing.
	/// </summary>
	public virtual void CheckSuperManAchievement()
	{
		if (this.ammoLevel == this.MaxAmmoLevel && this.heartLevel == this.MaxHeartLevel && this.powerSlot == this.MaxPowerSlot && this.powerLevel == this.MaxPowerLevel && this.shieldLevel == this.MaxShieldLevel && this.delayLevel == this.MaxDelayLevel)
			VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.SUPERMAN, 100f);
	}
	
	public virtual bool IsHeartMax()
	{
		return this.heartLevel >= this.MaxHeartLevel;
	}
	
	public virtual bool IsSlotMax()
	{
		if (this.powerSlot >= this.MaxPowerSlot)
		{
			UnityEngine.Debug.Log("SlotMax")  ;
			return true;
		}
		UnityEngine.Debug.Log("Slot!Max")  ;
		return false;
	}
	
	public virtual bool IsPowerMax()
	{
		return this.powerLevel >= this.MaxPowerLevel;
	}
	
	public virtual bool IsShieldMax()
	{
		return this.shieldLevel >= this.MaxShieldLevel;
	}
	
	public virtual bool IsDelayMax()
	{
		return this.delayLevel >= this.MaxDelayLevel;
	}
}
