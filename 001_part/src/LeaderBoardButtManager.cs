/*
 * Shows a friends leaderboard of any length using eight row objects. A fetch through the session
 * manager passes the list to GetFriendList, which sets the scroll bounds, and SetFriend then fills
 * rows 0 to 7. After that, Update gives a row that scrolls past the top or bottom edge the entry
 * eight places further on or back. activeNow is cleared by CloseLeaderboard so that a fetch
 * finishing late changes nothing. On failure, or with no valid session, the rows are hidden and
 * the login button is shown.
 */
using UnityEngine;
using System.Collections;

public class LeaderBoardButtManager : MonoBehaviour
{
	static public LeaderBoardButtManager instance;
	
	public Scroll scrollScript;
	
	public int numOfFriend = 0;
	public ArrayList friendList;
	public LeaderBoardButtGroup[] leaderBoardButtonGroup = new LeaderBoardButtGroup[8];
	
	public string facebookAppId = "YOUR_FACEBOOK_APP_ID";
	[HideInInspector]
	public float buttonGap = 0.3f;
	public bool activated;
	public bool activeNow = true;
	public string userId;
	
	public void Awake ()
	{
		instance = this;
	}
	
	public void Start()
	{
		activeNow = true;
		
		foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
			if(!groupTemp.gameObject.active) groupTemp.gameObject.SetActive(true);
	}
	
	public void Update()
	{
		foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
		{
			// Moving a row forward needs idPos + 8 to exist. With 12 friends, row 3 can become 11,
			// but row 4 stays because 4 < 4 is false. Moving back needs idPos to be 8 or more.
			if(groupTemp.thisTrans.position.y > 1.2f && groupTemp.idPos < (numOfFriend - 8))
				SetFriend(groupTemp.idPos + 8);
			else if(groupTemp.thisTrans.position.y < -1.2f && groupTemp.idPos > 7)
				SetFriend(groupTemp.idPos - 8);
		}
		
		
	}
	
	public void GetFriendList(ArrayList inputList)
	{
		if(activeNow)
		{
			friendList = inputList;
			numOfFriend = friendList.Count;
			
			// Five rows fit in view, so only the extra ones add scroll range: 12 friends give yMax
			// = 7 * 0.3 = 2.1.
			if(numOfFriend > 5) {
				scrollScript.bound.yMax = (numOfFriend - 5) * buttonGap;
				Debug.Log("scroll ymax " + scrollScript.yMax);
			}
			else scrollScript.bound.yMax = 0;
			
			scrollScript.bound.yMin = 0;
			Debug.Log("numOfFriend : " + numOfFriend);
		}
	}
	
	public void SetFriend(int index)
	{
		Debug.Log("try set friend rank : " + index);
		// Lists over eight entries recycle slots by index % 8 and place each entry at index *
		// -buttonGap. Index 10 uses slot 2 at y -3.0. Each entry needs "score" (numeric, or
		// int.Parse throws), "name", "url_pic" and "id".
		if(numOfFriend > 8) {
			Hashtable tableTemp = friendList[index] as Hashtable;
			
			leaderBoardButtonGroup[index % 8].SetScore(int.Parse(tableTemp["score"].ToString()));
			leaderBoardButtonGroup[index % 8].SetName(tableTemp["name"].ToString());
			leaderBoardButtonGroup[index % 8].SetSpritePic(tableTemp["url_pic"].ToString());
			leaderBoardButtonGroup[index % 8].idPos = index;
			leaderBoardButtonGroup[index % 8].SetRank(index + 1);
			
			if(tableTemp["id"].ToString() == userId) {	
				Debug.Log("playerfound force bg");
				leaderBoardButtonGroup[index % 8].ForceSetBg(true);
				
				// For the player's own entry, a higher local Control.score replaces the stored
				// score on screen.
				if(Control.score > int.Parse(tableTemp["score"].ToString()))
					leaderBoardButtonGroup[index % 8].SetScore(Control.score);
			}
			else leaderBoardButtonGroup[index % 8].ForceSetBg(false);
				
			
			
			float posTemp = index * -buttonGap;
			leaderBoardButtonGroup[index % 8].thisTrans.localPosition = new Vector3(leaderBoardButtonGroup[index % 8].thisTrans.localPosition.x
			                                                   		,posTemp,leaderBoardButtonGroup[index % 8].thisTrans.localPosition.z);
		}
		else if(index >= numOfFriend) {
			Debug.Log("friend null deactivate object : " + index);
			leaderBoardButtonGroup[index].gameObject.SetActiveRecursively(false);
		}
		
		else
		{
			Debug.Log("freind valid > set friend data : " + index);
			Hashtable tableTemp = friendList[index] as Hashtable;
			
			leaderBoardButtonGroup[index].SetScore(int.Parse(tableTemp["score"].ToString()));
			leaderBoardButtonGroup[index].SetName(tableTemp["name"].ToString());
			leaderBoardButtonGroup[index].SetSpritePic(tableTemp["url_pic"].ToString());
			leaderBoardButtonGroup[index].idPos = index;
			leaderBoardButtonGroup[index].SetRank(index + 1);
			
			if(tableTemp["id"].ToString() == userId) {	
				Debug.Log("playerfound force bg");
				leaderBoardButtonGroup[index].ForceSetBg(true);
				
				if(Control.score > int.Parse(tableTemp["score"].ToString()))
					leaderBoardButtonGroup[index].SetScore(Control.score);
			}
				
			
			// Short lists are moved down by three gaps: index 2 with gap 0.3 sits at -0.6 + 0.9 =
			// 0.3.
			float posTemp = index * -buttonGap + buttonGap * 3;
			
			leaderBoardButtonGroup[index].thisTrans.localPosition = new Vector3(leaderBoardButtonGroup[index].thisTrans.localPosition.x
			                                                   		,posTemp,leaderBoardButtonGroup[index].thisTrans.localPosition.z);
			                                                   		
		}
	}
	
