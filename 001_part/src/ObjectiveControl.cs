/*
 * Loads the objective plist from Resources and serves it through a lazily created singleton. The
 * singleton tracks the player's objective level and builds each objective's display text. It adds
 * kill, coin, score and mode events to progress counters kept in UserData. When every slot of the
 * current level is cleared, CheckObjective moves to the next level and rebuilds the objectives,
 * and CheckClearObjective persists the results. The same plist supplies upgrade costs and per-mode
 * spawn and zombie stats through GetLevel and the getters after it, while cleared messages go
 * through a queue that shows one ObjectiveText popup at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class ObjectiveControl
{
	[NonSerialized] private static string FileName = "objective";
	/// <summary>
	/// Path passed to Resources.Load, built once from PropertyListSerializer.FilePath() plus the
	/// file name.
	/// </summary>
	[NonSerialized] private static string xmlFile = PropertyListSerializer.FilePath() + FileName;
	
	/// <summary>
	/// Whole parsed plist; the top-level keys read at the end of the constructor come from here.
	/// </summary>
	protected Hashtable data;
	
	/// <summary>
	/// Index into objectiveLevel of the objectives now in play; written back to UserData's
	/// objectiveLevel after each advance.
	/// </summary>
	protected int currentLevel;
	
	[NonSerialized]
	public static ObjectiveControl instance;
	
	/// <summary>
	/// One entry per level, each a list of objective hashtables carrying OBJECTIVETYPE and
	/// CONDITION.
	/// </summary>
	protected UnityScript.Lang.Array objectiveLevel;
	
	protected UnityScript.Lang.Array objectiveTextList;
	
	public UnityScript.Lang.Array zombieType;
	
	public UnityScript.Lang.Array ballType;
	
	public UnityScript.Lang.Array mode;
	
	protected UnityScript.Lang.Array objectiveList;
	
	/// <summary>
	/// objectiveShowText, objectiveType and objectiveCondition line up with objectiveList slot by
	/// slot and are rebuilt together by SetObjective.
	/// </summary>
	public string[] objectiveShowText;
	
	public int[] objectiveType;
	
	public UnityScript.Lang.Array objectiveCondition;
	
	private GameObject obj;
	
	private TextMesh scr;
	
	private bool isMaxLevel;
	
	private string key;
	
	/// <summary>
	/// Set by each CheckObjective* call that passes the max-level guard, so CheckClearObjective
	/// knows to save UserData.
	/// </summary>
	private bool isClearObjective;
	
	public Hashtable gameLevel;

	public UnityScript.Lang.Array levelIndex;
	
	public Hashtable levelData;
	
	public Hashtable zombieData;
	
	public Hashtable costs;
	
	/// <summary>
	/// Pending popup texts; showObjective is true while one popup is on screen.
	/// </summary>
	public UnityScript.Lang.Array objectiveQueue;
	
	public bool showObjective;
	
	public ObjectiveControl()
	{
		data = new Hashtable();
		key = "Objective";
		gameLevel = new Hashtable();
		levelData = new Hashtable();
		zombieData = new Hashtable();
		costs = new Hashtable();
		objectiveQueue = new UnityScript.Lang.Array();
		// Objective progress is loaded into UserData before currentLevel is read from it near the
		// end of the constructor.
		UserData.Instance().LoadObjective();
		string str = null;
		Debug.Log("load From XML");
		Debug.Log("xml Load : ");
		TextAsset data_xml = (TextAsset)(Resources.Load(xmlFile, typeof(TextAsset)));
		str = data_xml.text;
		try
		{
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			document.LoadXml(str);
			// The plist element is expected as the document's last child, with the root dict as
			// its first child.
			System.Xml.XmlNode node = document.LastChild;
			if ((node.Name != "plist"))
			{
				Debug.LogError((("This is not a plist file: ") + xmlFile));
				return;
			}
			string version = node.Attributes["version"].Value;
			if ((version != "1.0"))
			{
				Debug.LogError((((("This is an unsupported plist version: ") + version) + ". Require version ") + "1.0"));
				return;
			}
			System.Xml.XmlNode rootNode = node.FirstChild;
			if ((rootNode.Name != "dict"))
			{
				Debug.LogError((("Missing root dict from plist file: ") + xmlFile));
				return;
			}
			Hashtable newData = new Hashtable();
			// data is replaced only when the whole dict parses; otherwise it stays the empty
			// hashtable created above.
			if (PropertyListSerializer.LoadDictFromPlistNode(rootNode, newData))
			{
				data = newData;
			}
			// The raw XML text is stored in EncryptedPlayerPrefs under the "Objective" key.
			EncryptedPlayerPrefs.SetString(key, str);
		}
		catch (Exception e)
		{
			Debug.Log("The file could not be read:");
			Debug.Log(e.Message);
			// On any parse exception the constructor returns here, so the arrays, costs and
			// currentLevel below are not assigned.
			return;
		}
		this.zombieType = ((UnityScript.Lang.Array)(data["ZOMBIETYPE"]));
		this.ballType = ((UnityScript.Lang.Array)(data["BALLTYPE"]));
		this.mode = ((UnityScript.Lang.Array)(data["MODE"]));
		this.objectiveTextList = ((UnityScript.Lang.Array)(data["OBJECTIVETEXT"]));
		this.objectiveLevel = ((UnityScript.Lang.Array)(data["OBJECTIVELEVEL"]));
		this.gameLevel = ((Hashtable)(data["GAMELEVEL"]));
		this.costs = ((Hashtable)(data["COSTS"]));
		// Resumes at the level saved for the player; CheckObjectiveStatus then builds that level's
		// objective texts.
		currentLevel = ((int)(UserData.Instance().objectiveLevel));
		CheckObjectiveStatus();
		return;
	}
	
	/// <summary>
	/// The constructor runs the whole plist load, so the first call to Instance pays that cost.
	/// </summary>
	public static ObjectiveControl Instance()
	{
		if ((instance == null))
		{
			instance = new ObjectiveControl();
		}
		return instance;
	}
	
	/// <summary>
	/// Reads the singleton's costs table keyed by the enum member's name, so the plist COSTS keys
	/// must match those names.
	/// </summary>
	public virtual object GetCost( COSTTYPE costType)
	{
		return Instance().costs[(costType).ToString()];
	}
	
	public virtual int GetUpGradeCost( BUYUPGRADETYPE buyUpgradeType,  int itemLevel)
	{
		Hashtable upgradeCosts = ((Hashtable)(GetCost(COSTTYPE.UPGRADE)));
		// UPGRADE holds one cost list per upgrade type, indexed by item level. Example: list
		// [100,200,300] gives 200 for itemLevel 1 and -1 for itemLevel 3.
		int[] cost = ((int[])(Boo.Lang.Runtime.RuntimeServices.Coerce(upgradeCosts[(buyUpgradeType).ToString()], typeof(int[]))));
		return ((itemLevel < cost.Length) ? cost[itemLevel] : -1);
	}
	
	public virtual void CheckObjectiveStatus()
	{
		// The last two entries of objectiveLevel are never loaded as objectives. Example: with 10
		// entries, levels 0 to 7 load, while level 8 or above sets isMaxLevel so every guarded
		// method returns early.
		if ((currentLevel < (objectiveLevel.Count - 2)))
		{
			this.objectiveList = ((UnityScript.Lang.Array)(objectiveLevel[currentLevel]));
			SetObjective(objectiveList);
		}
		else
		{
			isMaxLevel = true;
			Debug.Log("You cleared all objective in this version!!!");
		}
		return;
	}
	
	public virtual void SetObjective( UnityScript.Lang.Array objectiveList)
	{
		if (isMaxLevel)
		{
			return;
		}
		int size = objectiveList.Count;
		objectiveShowText = new string[size];
		objectiveCondition = new UnityScript.Lang.Array(size);
		objectiveType = new int[size];
		for (int i = 0; (i < size); i++)
		{
			Hashtable objective = ((Hashtable)(objectiveList[i]));
			SetIndexObjective(objective, i);
		}
		return;
	}
	
	public virtual void SetIndexObjective( Hashtable objective,  int indexObjective)
	{
		if (isMaxLevel)
		{
			return;
		}
		objectiveType[indexObjective] = ((int)(objective[("OBJECTIVETYPE")]));
		Hashtable condition = ((Hashtable)(objective[("CONDITION")]));
		// The type picks the text template objectiveTextList[type] and the format arguments: 0
		// takes count, zombie name and ball name, 1 and 2 take count only, and 3 takes count and
		// mode name. Any other type leaves that slot's text and condition unset.
		switch (objectiveType[indexObjective])
		{
			case 0:
			{
				objectiveShowText[indexObjective] = string.Format(((string)(objectiveTextList[objectiveType[indexObjective]])),condition[("COUNT")],zombieType[((int)(condition[("ZOMBIETYPE")]))],ballType[((int)(condition[("BALLTYPE")]))]);
				objectiveCondition[indexObjective] = condition;
				break;
			}
			case 1:
			{
				objectiveShowText[indexObjective] = string.Format(((string)(objectiveTextList[objectiveType[indexObjective]])),condition[("COUNT")]);
				objectiveCondition[indexObjective] = condition;
				break;
			}
			case 2:
			{
				objectiveShowText[indexObjective] = string.Format(((string)(objectiveTextList[objectiveType[indexObjective]])),condition[("COUNT")]);
				objectiveCondition[indexObjective] = condition;
				break;
			}
			case 3:
			{
				objectiveShowText[indexObjective] = string.Format(((string)(objectiveTextList[objectiveType[indexObjective]])),condition[("COUNT")],mode[((int)(condition[("MODE")]))]);
				objectiveCondition[indexObjective] = condition;
				break;
			}
		}
		return;
	}
	
	/// <summary>
	/// Advances only uncleared type-0 slots, and a condition ZOMBIETYPE or BALLTYPE of 0 matches
	/// any value. Example: ZOMBIETYPE 0, BALLTYPE 2, COUNT 5 clears on the fifth kill with ball 2
	/// of any zombie.
	/// </summary>
	public virtual void CheckObjectiveKill( int zombieType,  int ballType)
	{
		if (isMaxLevel)
		{
			return;
		}
		// Marks progress for saving whether or not any slot matched.
		isClearObjective = true;
		for (int i = 0; (i < objectiveList.Count); i++)
		{
			Hashtable objective = ((Hashtable)(objectiveList[i]));
			if (objectiveType[i] != 0)
			{
				continue;
			}
			if (!UserData.Instance().isClearObjective[i])
			{
				Hashtable condition = ((Hashtable)(objectiveCondition[i]));
				if (object.Equals(condition[("ZOMBIETYPE")], zombieType) || object.Equals(condition[("ZOMBIETYPE")], 0))
				{
					if (object.Equals(condition[("BALLTYPE")], ballType) || object.Equals(condition[("BALLTYPE")], 0))
					{
						UserData.Instance().objectiveProcess[i] = (UserData.Instance().objectiveProcess[i]+1);
						// COUNT goes through ToString and int.Parse, so it is read the same
						// whether the plist stored it as a number or a string.
						if ((UserData.Instance().objectiveProcess[i] >= int.Parse(condition[("COUNT")].ToString())))
						{
							UserData.Instance().isClearObjective[i] = true;
							// Only queues the popup; the level itself advances when CheckObjective
							// is called.
							ShowObjectiveCleared(objectiveShowText[i]);
						}
					}
				}
			}
		}
		return;
	}
	
	/// <summary>
	/// Adds the whole coin amount to every uncleared type-1 slot. Example: COUNT 500 with progress
	/// 480 and input 30 gives 510, which clears the slot.
	/// </summary>
	public virtual void CheckObjectiveCoin( int coinInput)
	{
		if (isMaxLevel)
		{
			return;
		}
		isClearObjective = true;
		for (int i = 0; (i < objectiveList.Count); i++)
		{
			Hashtable objective = ((Hashtable)(objectiveList[i]));
			if (objectiveType[i] != 1)
			{
				continue;
			}
			if (!UserData.Instance().isClearObjective[i])
			{
				Hashtable condition = ((Hashtable)(objectiveCondition[i]));
				UserData.Instance().objectiveProcess[i] = (UserData.Instance().objectiveProcess[i]+coinInput);
				if ((UserData.Instance().objectiveProcess[i] >= int.Parse(condition[("COUNT")].ToString())))
				{
					UserData.Instance().isClearObjective[i] = true;
					ShowObjectiveCleared(objectiveShowText[i]);
				}
			}
		}
		return;
	}
	
	/// <summary>
	/// Adds one to each uncleared type-3 slot whose MODE equals modeType.
	/// </summary>
	public virtual void CheckObjectiveStage( int modeType)
	{
		if (isMaxLevel)
		{
			return;
		}
		isClearObjective = true;
		for (int i = 0; (i < objectiveList.Count); i++)
		{
			Hashtable objective = ((Hashtable)(objectiveList[i]));
			if (objectiveType[i] != 3)
			{
				continue;
			}
			if (!UserData.Instance().isClearObjective[i])
			{
				Hashtable condition = ((Hashtable)(objectiveCondition[i]));
				if ((modeType == int.Parse(condition[("MODE")].ToString())))
				{
					UserData.Instance().objectiveProcess[i] = (UserData.Instance().objectiveProcess[i]+1);
					if ((UserData.Instance().objectiveProcess[i] >= int.Parse(condition[("COUNT")].ToString())))
					{
						UserData.Instance().isClearObjective[i] = true;
						ShowObjectiveCleared(objectiveShowText[i]);
					}
				}
			}
		}
		return;
	}
	
	/// <summary>
	/// Adds the whole score amount to every uncleared type-2 slot, clearing it once the total
	/// reaches COUNT.
	/// </summary>
	public virtual void CheckObjectiveScore( int scoreInput)
	{
		if (isMaxLevel)
		{
			return;
		}
		isClearObjective = true;
		for (int i = 0; (i < objectiveList.Count); i++)
		{
			Hashtable objective = ((Hashtable)(objectiveList[i]));
			if (objectiveType[i] != 2)
			{
				continue;
			}
			if (!UserData.Instance().isClearObjective[i])
			{
				Hashtable condition = ((Hashtable)(objectiveCondition[i]));
				UserData.Instance().objectiveProcess[i] = (UserData.Instance().objectiveProcess[i]+scoreInput);
				if ((UserData.Instance().objectiveProcess[i] >= int.Parse(condition[("COUNT")].ToString())))
				{
					UserData.Instance().isClearObjective[i] = true;
					ShowObjectiveCleared(objectiveShowText[i]);
				}
			}
		}
		return;
	}
	
	/// <summary>
	/// Does nothing unless every flag in UserData.isClearObjective is true. It then advances
	/// currentLevel and asks DecorateManager for a ball unlocked at the new level. It spawns the
	/// popup without an unlock when that result is -1 and the unlock popup otherwise.
	/// </summary>
	public virtual void CheckObjective()
	{
		if (isMaxLevel)
		{
			return;
		}
		foreach ( bool isClear in UserData.Instance().isClearObjective)
		{
			if (!isClear)
			{
				return;
			}
		}
		isClearObjective = true;
		currentLevel++;
		int selectedBallLevel = DecorateManager.instance.UnlockBallLevel(currentLevel);
		GameObject newObj = null;
		ObjectiveClearText textScript = null;
		if ((selectedBallLevel == -1))
		{
			newObj = UnityEngine.Object.Instantiate(Resources.Load("GUI_ObjectiveClearText_NoUnlock")) as GameObject;
			textScript = ((ObjectiveClearText)(newObj.GetComponent(typeof(ObjectiveClearText))));
			textScript.Init(currentLevel);
		}
		else
		{
			newObj = UnityEngine.Object.Instantiate(Resources.Load("GUI_ObjectiveClearText")) as GameObject;
			textScript = ((ObjectiveClearText)(newObj.GetComponent(typeof(ObjectiveClearText))));
			textScript.Init(currentLevel, selectedBallLevel);
		}
		// The new level is stored in UserData before ChangeObjective resets progress, rebuilds the
		// objectives and saves them.
		UserData.Instance().objectiveLevel = currentLevel;
		ChangeObjective();
		return;
	}
	
	/// <summary>
	/// Saves the full UserData only after a CheckObjective* call set the flag, and clears the flag;
	/// objective progress is saved on every call.
	/// </summary>
	public virtual void CheckClearObjective()
	{
		if (isClearObjective)
		{
			isClearObjective = false;
			UserData.Instance().Save();
		}
		UserData.Instance().SaveObjective();
		return;
	}
	
	/// <summary>
	/// Clears UserData's progress, then rebuilds the objectives for currentLevel, which sets
	/// isMaxLevel if currentLevel is past the loadable range.
	/// </summary>
	public virtual void ChangeObjective()
	{
		if (isMaxLevel)
		{
			return;
		}
		UserData.Instance().ResetObjective();
		CheckObjectiveStatus();
		UserData.Instance().SaveObjective();
		return;
	}
	
	/// <summary>
	/// The shorter overloads default mode and selectLevel to 0.
	/// </summary>
	public virtual void GetLevel( int scene)
	{
		GetLevel(0, 0, scene);
		return;
	}
	
	public virtual void GetLevel( int mode,  int scene)
	{
		GetLevel(mode, 0, scene);
		return;
	}
	
	public virtual void GetLevel( int mode,  int selectLevel,  int scene)
	{
		string modeName = "NORMAL";
		switch (mode)
		{
			case 0:
			{
				modeName = "NORMAL";
				break;
			}
			case 1:
			{
				modeName = "HARD";
				break;
			}
			case 2:
			{
				modeName = "HELL";
				break;
			}
		}
		// Any mode other than 0, 1 or 2 falls back to NORMAL. The plist LEVEL list is coerced to
		// Array[].
		UnityScript.Lang.Array[] levelIndexes = ((UnityScript.Lang.Array[])(Boo.Lang.Runtime.RuntimeServices.Coerce(((Hashtable)(gameLevel[(modeName)]))[("LEVEL")], typeof(UnityScript.Lang.Array[]))));
		// selectLevel picks one list among the mode's LEVEL entries; scene then picks the spawn
		// table inside it.
		levelIndex = levelIndexes[selectLevel];
		// A scene past the end falls back to the first table. Example: with 5 tables, scene 7 uses
		// levelIndex[0] and logs a warning.
		if (scene < levelIndex.Count)
		{
			levelData = ((Hashtable)(levelIndex[scene]));
		}
		else
		{
			levelData = ((Hashtable)(levelIndex[0]));
			Debug.LogWarning("Spawn data not found. use default data");
		}
		// zombieData covers the whole mode rather than the selected level, and it is what the
		// GetZombies* getters read.
		zombieData = ((Hashtable)(((Hashtable)(gameLevel[(modeName)]))[("ZOMBIES")]));
		return;
	}
	
	/// <summary>
	/// Valid only after GetLevel has set levelIndex.
	/// </summary>
	public virtual int GetLevelCount()
	{
		return (levelIndex.Count);
	}
	
	/// <summary>
	/// Maps the enum's integer value to a name through the plist ZOMBIETYPE list, then reads that
	/// zombie's entry from zombieData, so GetLevel must have run for the current mode.
	/// </summary>
	public virtual object GetZombiesHP( Enemy.ZombieType type)
	{
		return ((Hashtable)(zombieData[zombieType[(int)type]]))[("HP")];
	}
	
	public virtual object GetZombiesATK( Enemy.ZombieType type)
	{
		return ((Hashtable)(zombieData[zombieType[(int)type]]))[("ATTACK")];
	}
	
	public virtual object GetZombiesPower( Enemy.ZombieType type)
	{
		return ((Hashtable)(zombieData[zombieType[(int)type]]))[("POW")];
	}
	
	public virtual Hashtable GetDataSpawn()
	{
		return (levelData);
	}
	
	public virtual void ShowObjectiveCleared( string _text)
	{
		objectiveQueue.Push((_text + " CLEARED."));
		ShowObjectiveFromQueue();
		return;
	}
	
	public virtual void ShowNotification( string _text)
	{
		objectiveQueue.Push(_text);
		ShowObjectiveFromQueue();
		return;
	}
	
	/// <summary>
	/// Shows at most one popup at a time. Pop takes the most recently pushed text, so waiting
	/// messages come out newest first. ObjectiveText.OnDestroy clears showObjective and calls back
	/// here for the next one.
	/// </summary>
	public virtual void ShowObjectiveFromQueue()
	{
		if (((objectiveQueue.Count > 0) && !showObjective))
		{
			showObjective = true;
			string text = null;
			text = ((string)(objectiveQueue.Pop()));
			obj = ((GameObject)(UnityEngine.Object.Instantiate(Resources.Load("GUI_ObjectiveText"))));
			((ObjectiveText)(obj.GetComponent(typeof(ObjectiveText)))).SetText(text);
		}
		return;
	}
}
