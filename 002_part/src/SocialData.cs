/*
 * Keeps small social, trading and collectable records in PlayerPrefs, each store being one JSON
 * object string under its own key. Every method reads the string and parses it to a Hashtable with
 * MiniJsonExtensions. It then reads or changes one entry and, for changes, writes the whole table
 * back as JSON. Setters only call PlayerPrefs.SetString, and Save flushes them. Getters fall back
 * to an empty list, 0 or true when the store, entry or field is missing.
 */
using UnityEngine;
using System.Collections;
 
public class SocialData
{
	/// <summary>
	/// Facebook request deletions, gifts, gift date, score and achievements all share this one
	/// social string, while trading and collectable records each have their own.
	/// </summary>
	private static string socialKey = "socialData";
	private static string tradingKey = "tradingData";
	private static string collectableKey = "collectableData";
	
	/// <summary>
	/// No setter here calls this; call it after a batch of changes to write every modified
	/// PlayerPrefs value to disk at once.
	/// </summary>
	public static void Save()
	{
		PlayerPrefs.Save();
	}
	
	//request
	public static void addListDeleteFacebookRequest(string requestID)
	{
		// Appends requestID to the "facebookRequestDeleteList" array, creating it on first use;
		// the same ID added twice is stored twice, and other social entries are kept as parsed.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		ArrayList list = new ArrayList();
		if(datahash.ContainsKey("facebookRequestDeleteList"))
		{
			list = datahash["facebookRequestDeleteList"] as ArrayList; 	
		}
		list.Add(requestID);
		datahash["facebookRequestDeleteList"] = list;
		PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
	}
	
	public static ArrayList getListDeleteFacebookRequest()
	{
		// Returns the stored array itself, or a fresh empty list when the social store is empty or
		// lacks the key.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		if(datastring == string.Empty)
		{
			return new ArrayList();
		}
		
		ArrayList list = new ArrayList();
		if(datahash.ContainsKey("facebookRequestDeleteList"))
		{
			return datahash["facebookRequestDeleteList"] as ArrayList; 	
		}
		
		return list;
	}
	
	public static void removeTradingRequest(string requestID)
	{
		// Removes requestID as a top-level key of the trading store and writes back only if the
		// key existed; with no trading data it returns at once.
		string datastring = PlayerPrefs.GetString(tradingKey,string.Empty);
		if(datastring == string.Empty)
		{
			return;
		}
		
		Hashtable datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		if(datahash.ContainsKey(requestID))
		{
			datahash.Remove(requestID);
			PlayerPrefs.SetString(tradingKey,MiniJsonExtensions.toJson(datahash));
		}
	}
	
	public static void clearListDeleteFacebookRequest()
	{
		// Drops the whole deletion list but keeps the rest of the social store; nothing is written
		// when the list is absent.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		if(datahash.ContainsKey("facebookRequestDeleteList"))
		{
			datahash.Remove("facebookRequestDeleteList");
			PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
		}
	}
	
	//gift
	public static void addGiftList(ArrayList list)
	{
		// Appends every element of list to "giftUserList", keeping what is already there and any
		// duplicates, so ["a"] followed by ["a","b"] stores ["a","a","b"].
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable();
		ArrayList oldlist = new ArrayList();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
				
		if(datahash.ContainsKey("giftUserList"))
		{
			oldlist = datahash["giftUserList"] as ArrayList; 	
		}
		oldlist.AddRange(list);
		datahash["giftUserList"] = oldlist;
		PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
	}
	
	public static ArrayList getGiftList()
	{
		// Returns the stored "giftUserList", or an empty list when the store or the key is
		// missing.
		Hashtable datahash = new Hashtable();
		ArrayList oldlist = new ArrayList();
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
			if(datahash.ContainsKey("giftUserList"))
			{
				oldlist = datahash["giftUserList"] as ArrayList; 	
			}
		}
		
