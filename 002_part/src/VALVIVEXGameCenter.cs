/*
 * Caches leaderboard scores and achievement progress in PlayerPrefs and reports them through
 * Unity's Social API once the local user is authenticated. The shared instance loads the
 * "leaderboards" and "achievements" JSON tables on construction. setLeaderBoard, setAchievement
 * and increaseAchievement update those tables, mark changed entries unsynced and save them.
 * Reports are sent only from retrySendingDataToGameCenter, which a successful authentication
 * calls. Each successful report sets that entry's "sync" to true and saves again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VALVIVEXGameCenter {
	/// <summary>
	/// Leaderboard identifiers, indexed by the LEADERBOARDS enum value in setLeaderBoard.
	/// </summary>
	public static readonly string[] leaderboardsName = { "com.melvifen.undeadsoccer.101", "com.melvifen.undeadsoccer.102",
														"com.melvifen.undeadsoccer.103",};
	
	/// <summary>
	/// Achievement identifiers, indexed by the ACHIEVEMENTS enum value; the constructor keys
	/// targets by these strings, so reordering the array changes which achievement each enum value
	/// and target refers to.
	/// </summary>
	public static readonly string[] achievementName = { "com.melvifen.undeadsoccer.001",//Normal
														"com.melvifen.undeadsoccer.002",
														"com.melvifen.undeadsoccer.003",
														"com.melvifen.undeadsoccer.004",
														"com.melvifen.undeadsoccer.005",
														"com.melvifen.undeadsoccer.006",
														"com.melvifen.undeadsoccer.007",
														"com.melvifen.undeadsoccer.008",
														"com.melvifen.undeadsoccer.009",
														"com.melvifen.undeadsoccer.010",
														"com.melvifen.undeadsoccer.011",
														"com.melvifen.undeadsoccer.012",
														"com.melvifen.undeadsoccer.013",
														"com.melvifen.undeadsoccer.014",
														"com.melvifen.undeadsoccer.015",
														"com.melvifen.undeadsoccer.016",
														"com.melvifen.undeadsoccer.017",
														"com.melvifen.undeadsoccer.018",
														"com.melvifen.undeadsoccer.019",
														"com.melvifen.undeadsoccer.020",
														"com.melvifen.undeadsoccer.021",
														"com.melvifen.undeadsoccer.022",
														"com.melvifen.undeadsoccer.023",
														"com.melvifen.undeadsoccer.024",
														"com.melvifen.undeadsoccer.025",
														"com.melvifen.undeadsoccer.026",
														"com.melvifen.undeadsoccer.027",
														"com.melvifen.undeadsoccer.028",
														"com.melvifen.undeadsoccer.029",
														"com.melvifen.undeadsoccer.030",
														"com.melvifen.undeadsoccer.031",
														"com.melvifen.undeadsoccer.032",
														"com.melvifen.undeadsoccer.033",
														"com.melvifen.undeadsoccer.034",
														"com.melvifen.undeadsoccer.035",
														"com.melvifen.undeadsoccer.036",
														"com.melvifen.undeadsoccer.037",
														"com.melvifen.undeadsoccer.038",
														"com.melvifen.undeadsoccer.039",
														"com.melvifen.undeadsoccer.040",
														"com.melvifen.undeadsoccer.041",//Web
														"com.melvifen.undeadsoccer.042",
														"com.melvifen.undeadsoccer.043",
														"com.melvifen.undeadsoccer.044",
														"com.melvifen.undeadsoccer.045",
														"com.melvifen.undeadsoccer.046",
														"com.melvifen.undeadsoccer.047",
														"com.melvifen.undeadsoccer.048",
														"com.melvifen.undeadsoccer.049",
														"com.melvifen.undeadsoccer.050",
														"com.melvifen.undeadsoccer.051",
														"com.melvifen.undeadsoccer.052",
														"com.melvifen.undeadsoccer.053",
														"com.melvifen.undeadsoccer.054",
														"com.melvifen.undeadsoccer.055",
														"com.melvifen.undeadsoccer.056",//Evo
														"com.melvifen.undeadsoccer.057",
														"com.melvifen.undeadsoccer.058",
														"com.melvifen.undeadsoccer.059",
														"com.melvifen.undeadsoccer.060",
														"com.melvifen.undeadsoccer.061",
														"com.melvifen.undeadsoccer.062",
														"com.melvifen.undeadsoccer.063",
														"com.melvifen.undeadsoccer.064",
														"com.melvifen.undeadsoccer.065",
														"com.melvifen.undeadsoccer.066",
													};
	
	/// <summary>
	/// Identifier to a table with "score" and "sync", mirrored to the "leaderboards" PlayerPref
	/// after each change.
	/// </summary>
	Hashtable leaderboards;
	/// <summary>
	/// Identifier to a table with "progress" and "sync", plus a "counters" table of running counts
	/// used by increaseAchievement; mirrored to the "achievements" PlayerPref.
	/// </summary>
	Hashtable achievements;
	
	bool gameCenterAvailable;
	/// <summary>
	/// Cached copy of Social.localUser.authenticated, refreshed only in the successful
	/// authentication callback; reports, UI calls and playerID read this rather than the live
	/// value.
	/// </summary>
	bool userAuthenticated;
	/// <summary>
	/// Target count per achievement identifier for increaseAchievement; identifiers absent here get
	/// a target of 0 there.
	/// </summary>
	Dictionary<string,int> achievementCount = new Dictionary<string, int>();

	/// <summary>
	/// Fills the target table by array index (14–38, 42–52, 56–58 and 59–64; others such as 0–13
	/// get no target), then loads both saved tables.
	/// </summary>
	public VALVIVEXGameCenter (){
		// The OS check runs once here; a false result makes authentication and reporting return
		// without doing anything for the life of the instance.
		gameCenterAvailable = isGameCenterAvailable();
		
		//Normal
		achievementCount.Add(achievementName[14],10);
		achievementCount.Add(achievementName[15],50);
		achievementCount.Add(achievementName[16],100);
		achievementCount.Add(achievementName[17],500);
		achievementCount.Add(achievementName[18],1000);
		achievementCount.Add(achievementName[19],5000);
		achievementCount.Add(achievementName[20],10000);
		achievementCount.Add(achievementName[21],50000);
		achievementCount.Add(achievementName[22],100);
		achievementCount.Add(achievementName[23],1000);
		achievementCount.Add(achievementName[24],50);
		achievementCount.Add(achievementName[25],500);
		achievementCount.Add(achievementName[26],50);
		achievementCount.Add(achievementName[27],500);
		achievementCount.Add(achievementName[28],50);
		achievementCount.Add(achievementName[29],500);
		achievementCount.Add(achievementName[30],50);
		achievementCount.Add(achievementName[31],500);
		achievementCount.Add(achievementName[32],50);
		achievementCount.Add(achievementName[33],500);
		achievementCount.Add(achievementName[34],100);
		achievementCount.Add(achievementName[35],500);
		achievementCount.Add(achievementName[36],1000);
		achievementCount.Add(achievementName[37],5000);
		achievementCount.Add(achievementName[38],10000);
		//Web
		achievementCount.Add(achievementName[42],20);
		achievementCount.Add(achievementName[43],100);
		achievementCount.Add(achievementName[44],200);
		achievementCount.Add(achievementName[45],500);
		achievementCount.Add(achievementName[46],10);
		achievementCount.Add(achievementName[47],20);
		achievementCount.Add(achievementName[48],20);
		achievementCount.Add(achievementName[49],100);
		achievementCount.Add(achievementName[50],50000);
		achievementCount.Add(achievementName[51],100000);
		achievementCount.Add(achievementName[52],500000);
		//Evo
		achievementCount.Add(achievementName[59],100);
		achievementCount.Add(achievementName[60],100);
		achievementCount.Add(achievementName[61],100);
		achievementCount.Add(achievementName[62],100);
		achievementCount.Add(achievementName[63],100);
		achievementCount.Add(achievementName[64],100);
		//Trophy 
		achievementCount.Add(achievementName[56],10);
		achievementCount.Add(achievementName[57],20);
		achievementCount.Add(achievementName[58],30);
		
		// A null result is replaced by an empty table, so later lookups always work on a
		// Hashtable.
		leaderboards = MiniJsonExtensions.hashtableFromJson(PlayerPrefs.GetString("leaderboards"));
		if(leaderboards == null)
		{
			leaderboards = new Hashtable();	
		}
		
		achievements = MiniJsonExtensions.hashtableFromJson(PlayerPrefs.GetString("achievements"));	
		if(achievements == null)
		{
			achievements = new Hashtable();
		}
	}
	
	private static VALVIVEXGameCenter instance = null;
	/// <summary>
	/// Lazily creates the shared instance; the first call therefore also runs the OS check and
	/// loads both saved tables.
	/// </summary>
	public static VALVIVEXGameCenter Instance() {
        if (instance == null) {
            instance = new VALVIVEXGameCenter();
        }
        return instance;
    }

	public void authenticateLocalUser()
	{
		if(!gameCenterAvailable) return;
		
		// Authentication starts only when the platform reports the local user unauthenticated; on
		// success the cached flag is refreshed before unsynced entries are resent, since every
		// report checks that flag.
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate( (bool success ) =>
			  {
				if(success) 
				{
					Debug.Log("Authenticated");
					userAuthenticateChange();
					retrySendingDataToGameCenter();
				}
				else
				{
					Debug.Log("Failed to authenticate");
				}
			  }
			);	
		}
	}
	
	void userAuthenticateChange(){
		userAuthenticated = Social.localUser.authenticated;	
	}
	
	public bool isAuthenticated()
	{
		if(!gameCenterAvailable)
		{
			Debug.Log ("gameCenterAvailable false");
			return false; 	
		}
		
		if(!userAuthenticated)
		{
			Debug.Log ("authenticated false");
			return false;
		}
		
		return true;
	}
	
	bool isGameCenterAvailable()
	{
		string needSystemVersion =  "4.1";
		string systemVesion = SystemInfo.operatingSystem;
		
		// Ordinal comparison of the full SystemInfo.operatingSystem text against "4.1": a string
		// sorting at or after it, character by character, counts as available.
		int result = string.Compare(systemVesion, needSystemVersion, System.StringComparison.Ordinal);
		if(result >= 0) 
		{
			Debug.Log ("gameCenterAvailable");
			return true;
		} 
		else 
		{
			Debug.Log ("not gameCenterAvailable");
			return false;
		}
	}
	
	/// <summary>
	/// Returns the platform user id only while the cached flag says authenticated, otherwise null.
	/// </summary>
	public string playerID()
	{
		if(userAuthenticated)
		{
			return Social.localUser.id;
		}
		
		return null;
	}
	
	public void retrySendingDataToGameCenter()
	{
		//leaderboard
		foreach(string key in leaderboards.Keys)
		{
			// Only entries whose "sync" is stored as false are resent; an entry with no "sync"
			// field counts as synced.
			Hashtable item = leaderboards[key] as Hashtable;
			bool isSync = true;
			if(item.ContainsKey("sync"))
			{
				isSync = bool.Parse(item["sync"].ToString());
			}
			
			
			if(!isSync)
			{
				int score = 0;
				if(item.ContainsKey("score"))
				{
					score = int.Parse(item["score"].ToString());
				}
				
				reportLeaderBoard(key,score);
			}
		}
		
		foreach(string key in achievements.Keys)
		{
			// The "counters" entry written by increaseAchievement is keyed by identifiers and has
			// no "sync" field, so it is read as synced and skipped. An unsynced item with no
			// "progress" is reported at 0.
			Hashtable item = achievements[key] as Hashtable;
			bool isSync = true;
			if(item.ContainsKey("sync"))
			{
				isSync = bool.Parse(item["sync"].ToString());
			}
			
			
			if(!isSync)
			{
				float percent = 0;
				if(item.ContainsKey("progress"))
				{
					percent = float.Parse(item["progress"].ToString());
				}
				
				reportAchievement(key,percent);
			}
		}
	}
	
	void reportLeaderBoard(string identifier, int score)
	{
		if(!gameCenterAvailable) return;
		
		if(!userAuthenticated) return;
		
		// On success the entry found by the retry loop is marked synced and the whole table saved;
		// a failure leaves it unsynced for the next retry.
		Social.ReportScore(score,identifier,(bool success) =>{
			if(success)
			{
				Debug.Log ( "success" );
				//set sync
				Hashtable item = leaderboards[identifier] as Hashtable;
				item["sync"] = true;
				leaderboards[identifier] = item;
				PlayerPrefs.SetString("leaderboards",MiniJsonExtensions.toJson(leaderboards));
			}
			else
			{
				Debug.Log ( "error" );
			}
		});
	}
	
	void reportAchievement(string identifier, float progress)
	{
		if(!gameCenterAvailable) return;
		
		if(!userAuthenticated) return;
		
		// Progress goes to Social.ReportProgress unchanged, and increaseAchievement produces it on
		// a 0 to 100 scale. Success marks the item synced and saves; failure changes nothing.
		Social.ReportProgress(identifier,progress,(bool success) =>{
			if(success)
			{
				Hashtable item = achievements[identifier] as Hashtable;
				item["sync"] = true;
				achievements[identifier] = item;
				PlayerPrefs.SetString("achievements",MiniJsonExtensions.toJson(achievements));
			}
			else
			{
			}
		});
	}
	
	//api
	
	public void setLeaderBoard(LEADERBOARDS leaderboardID, int score)
	{
		// Maps the enum value to its identifier by index into leaderboardsName.
		setLeaderBoard(leaderboardsName[(int)leaderboardID],score);	
	}

	/// <summary>
	/// Keeps only the best score: a higher score replaces the stored one and marks it unsynced,
	/// while an equal or lower one leaves the entry as it is. The table is saved in both cases;
	/// with 120 stored, 90 changes nothing and 150 stores 150 with sync false.
	/// </summary>
	public void setLeaderBoard(string identifier, int score)
	{		
		Hashtable item = new Hashtable();
		if(leaderboards.ContainsKey(identifier))
		{
			item = leaderboards[identifier] as Hashtable;
		}
		
		int oldScore = 0;
		if(item.ContainsKey("score"))
		{
			oldScore = int.Parse(item["score"].ToString());
		}
		
		if(oldScore < score)
		{
			item["sync"] = false;
			item["score"] = score;
		}
	
		leaderboards[identifier] = item;
		PlayerPrefs.SetString("leaderboards",MiniJsonExtensions.toJson(leaderboards));
	}
	
	public void setAchievement(ACHIEVEMENTS achievementID, float progress)
	{
		setAchievement(achievementName[(int)achievementID],progress);	
	}

	/// <summary>
	/// Progress only rises: with 40 stored, 30 is ignored and 60 stores 60 with sync false. Nothing
	/// is reported here; the change is sent on the next retrySendingDataToGameCenter.
	/// </summary>
	public void setAchievement(string identifier, float progress)
	{
		Hashtable item = new Hashtable();
		if(achievements.ContainsKey(identifier))
		{
			item = achievements[identifier] as Hashtable;
		}
		
		float oldProgress = 0;
		if(item.ContainsKey("progress"))
		{
			oldProgress = float.Parse(item["progress"].ToString());
		}
		
		if(oldProgress < progress)
		{
			item["sync"] = false;
			item["progress"] = progress;
		}
	
		achievements[identifier] = item;
		PlayerPrefs.SetString("achievements",MiniJsonExtensions.toJson(achievements));
	}
	
	public void increaseAchievement(ACHIEVEMENTS achievementID,int amount)
	{
		increaseAchievement(achievementName[(int)achievementID],amount);	
	}
	
	/// <summary>
	/// When the cached flag is false this only starts authentication, so the leaderboard UI appears
	/// on a later call.
	/// </summary>
	public void showLeaderboard()
	{
		if(!userAuthenticated)
			authenticateLocalUser();
		else
			Social.ShowLeaderboardUI();
	}
	
	public void showAchievement()
	{
		if(!userAuthenticated)
			authenticateLocalUser();
		else
			Social.ShowAchievementsUI();
	}
	
	/// <summary>
	/// Adds amount to the identifier's running count in achievements["counters"] and saves it. It
	/// then sets progress only when the count crosses a step of one percent of the target, rounded
	/// up.
	/// </summary>
	public void increaseAchievement(string identifier,int amount)
	{
		Hashtable counter = new Hashtable();
		if(achievements.ContainsKey("counters"))
		{
			counter = achievements["counters"] as Hashtable;
		}
		
		int amountCount = 0;
		if(counter.ContainsKey(identifier))
		{
			amountCount = int.Parse(counter[identifier].ToString());
		}
		
		int oldAmountCount = amountCount;
		amountCount += amount;
		counter[identifier] = amountCount;	
		
		achievements["counters"] = counter;
		PlayerPrefs.SetString("achievements",MiniJsonExtensions.toJson(achievements));
		
		int multiplyCount = 1;
		//calculate number of times
		int limitCount = 0;
		if(achievementCount.ContainsKey(identifier))
		{
			limitCount = achievementCount[identifier];
		}
		
		// Step size is ceil(target × 0.01): a target of 500 gives 5, a target of 10 gives 1.
		multiplyCount = Mathf.CeilToInt((float)limitCount*0.01f);
		
		// A step that reaches or passes the target reports it complete; once the count had already
		// reached it, nothing more is reported.
		if(oldAmountCount < limitCount)
		{
			// An identifier with no target has a limit of 0 and passes the check above only with a
			// count below 0; otherwise it just keeps its running count and reports nothing.
			if(limitCount <= 0 || multiplyCount <= 0)
			{
				setAchievement(identifier,100);
			}
			
			// With target 500 and step 5, a count moving from 3 to 7 changes the step index from 0
			// to 1, so progress 100 × min(1, 7/500) = 1.4 is set; moving from 7 to 9 stays in step
			// 1 and sets nothing.
			int currentMultiply = Mathf.FloorToInt((float)(amountCount/multiplyCount));
		 	int oldMultiply = Mathf.FloorToInt((float)oldAmountCount/(float)multiplyCount);
		
			if(currentMultiply != oldMultiply)
			{
				setAchievement(identifier,100*Mathf.Min(1.0f,(float)amountCount/(float)limitCount));
			}
		}
	}
}