	public void CloseLeaderboard ()
	{   
		activated = false;
		scrollScript.enabled = false;
		Clip.instance.CloseCam();
		// Clearing activeNow makes a later fetch result do nothing. Disabling this component stops
		// Update from moving rows.
		activeNow = false;
		foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
			if(groupTemp.gameObject.active) groupTemp.gameObject.SetActive(false);
		
		this.enabled = false;
		Debug.Log("LeaderBoard destroy");
	}
	
	public void ActiveButtonListMask () 
	{ 
		LoadScreen.instance.Show("CONNNECTING",0.4f);
		
		if (CGMFBManager.Instance().GetSessionValid()) {
			
		
			userId = CGMFBManager.Instance().GetUserId();

			CGMFBManager.Instance().getLeaderBoard(
				(ArrayList friendList) => { // On success
					if(activeNow)
					{
						scrollScript.enabled = true;
						GetFriendList(friendList);
						// The first eight entries fill slots 0 to 7; entries past the end of a
						// short list hide their slot.
						SetFriend(0);
						SetFriend(1);
						SetFriend(2);
						SetFriend(3);
						SetFriend(4);
						SetFriend(5);
						SetFriend(6);
						SetFriend(7);
						activated = true;
						
						Clip.instance.SetRankingMask();
						scrollScript.enabled = true;
	
						LoadScreen.instance.Hide();
					}
				},
				 (string error) => { // On fault 
					Debug.Log("get friend error : " + error);
					Clip.instance.CloseCam();
					LoadScreen.instance.Hide();
					
					EndgameNotification.instance.loginButton.SetActive(true);
					
					foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
						if(groupTemp.gameObject.active) groupTemp.gameObject.SetActive(false);
				}
			); 
		}
		else
			{
				Clip.instance.CloseCam();
				LoadScreen.instance.Hide();
				
				foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
				{
					if(groupTemp.gameObject.active) groupTemp.gameObject.SetActive(false);
				}
				EndgameNotification.instance.loginButton.SetActive(true);
				
			}
		
		}
	
	public void ShowRanking () 
	{
		LoadScreen.instance.Show("CONNNECTING",0.4f);
		
		if(CGMFBManager.Instance().GetSessionValid())
		{
			
			userId = CGMFBManager.Instance().GetUserId();
			CGMFBManager.Instance().getLeaderBoard(
				(ArrayList friendList) => { // On success
					if(activeNow)
					{
						scrollScript.enabled = true;
						// Rows hidden by an earlier failed fetch show again; SetFriend hides the unused ones.
						foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
							if(!groupTemp.gameObject.active) groupTemp.gameObject.SetActive(true);
						GetFriendList(friendList);
						SetFriend(0);
						SetFriend(1);
						SetFriend(2);
						SetFriend(3);
						SetFriend(4);
						SetFriend(5);
						SetFriend(6);
						SetFriend(7);
						activated = true;
						
						Clip.instance.SetRankingMask();
						scrollScript.enabled = true;
						// Unlike ActiveButtonListMask, this path also shows the rows again and
						// opens the clip camera.
						Clip.instance.OpenCam();
						LoadScreen.instance.Hide();
						
					}
				},
				 (string error) => { // On fault 
					Debug.Log("get friend error : " + error);
					Clip.instance.CloseCam();
					LoadScreen.instance.Hide();
					
					EndgameNotification.instance.loginButton.SetActive(true);
					
					foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
						if(groupTemp.gameObject.active) groupTemp.gameObject.SetActive(false);
					EndgameNotification.instance.loginButton.SetActive(true);
				}
			);
			
		}
		else 
		{
			Clip.instance.CloseCam();
			LoadScreen.instance.Hide();
			
			foreach(LeaderBoardButtGroup groupTemp in leaderBoardButtonGroup)
				if(groupTemp.gameObject.active) groupTemp.gameObject.SetActive(false);
			EndgameNotification.instance.loginButton.SetActive(true);
		}
	}
}