		return oldlist;
	}
	
	public static void removeGiftList()
	{
		// Deletes "giftUserList", so the next getGiftList returns an empty list.
		Hashtable datahash = new Hashtable();
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
			if(datahash.ContainsKey("giftUserList"))
			{
				datahash.Remove("giftUserList");
				PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));	
			}
		}
	}
	
	//gift date
	public static int getCurrentGiftDate()
	{
		// The stored value is read back through ToString and int.Parse, so a number saved by
		// setCurrentGiftDate returns as the same int; with no social data or no "currentGiftDate"
		// the result is 0.
		Hashtable datahash = new Hashtable();
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
			if(datahash.ContainsKey("currentGiftDate"))
			{
				return int.Parse(datahash["currentGiftDate"].ToString()); 	
			}
		}
		
		return 0;
	}
	
	public static void setCurrentGiftDate(int date)
	{
		// Overwrites "currentGiftDate" while keeping every other social entry, creating the store
		// if it is empty.
		Hashtable datahash = new Hashtable();
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		datahash["currentGiftDate"] = date;
		PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
	}
	
	//collectable
	public static int getCollectableCount(string collectableID)
	{
		// Counts live in the separate collectable store, one top-level key per collectable ID; an
		// ID never added reads as 0.
		string datastring = PlayerPrefs.GetString(collectableKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		int count = 0;
		if(datahash.ContainsKey(collectableID))
		{
			count = int.Parse(datahash[collectableID].ToString()); 	
		}
		return count;
	}
	
	public static void addCollectable(string collectableID)
	{
		// Increments the ID's count by one, starting from 0 when absent, so the first call stores
		// 1 and a second stores 2.
		string datastring = PlayerPrefs.GetString(collectableKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		int count = 0;
		if(datahash.ContainsKey(collectableID))
		{
			count = int.Parse(datahash[collectableID].ToString()); 	
		}
		
		count++;
		datahash[collectableID] = count;
		PlayerPrefs.SetString(collectableKey,MiniJsonExtensions.toJson(datahash));
	}
	
	public static void removeCollectable(string collectableID)
	{
		string datastring = PlayerPrefs.GetString(collectableKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		if(datahash.ContainsKey(collectableID))
		{
			int count = int.Parse(datahash[collectableID].ToString()); 	
			// The count stops at 0: removing from a stored 0 writes 0 again, while an ID with no
			// entry is left untouched and nothing is written.
			if(count > 0) count--;
			datahash[collectableID] = count;
			PlayerPrefs.SetString(collectableKey,MiniJsonExtensions.toJson(datahash));
		}
	}
	
	//score
	public static void setFBScoreSync(bool isSync)
	{
		// Only the "sync" flag inside the nested "facebookScore" table changes; a stored "score"
		// is kept, and the nested table is created when missing.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		Hashtable scoreHash = new Hashtable();
		if(datahash.ContainsKey("facebookScore"))
		{
			scoreHash = datahash["facebookScore"] as Hashtable; 	
		}
		scoreHash["sync"] = isSync;
		datahash["facebookScore"] = scoreHash;
		PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
	}
	
	/// <summary>
	/// Writes score and sync together into "facebookScore", replacing any previous score whether
	/// higher or lower.
	/// </summary>
	public static void setFBScore(int score, bool isSync)
	{
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		Hashtable scoreHash = new Hashtable();
		if(datahash.ContainsKey("facebookScore"))
		{
			scoreHash = datahash["facebookScore"] as Hashtable; 	
		}
		scoreHash["sync"] = isSync;
		scoreHash["score"] = score;
		datahash["facebookScore"] = scoreHash;
		PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
	}
	
	public static bool getFBScoreSync()
	{
		// A missing store, entry or flag counts as synced, so only an explicitly stored false
		// reports the score as unsynced.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable(); 
		
		if(datastring == string.Empty)
		{
			return true;
		}
		datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		
		Hashtable scoreHash = new Hashtable();
		if(!datahash.ContainsKey("facebookScore"))
		{
			return true;
		}
		
		scoreHash = datahash["facebookScore"] as Hashtable; 
		
		if(scoreHash.ContainsKey("sync"))
		{
			return bool.Parse(scoreHash["sync"].ToString()); 	
		}
		
		return true;
	}
	
	public static int getFBScore()
	{
		// Returns 0 unless a "score" field exists under "facebookScore".
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable(); 
		
		if(datastring == string.Empty)
		{
			return 0;
		}
		
		datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		
		Hashtable scoreHash = new Hashtable();
		if(!datahash.ContainsKey("facebookScore"))
		{
			return 0;
		}
		scoreHash = datahash["facebookScore"] as Hashtable; 
		
		if(scoreHash.ContainsKey("score"))
		{
			return int.Parse(scoreHash["score"].ToString()); 	
		}
		
		return 0;
	}
	
	//achievement
	public static void setFBAchievement(string identifier, float percent)
	{
		// Achievements nest two levels deep: "facebookAchievement" maps each identifier to a table
		// with "sync" and "percent". Setting a percent always marks that item unsynced, even when
		// the value is unchanged; setFBAchievementSync(identifier, true) clears it.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		Hashtable achievementHash = new Hashtable();
		if(datahash.ContainsKey("facebookAchievement"))
		{
			achievementHash = datahash["facebookAchievement"] as Hashtable; 	
		}
		
		Hashtable itemHash = new Hashtable();
		if(achievementHash.ContainsKey(identifier))
		{
			itemHash = achievementHash[identifier] as Hashtable; 	
		}
		
		itemHash["sync"] = false;
		itemHash["percent"] = percent;
		achievementHash[identifier] = itemHash;
		datahash["facebookAchievement"] = achievementHash;
		PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
	}
	
	public static void setFBAchievementSync(string identifier, bool isSync)
	{
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable();
		if(datastring != string.Empty)
		{
			datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		}
		
		Hashtable achievementHash = new Hashtable();
		if(datahash.ContainsKey("facebookAchievement"))
		{
			achievementHash = datahash["facebookAchievement"] as Hashtable; 	
		}
		
		Hashtable itemHash = new Hashtable();
		if(achievementHash.ContainsKey(identifier))
		{
			itemHash = achievementHash[identifier] as Hashtable; 	
		}
		
		// Only sync changes here; a stored percent stays, and an identifier seen for the first
		// time gets an item with sync but no percent.
		itemHash["sync"] = isSync;
		achievementHash[identifier] = itemHash;
		datahash["facebookAchievement"] = achievementHash;
		PlayerPrefs.SetString(socialKey,MiniJsonExtensions.toJson(datahash));
	}
	
	public static bool getFBAchievementSync(string identifier)
	{
		// Each missing level (store, "facebookAchievement", identifier, "sync") returns true; a
		// stored flag is read back through bool.Parse of its text.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable(); 
		if(datastring == string.Empty)
		{
			return true;
		}
		datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		
		Hashtable achievementHash = new Hashtable();
		if(!datahash.ContainsKey("facebookAchievement"))
		{
			return true;
		}
		
		achievementHash = datahash["facebookAchievement"] as Hashtable; 
		
		Hashtable itemHash = new Hashtable();
		if(!achievementHash.ContainsKey(identifier))
		{
			return true;
		}
		
		itemHash = achievementHash[identifier] as Hashtable; 
		
		if(itemHash.ContainsKey("sync"))
		{
			return bool.Parse(itemHash["sync"].ToString()); 	
		}
		
		return true;
	}
	
	public static float getFBAchievementPercent(string identifier)
	{
		// Returns 0 when any level is missing, including an item created by setFBAchievementSync
		// alone; otherwise the stored percent text is parsed as a float.
		string datastring = PlayerPrefs.GetString(socialKey,string.Empty);
		Hashtable datahash = new Hashtable(); 
		
		if(datastring == string.Empty)
		{
			return 0;
		}
		
		datahash = MiniJsonExtensions.hashtableFromJson(datastring);
		
		Hashtable achievementHash = new Hashtable();
		if(!datahash.ContainsKey("facebookAchievement"))
		{
			return 0;
		}
		
		achievementHash = datahash["facebookAchievement"] as Hashtable; 
		
		Hashtable itemHash = new Hashtable();
		if(!achievementHash.ContainsKey(identifier))
		{
			return 0;
		}
		
		itemHash = achievementHash[identifier] as Hashtable; 
		
		if(itemHash.ContainsKey("percent"))
		{
			return float.Parse(itemHash["percent"].ToString()); 	
		}
		
		return 0;
	}
}
