/*
 * Wraps the Android Facebook plugin and Graph API HTTP calls in one lazily created object that
 * handles login, friend and score queries, invites, inbox trades and offline score and achievement
 * sync. Most public calls first check the live session; if it is invalid they start FBAuthenticate
 * and call themselves again once it succeeds. Results come back through caller actions, run from
 * HTTP finish delegates or from the plugin's global dialog events, which every call subscribes to
 * and unsubscribes from. Scores, achievements, gifts and collectables persist through SocialData,
 * whose sync flags let unsent reports go out again on a later call. Server time is a base from one
 * query plus device seconds elapsed since that reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CGMFBManager
{
	/// <summary>
	/// Inserted into the leaderboard scores URL.
	/// </summary>
	private const string app_id = "YOUR_FACEBOOK_APP_ID";
	private static CGMFBManager instance = null;
	/// <summary>
	/// Asks the plugin each time rather than reading the cached isSessionValid field, so it follows
	/// logins that end outside this class.
	/// </summary>
	public bool IsSessionValid {
		get { return GetSessionValid(); }
	}
	private const string fbBaseURL = "https://graph.facebook.com/";
	/// <summary>
	/// Stays empty until a getMe response has been parsed.
	/// </summary>
	private string userID = string.Empty;
	/// <summary>
	/// Refreshed from the plugin at construction and after login; the request methods call
	/// getAccessToken directly instead of reading this copy.
	/// </summary>
	private string accesstoken = string.Empty;

	private bool isFBFind = false;
	private bool isGetServerTime = false;

	/// <summary>
	/// Written at construction and in loginFinish; the public checks read the plugin instead.
	/// </summary>
	private bool isSessionValid = false;

	public string GetUserId ()
	{
		return userID;
	}

	public bool GetSessionValid ()
	{
		return FacebookAndroid.isSessionValid ();
	}

	public string getAccessToken ()
	{
		return FacebookAndroid.getAccessToken ();
	}

	public void showDialog (string dialogType, Dictionary<string,string> message)
	{
		FacebookAndroid.showDialog (dialogType, message);
	}	

	/// <summary>
	/// Seconds value taken from the server-time query; getServerTime adds local elapsed time to it.
	/// </summary>
	private int fbServerTime;
	/// <summary>
	/// Device clock at the moment fbServerTime was received; together they form the base for
	/// getServerTime.
	/// </summary>
	private DateTime appAppearTime;

	/// <summary>
	/// Lazily creates the shared object on first use, which runs the plugin init in the
	/// constructor; the constructor is also public, so a second instance is possible.
	/// </summary>
	public static CGMFBManager Instance ()
	{
		if (instance == null) {
			instance = new CGMFBManager ();
		}
		return instance;

	}

	/// <summary>
	/// Initializes the plugin before any session query, sets the login permission list, and flushes
	/// pending reports when a session already exists.
	/// </summary>
	public CGMFBManager ()
	{

		FacebookAndroid.init ();

		List<object> permissions = FacebookAndroid.getSessionPermissions ();

		this.permissions = new string[] {
		"user_games_activity",
		"publish_actions", 
		"friends_games_activity",
		"user_likes"
		};

		isSessionValid = GetSessionValid ();

		// With a live session, any achievements or score saved while offline are sent now; without
		// one, both report methods would return at their own session check anyway.
		if (GetSessionValid ()) {

			accesstoken = getAccessToken ();
			reportFBAchievement ();
			reportFBScore ();
		}
	}

	/// <summary>
	/// Asynchronous: callers must wait for the response before GetUserId returns a value.
	/// </summary>
	public void getMe ()
	{
		CGMHTTPRequest meRequest = CGMHTTPRequest.requestWithURL (fbBaseURL + "me?access_token=" + (getAccessToken ()));

		meRequest.finishDelegate = (CGMHTTPRequest request) => {
			if (request.error != null) {
				Debug.Log ("error : " + (request.error));
				// Only timeouts are asked again, as the reports do; other errors wait for the next
				// call, so an offline device does not keep issuing requests.
				if (request.error.Contains ("timed out"))
					getMe ();
			} else {
				string str = request.responseString;
				Debug.Log ("request me : " + str);
				Hashtable meJsonHashtable = MiniJsonExtensions.hashtableFromJson (str);

				// Keeps the Graph "id" field as a string; a response without "id" makes the
				// indexer yield null and ToString throw inside the delegate.
				userID = meJsonHashtable ["id"].ToString ();
			}
		};
		meRequest.Send ();	
	}

	/// <summary>
	/// Clears isGetServerTime before the request, then fills fbServerTime from the FQL reply and
	/// triggers the gift check through getDeviceTime.
	/// </summary>
	public void getFBServerTime ()
	{
		isGetServerTime = false;
		string inputFQL = "SELECT now() FROM link_stat WHERE url =\"facebook.com\"";

		// Example: url ="facebook.com" becomes url+=%22facebook.com%22, so the query survives in
		// the URL.
		inputFQL = convertStringFQLRequest (inputFQL);
		string urlServerTime = fbBaseURL + "fql?q=" + (inputFQL);
		Debug.Log ("urlServerTime " + urlServerTime);
		CGMHTTPRequest getServerTimeRequest = CGMHTTPRequest.requestWithURL (urlServerTime);

		getServerTimeRequest.finishDelegate = (CGMHTTPRequest request) => {
			if (request.error != null) {
				Debug.Log ("error : " + request.error);
			} else {
				Debug.Log ("response : " + request.responseString);
				Hashtable serverTimeJsonData = MiniJsonExtensions.hashtableFromJson (request.responseString);
				Debug.Log ("serverTime : " + serverTimeJsonData);
				foreach (var key in serverTimeJsonData.Keys)
					Debug.Log (key.ToString ());
				// The reply is expected as {"data":[{"anon":<seconds>}]}; the first row's "anon"
				// value is the server time, and a missing key or empty array throws here.
				ArrayList serverTimeDataArray = serverTimeJsonData ["data"] as ArrayList;
				Debug.Log ("data : " + serverTimeDataArray);
				Hashtable dataDetail = serverTimeDataArray [0] as Hashtable;
				Debug.Log ("serverTime : " + dataDetail ["anon"].ToString ());
				fbServerTime = Int32.Parse (dataDetail ["anon"].ToString ());
				// Must follow the assignment above, so the device timestamp pairs with the fresh
				// server value before checkGiftList reads getServerTime.
				getDeviceTime ();
			}
		};
		getServerTimeRequest.Send ();


	}

	/// <summary>
	/// Stamps the local clock as the partner of fbServerTime, then re-evaluates the gift list with
	/// that base.
	/// </summary>
	public void getDeviceTime ()
	{
		appAppearTime = DateTime.Now;

		checkGiftList ();
	}

	private void checkGiftList ()
	{
		int SECONDS_IN_HOUR = 3600;
		int GIFT_DAYS = 7;

		int serverTime = getServerTime ();
		int timeToNextMonday = (SECONDS_IN_HOUR * GIFT_DAYS) - serverTime;
		int giftDate = Mathf.FloorToInt (timeToNextMonday / (SECONDS_IN_HOUR * 24));

		// Only a change in the computed gift date clears the stored gift list and saves the new
		// date; an equal value leaves saved gifts untouched.
		if (SocialData.getCurrentGiftDate () != (giftDate)) {
			SocialData.removeGiftList ();
			SocialData.setCurrentGiftDate (giftDate);
			SocialData.Save ();
		}
	}

	/// <summary>
	/// Example: fbServerTime 1000 and 30.7 seconds since appAppearTime gives 1000 + 30 = 1030,
	/// because the fraction is floored. Meaningful only after a server-time reply has set both
	/// fields.
	/// </summary>
	public int getServerTime ()
	{
		return fbServerTime + (int)Math.Floor ((DateTime.Now - appAppearTime).TotalSeconds);
	}

	/// <summary>
	/// Removes itself and loginFailed so the handlers do not pile up across attempts, then
	/// refreshes session state and flushes pending reports.
	/// </summary>
	private void loginFinish ()
	{
		Debug.Log ("loginFinish");
		FacebookManager.sessionOpenedEvent -= loginFinish;
		FacebookManager.loginFailedEvent -= loginFailed;
		isSessionValid = GetSessionValid ();
		accesstoken = getAccessToken ();
		reportFBAchievement ();
		reportFBScore ();
	}

	/// <summary>
	/// Only unsubscribes and logs; reporting the failure to the caller is left to the per-call
	/// delegate FBAuthenticate adds.
	/// </summary>
	private void loginFailed (string error)
	{
		Debug.Log ("loginFail");
		FacebookManager.sessionOpenedEvent -= loginFinish;
		FacebookManager.loginFailedEvent -= loginFailed;
		Debug.Log ("error : " + error);
	}

	public delegate void LoginFinishDelegate ();

	public LoginFinishDelegate loginDelegate;

	/// <summary>
	/// When the session is already valid, neither action runs, so callers check the session first
	/// and call it only when a login is needed.
	/// </summary>
	public void FBAuthenticate (Action loginFinish, Action<string> loginFaild)
	{
		if (!GetSessionValid ()) {
			// The private loginFinish and loginFailed refresh the session first; then the caller's
			// action for the answer runs once, and both of this attempt's listeners leave.
			Action opened = null;
			Action<string> failed = null;
			opened = delegate() {
				FacebookManager.sessionOpenedEvent -= opened;
				FacebookManager.loginFailedEvent -= failed;
				loginFinish ();
			};
			failed = delegate(string error) {
				FacebookManager.sessionOpenedEvent -= opened;
				FacebookManager.loginFailedEvent -= failed;
				loginFaild (error);
			};
			// Added before the per-call delegates, so the session state and token are refreshed
			// before the caller's loginFinish runs again into a request method.
			FacebookManager.sessionOpenedEvent += this.loginFinish;
			FacebookManager.loginFailedEvent += this.loginFailed;
			FacebookManager.sessionOpenedEvent += opened;
			FacebookManager.loginFailedEvent += failed;
			// Falls back to the default list when the array was left empty.
			if (permissions.Length == 0)
				permissions = new string[] { "user_games_activity", "publish_actions", "friends_games_activity", "user_likes" };
			FacebookAndroid.loginWithReadPermissions (permissions);
		} else
			Debug.Log ("Facebook is Authenticated");
	}

	private string[] permissions;

	public int itemIdGot = 0;
	/// <summary>
	/// int.Parse throws on a non-numeric or empty itemID; itemIdGot keeps its old value in that
	/// case.
	/// </summary>
	public void recivedItem (string itemID)
	{
		itemIdGot = int.Parse (itemID);
	}

	/// <summary>
	/// Returns the last value stored by recivedItem, or 0 before any.
	/// </summary>
	public int sentToJava ()
	{
		return itemIdGot;
	}

	//when press Invite Button -- Show Friend dialog
	public void sendInviteFriend (ArrayList friendUserIDList, Action<string> sendInviteHandler, Action<string> errorHandler)
	{
		//facebook don't authentice
		if (!GetSessionValid ()) {
			// A login calls back into this method; a failed one is passed to errorHandler.
			FBAuthenticate (delegate() {				
				sendInviteFriend (friendUserIDList, sendInviteHandler, errorHandler);
			},
				delegate(string error) {
				if (errorHandler != null)
					errorHandler (error);
			});
			return;
		}		

		// An empty list shows no dialog and calls neither handler.
		if (friendUserIDList.Count > 0) {
			string friendToIDs = string.Empty;
			// Joins at most the first 50 IDs; example: ["11","22","33"] gives "11,22,33".
			for (int i = 0; i < friendUserIDList.Count && i < 50; i++) {
				if (i > 0)
					friendToIDs = friendToIDs + ",";
				friendToIDs += friendUserIDList [i];
			}
			Dictionary<string, string> inviteData = new Dictionary<string, string> ();
			inviteData.Add ("type", "invite");
			inviteData.Add ("message", "test invite");
			// The request's data field carries this small JSON object, which LoadInboxData later
			// reads back through its "type" key.
			string inviteDataJSON = inviteData.toJson ();
			Dictionary<string, string> inviteMessage = new Dictionary<string, string> ();
			inviteMessage.Add ("message", "Check out UndeadSoccer");
			inviteMessage.Add ("to", friendToIDs);
			inviteMessage.Add ("title", "Invite Friends");
			inviteMessage.Add ("data", inviteDataJSON);
			// The caller's handlers are subscribed to the plugin's global dialog events; the extra
			// delegates remove them on the first non-null URL or error.
			if (sendInviteHandler != null) {
				FacebookManager.dialogCompletedWithUrlEvent += sendInviteHandler;

				FacebookManager.dialogCompletedWithUrlEvent += delegate(string url) {
					if (url != null) {
						FacebookManager.dialogCompletedWithUrlEvent -= sendInviteHandler;
						FacebookManager.dialogFailedEvent -= errorHandler;
					}
				};
			}
			
			if (errorHandler != null) {
				FacebookManager.dialogFailedEvent += errorHandler;
				FacebookManager.dialogFailedEvent += delegate(string error) {
					if (error != null) {
						FacebookManager.dialogCompletedWithUrlEvent -= sendInviteHandler;
						FacebookManager.dialogFailedEvent -= errorHandler;
					}
				};
			}

			// Completion and failure arrive only through the events subscribed above.
			showDialog ("apprequests", inviteMessage);
		}
	}

	/// <summary>
	/// Shows the request dialog with no recipients and no callbacks attached.
	/// </summary>
	public void ShowInvite ()
	{
		Dictionary<string,string> dic = new Dictionary<string, string> (); 
		dic.Add ("method", "apprequest");
		dic.Add ("message", "Check out UndeadSoccer.");

		showDialog ("apprequests", dic);
	}

	//if isAppUser = true will only return friends who have already logged into your app
	//if isAppUser = false will return every friends of user
	public void getFriends (bool isAppUser, Action<ArrayList> getFriendHandler, Action<string> errorHandler)
	{

		if (!GetSessionValid ()) {
			FBAuthenticate (delegate() {
				getFriends (isAppUser, getFriendHandler, errorHandler);
			},
				delegate (string error) {
				if (errorHandler != null)
					errorHandler (error);
			});
			return;
		}
		

		// FQL takes the flag as '1' or '0', matching is_app_user.
		int isApp = 0;
		if (isAppUser)
			isApp = 1; 		
		ArrayList friendsList = new ArrayList ();
		string friendFQL = "SELECT uid,name,pic_square FROM user WHERE is_app_user = '" + isApp + "' AND uid IN (SELECT uid2 FROM friend WHERE uid1 = me()) order by name";
		friendFQL = convertStringFQLRequest (friendFQL);
		string requestURL = fbBaseURL + "fql?q=" + friendFQL + "&access_token=" + getAccessToken ();
		Debug.Log ("requestURL " + fbBaseURL + "fql?q=" + friendFQL);
		friendRequest = CGMHTTPRequest.requestWithURL (requestURL);

		// Stored in friendRequest, so a newer getFriends call replaces the field's reference,
		// while each request still runs its own finish delegate.
		friendRequest.finishDelegate = (CGMHTTPRequest request) => {
			if (request.error != null) {
				// With a null errorHandler, a failed request reports nothing.
				if (errorHandler != null) {
					errorHandler (request.error);
					return;
				}
			} else {
				Hashtable friendJsonData = MiniJsonExtensions.hashtableFromJson (request.responseString);
				foreach (var key in friendJsonData.Keys)
					key.ToString ();
				ArrayList friendDataArray = new ArrayList ();
				// A reply without "data" leaves the list empty, and the handler receives an empty
				// ArrayList.
				if (friendJsonData.ContainsKey ("data")) {

					friendDataArray = friendJsonData ["data"] as ArrayList;
				} else
					Debug.Log ("not have key 'data'");
				foreach (Hashtable friend in friendDataArray) {
					FacebookData data;
					
					data = new FacebookData ();
					data.userID = friend ["uid"].ToString ();
					// Names may come back with hex character references such as &#x41;, which
					// DecodeHtmlChars turns into characters.
					data.userName = DecodeHtmlChars(friend ["name"].ToString ());
					data.userPicURL = friend ["pic_square"].ToString (); 
					friendsList.Add (data);
				}
				if (getFriendHandler != null) {
					getFriendHandler (friendsList);
				}
			}
		};
		
		friendRequest.Send ();
	}//end getFriends



	public CGMHTTPRequest friendRequest;
	public CGMHTTPRequest pictureRequest;
	public CGMHTTPRequest inboxRequest;

	/// <summary>
	/// A failed login here calls nothing: its failure delegate is empty and errorHandler is not
	/// used.
	/// </summary>
	public void getLeaderBoard (Action<ArrayList> getLeaderBoardHandler, Action<string> errorHandler)
	{
		if (!GetSessionValid ()) {			
			Debug.Log ("Session not Valid");
			FBAuthenticate (delegate() {
				getLeaderBoard (getLeaderBoardHandler, errorHandler);
			},
				delegate(string error) {
			});
			return;
		}
		
		ArrayList leaderBoardList = new ArrayList ();
		string requestURL = fbBaseURL + "//" + app_id + "/" + "scores?access_token=" + getAccessToken ();
		Debug.Log ("requestURL " + fbBaseURL + "//" + app_id + "/" + "scores");
		CGMHTTPRequest leaderBoardRequest = CGMHTTPRequest.requestWithURL (requestURL);
		
		leaderBoardRequest.finishDelegate = (CGMHTTPRequest request) => {
			if (request.error != null) {
				Debug.Log ("leaderBoardRequest error : " + request.error);
				if (errorHandler != null) {
					errorHandler (request.error);
				}
			} else {
				Debug.Log ("leaderBoardRequest response : " + request.responseString);
				Hashtable responseData = MiniJsonExtensions.hashtableFromJson (request.responseString);
				Debug.Log ("responseData : " + responseData);
				foreach (var key in responseData.Keys)
					key.ToString ();
				ArrayList dataResponse = new ArrayList ();
				if (responseData.ContainsKey ("data")) {
					dataResponse = responseData ["data"] as ArrayList;								
					Debug.Log ("data : " + dataResponse);
				} else
					Debug.Log ("not have key 'data'");
				// Each entry in "data" is expected to carry a "user" object with id and name plus
				// a score; a missing field throws inside the delegate.
				foreach (Hashtable scoreData in dataResponse) {
					Hashtable leaderBoardEntry = new Hashtable ();
					Hashtable userData = scoreData ["user"] as Hashtable;
					leaderBoardEntry.Add ("id", userData ["id"].ToString ());
					leaderBoardEntry.Add ("name", userData ["name"].ToString ());
					// The picture URL is built from the user id; the conversion only changes
					// spaces and double quotes, so a numeric id passes through unchanged.
					leaderBoardEntry.Add ("url_pic", convertStringFQLRequest(fbBaseURL + leaderBoardEntry ["id"] + "/picture"));
					leaderBoardEntry.Add ("score", scoreData ["score"].ToString ());					
					leaderBoardList.Add (leaderBoardEntry);
				}
				if (getLeaderBoardHandler != null) {					
					getLeaderBoardHandler (leaderBoardList);
				}
			}
		};
		
		leaderBoardRequest.Send ();
	}

	/// <summary>
	/// Result goes through picUrlHandler with the picture URL, or with a default image URL when the
	/// reply has no "picture" field.
	/// </summary>
	public void GetPic (string userId, Action<string> picUrlHandler, Action<string> errorHandler)
	{
		string urlGet;
		if (!GetSessionValid ()) {
			FBAuthenticate (delegate() {
				GetPic (userId, picUrlHandler, errorHandler);
			},
			delegate(string error) {
				if (errorHandler != null)
					errorHandler (error);
			});
			return;
		}
		
		string requestURL = fbBaseURL + userId + "?fields=picture&access_token=" + getAccessToken ();
		
		pictureRequest = CGMHTTPRequest.requestWithURL (requestURL);
		
		pictureRequest.finishDelegate = (CGMHTTPRequest message) => {
			if (message.error != null) {
				Debug.Log ("picRequest error : " + message.error);
				if (errorHandler != null) {
					errorHandler (message.error);
				}
			} else {
				Debug.Log ("friendRequest response : " + message.responseString);
				Hashtable picJsonData = MiniJsonExtensions.hashtableFromJson (message.responseString);
				Hashtable picDataHashtable;
				Hashtable dataSquare = new Hashtable ();					

				// Reads picture.data.url from the Graph reply.
				if (picJsonData.ContainsKey ("picture")) {				
					picDataHashtable = picJsonData ["picture"] as Hashtable;
					dataSquare = picDataHashtable ["data"] as Hashtable;
					urlGet = dataSquare ["url"].ToString ();					
					picUrlHandler (urlGet);
					Debug.Log ("have pic > url : " + urlGet.ToString ());
				} else {
					Debug.Log ("not have key 'picture url'");
					// Used when the user has no picture data, so the handler still receives some
					// URL.
					urlGet = "https://profile-images.example/default_profile_q.jpg";//not found user
					picUrlHandler (urlGet);
				}
			}
		};		
		pictureRequest.Send ();
	}

	private void showFriendData (ArrayList friendsList)
	{
		Debug.Log ("showFriendData");
		foreach (FacebookData data in friendsList) {
			Debug.Log ("userid : " + data.userID + "\nusername : " + data.userName);
		}
	}

	private void errorLog (string log)
	{
		Debug.Log ("error : " + log);
	}

	/// <summary>
	/// Logs per type: gifts stop after itemSendID, other types add itemRequestID and step, and
	/// offers also add tradeRequestID.
	/// </summary>
	private void showInboxData (ArrayList inboxDataList)
	{
		foreach (InboxData data in inboxDataList) {
			Debug.Log ("request_id : " + data.requestID + "\nsender_id : " + data.senderID + "\nrecipient_id : " + data.recipientID + "\ncreateTime : " + data.createTime + "\ntype : " + data.type + "\nitemSendID : " + data.itemSendID);
			if (data.type != "gift") {
				Debug.Log ("itemRequestID : " + data.itemRequestID + "\nstep : " + data.step);
				if (data.type == "offer") {
					Debug.Log ("tradeRequestID : " + data.tradeRequestID);
				}			
			}			
		}
		Debug.Log ("==================================================================");
	}
	
	/// <summary>
	/// Sends every id in deleteList as one Graph batch request. Example: ["123","456"] posts
	/// batch=[{"method":"DELETE","relative_url":"123"},{"method":"DELETE","relative_url":"456"}].
	/// </summary>
	public void clearFBRequestList (ArrayList deleteList)
	{
		CGMHTTPFormRequest delRequest = CGMHTTPFormRequest.requestWithURL (fbBaseURL + "/" + "me");
		string deleteStr = "[";
		ArrayList delDataBatch = new ArrayList ();
		for (int i = 0; i < deleteList.Count; i++) {			
			Dictionary<string, string> deleteData = new Dictionary<string, string> ();
			deleteData.Add ("method", "DELETE");
			deleteData.Add ("relative_url", deleteList [i].ToString ());
			delDataBatch.Add (deleteData);
		}
		deleteStr = deleteStr + "]";
		Debug.Log ("Batch request : " + MiniJSON.jsonEncode (delDataBatch));
		delRequest.SetString ("batch", MiniJSON.jsonEncode (delDataBatch));
		delRequest.SetString ("access_token", getAccessToken ());
		delRequest.finishDelegate = delegate (CGMHTTPFormRequest r) {
			Debug.Log ("Pass");
			if (r.error != null) {
				Debug.Log ("graphRequest response error : " + r.error);
			} else {
				Debug.Log ("Not error");
				// Any successful reply clears the whole saved delete list, even if single batch
				// entries failed.
				if (r.responseString != null) {
					SocialData.clearListDeleteFacebookRequest ();
					SocialData.Save ();
				}
			}
		};
		delRequest.Send ();
	}

	private InboxData LoadInboxData (Hashtable inboxHash)
	{
		return LoadInboxData (inboxHash, false);
	}

	/// <summary>
	/// Turns one app request row into InboxData; the row's "data" field is itself a JSON string
	/// that gives the type and item ids.
	/// </summary>
	private InboxData LoadInboxData (Hashtable inboxHash, bool isExpire)
	{
		InboxData data;
		
		data = new InboxData ();
		data.isExpire = isExpire;
		data.requestID = inboxHash ["request_id"].ToString ();
		data.senderID = inboxHash ["sender_uid"].ToString ();
		data.recipientID = inboxHash ["recipient_uid"].ToString ();
		data.createTime = inboxHash ["created_time"].ToString ();
		string postData = inboxHash ["data"].ToString ();
		Hashtable getSendDataHash = MiniJsonExtensions.hashtableFromJson (postData);

		data.type = getSendDataHash ["type"].ToString ();
		Debug.Log ("request_id : " + data.requestID + "\nsender_id : " + data.senderID + "\nrecipient_id : " + data.recipientID + "\ncreateTime : " + data.createTime + "\ntype : " + data.type);
		// Type decides which keys must exist: invite needs none, gift needs itemSendID, other
		// types add itemRequestID and step, and offer adds tradeRequestID; a missing key makes
		// ToString throw on null.
		if (data.type != "invite") {
			data.itemSendID = getSendDataHash ["itemSendID"].ToString ();
			Debug.Log ("itemSendID : " + data.itemSendID);
			if (data.type != "gift") {			
				data.itemRequestID = getSendDataHash ["itemRequestID"].ToString ();
				data.step = getSendDataHash ["step"].ToString ();
				Debug.Log ("itemRequestID : " + data.itemRequestID + "\nstep : " + data.step);
				if (data.type == "offer") {
					data.tradeRequestID = getSendDataHash ["tradeRequestID"].ToString ();
					Debug.Log ("tradeRequestID : " + data.tradeRequestID);
				}
			}
		}
		// The whole row is kept so callers can reach fields not copied above.
		data.rawData = inboxHash;
		return data;
	}

	/// <summary>
	/// Example: "a=1&amp;b=2" gives {a:1, b:2}. A piece without '=' throws on values[1], a repeated
	/// key makes Add throw, and text after a second '=' is dropped.
	/// </summary>
	private Dictionary<string,string> parseURLParam (string url)
	{
		string[] keyAndValues = url.Split ('&');
		Dictionary<string, string> messageDictionary = new Dictionary<string, string> ();
		foreach (string keyAndValue in keyAndValues) {
			string[] values = keyAndValue.Split ('=');
			string key = values [0];
			string value = values [1];
			Debug.Log ("split Key : " + key + " value : " + value);
			messageDictionary.Add (values [0], values [1]);
		}
		return messageDictionary;
	}
	
	/// <summary>
	/// Answers the inbox entry at itemIndex: for a trade, choice 0 accepts, 1 rejects and any other
	/// value sends back an offer; for other types, 0 accepts and anything else rejects.
	/// Collectables change only once the dialog reports success.
	/// </summary>
	public void choiceSelectTabbed (ArrayList dataList, int itemIndex, int choice, Action<string> completeHandler, Action<string> errorHandler)
	{
		// Throws when the index is out of range or the entry is not InboxData.
		InboxData data = (InboxData)dataList [itemIndex];
		if (data.type == "trade") {

			var tradeDataSend = new Dictionary<string,string> ();	
			var messageOffer = new Dictionary<string,string> ();
			// Fixed item id requested in a counter-offer; it is also what gets removed from
			// collectables when that offer is sent.
			string newItemRequestID = "03";
			if (choice == 0) {
				tradeDataSend.Add ("type", "trade");
				tradeDataSend.Add ("step", "accepted");
				tradeDataSend.Add ("itemSendID", data.itemSendID);
				tradeDataSend.Add ("itemRequestID", data.itemRequestID);
				string postDataJSON = tradeDataSend.toJson ();				

				messageOffer.Add ("message", "Your trading is accepted");
				messageOffer.Add ("to", data.senderID);
				messageOffer.Add ("title", "Trading accepted");
				messageOffer.Add ("data", postDataJSON);
			} else if (choice == 1) {
				tradeDataSend.Add ("type", "trade");
				tradeDataSend.Add ("step", "rejected");
				tradeDataSend.Add ("itemSendID", data.itemSendID);
				tradeDataSend.Add ("itemRequestID", data.itemRequestID);
				string postDataJSON = tradeDataSend.toJson ();				

				messageOffer.Add ("message", "Your trading is rejected");
				messageOffer.Add ("to", data.senderID);
				messageOffer.Add ("title", "Trading rejected");
				messageOffer.Add ("data", postDataJSON);
			} else {
				tradeDataSend.Add ("type", "offer");
				tradeDataSend.Add ("step", "begin");
				tradeDataSend.Add ("itemSendID", data.itemSendID);
				tradeDataSend.Add ("itemRequestID", newItemRequestID);
				tradeDataSend.Add ("tradeRequestID", data.requestID);
				string postDataJSON = tradeDataSend.toJson ();				
				
				messageOffer.Add ("message", "Item is offer.Will you accept?");
				messageOffer.Add ("to", data.senderID);
				messageOffer.Add ("title", "Offer");
				messageOffer.Add ("data", postDataJSON);
			}
			// The caller's handlers are added before completed and failed, so in one event raise
			// they run first; removals made during that raise take effect only from the next
			// raise.
			if (completeHandler != null)
				FacebookManager.dialogCompletedWithUrlEvent += completeHandler;

			if (errorHandler != null)
				FacebookManager.dialogFailedEvent += errorHandler;

			// This call's pair of listeners leaves with the caller's handlers after the first
			// answer, so later dialogs do not run them again.
			Action<string> completed = null;
			Action<string> failed = null;
			completed = delegate(string url) {
				if (url != null) {
					// Counter-offer removes item "03" and accept swaps itemRequestID for
					// itemSendID; reject changes nothing in the collection.
					if ((choice != 0) && (choice != 1)) {
						//remove success offer in inbox					
						url = url.TrimStart ("fbconnect://success?".ToCharArray ());
						SocialData.removeCollectable (newItemRequestID);
						SocialData.Save ();	
					} else if (choice == 0) {
						//plust successed item to collectable						
						SocialData.removeCollectable (data.itemRequestID);
						SocialData.addCollectable (data.itemSendID);
						SocialData.Save ();	
										  
					}

					//del this istner
					if (completeHandler != null)FacebookManager.dialogCompletedWithUrlEvent -= completeHandler;
					if (errorHandler != null)	FacebookManager.dialogFailedEvent -= errorHandler;
					// A null URL or error keeps all four listeners attached until a real answer
					// arrives.
					FacebookManager.dialogCompletedWithUrlEvent -= completed;
					FacebookManager.dialogFailedEvent -= failed;
				}				
			};
			
			failed = delegate(string error) {
				if (error != null) {
					Debug.Log ("send trading error " + error);
					//del this instener
					if (completeHandler != null)FacebookManager.dialogCompletedWithUrlEvent -= completeHandler;
					if (errorHandler != null)FacebookManager.dialogFailedEvent -= errorHandler;
					FacebookManager.dialogCompletedWithUrlEvent -= completed;
					FacebookManager.dialogFailedEvent -= failed;
				}				
			};
			FacebookManager.dialogCompletedWithUrlEvent += completed;
			FacebookManager.dialogFailedEvent += failed;
			showDialog ("apprequests", messageOffer);
			
		}// if trade
		else {

			// Any type other than "trade" is answered as an offer.
			var tradeDataSend = new Dictionary<string,string> ();	
			var messageOffer = new Dictionary<string,string> ();

			if (choice == 0) {
				tradeDataSend.Add ("type", "offer");
				tradeDataSend.Add ("step", "accepted");
				tradeDataSend.Add ("itemSendID", data.itemSendID);
				tradeDataSend.Add ("itemRequestID", data.itemRequestID);
				string postDataJSON = tradeDataSend.toJson ();				
				messageOffer.Add ("message", "Your offer is accepted");
				messageOffer.Add ("to", data.senderID);
				messageOffer.Add ("title", "Offer accepted");
				messageOffer.Add ("data", postDataJSON);
			} else {
				tradeDataSend.Add ("type", "offer");
				tradeDataSend.Add ("step", "rejected");
				tradeDataSend.Add ("itemSendID", data.itemSendID);
				tradeDataSend.Add ("itemRequestID", data.itemRequestID);
				string postDataJSON = tradeDataSend.toJson ();
				
				messageOffer.Add ("message", "Your offer is rejected");
				messageOffer.Add ("to", data.senderID);
				messageOffer.Add ("title", "Offer rejected");
				messageOffer.Add ("data", postDataJSON);
			}
			if (completeHandler != null)
				FacebookManager.dialogCompletedWithUrlEvent += completeHandler;
			
			if (errorHandler != null)
				FacebookManager.dialogFailedEvent += errorHandler;
			
			Action<string> completed = null;
			Action<string> failed = null;
			completed = delegate(string url) {
				// Whichever way the offer is answered, the original trading request is dropped
				// first. Accept gains itemRequestID and gives up itemSendID; reject puts
				// itemSendID back.
				if (url != null) {
					//delete request_id original ,was accepted or rejected
					SocialData.removeTradingRequest (data.tradeRequestID);
					if (choice == 0) {
						//plust successed item to collectable						
						SocialData.addCollectable (data.itemRequestID);
						SocialData.removeCollectable (data.itemSendID);
						SocialData.Save ();	
						
					} else {
						SocialData.addCollectable (data.itemSendID);
						SocialData.Save ();	
					}
					//del this istner
					if (completeHandler != null)FacebookManager.dialogCompletedWithUrlEvent -= completeHandler;
					if (errorHandler != null)FacebookManager.dialogFailedEvent -= errorHandler;
					FacebookManager.dialogCompletedWithUrlEvent -= completed;
					FacebookManager.dialogFailedEvent -= failed;
				}				
			};
			
			failed = delegate(string error) {
				if (error != null) {
					Debug.Log ("send trading error " + error);
					//del this instener
					if (completeHandler != null)FacebookManager.dialogCompletedWithUrlEvent -= completeHandler;
					if (errorHandler != null)FacebookManager.dialogFailedEvent -= errorHandler;
					FacebookManager.dialogCompletedWithUrlEvent -= completed;
					FacebookManager.dialogFailedEvent -= failed;
				}				
			};
			FacebookManager.dialogCompletedWithUrlEvent += completed;
			FacebookManager.dialogFailedEvent += failed;

			showDialog ("apprequests", messageOffer);
		}// if offer
	}


	/// <summary>
	/// Makes only spaces and double quotes URL-safe: spaces become '+' and quotes become %22; all
	/// other characters pass through unchanged.
	/// </summary>
	private string convertStringFQLRequest (string input)
	{
		string inputFQL = input.Replace (' ', '+');
		inputFQL = inputFQL.Replace ("\"", "%22");
		return inputFQL;
	}

	/// <summary>
	/// Saves the score as unsynced before reporting, so a failed or offline send is retried by a
	/// later reportFBScore.
	/// </summary>
	public void setFBLeaderboard (int score)
	{
		SocialData.setFBScore (score, false);
		SocialData.Save ();
		reportFBScore ();
	}

	public void reportFBScore ()
	{
		if (!GetSessionValid ()){
			return;
		}

		// Posts only when the saved score is flagged unsynced; success sets the flag, so the same
		// score is not sent twice.
		if (!SocialData.getFBScoreSync ()) {
			CGMHTTPFormRequest request = CGMHTTPFormRequest.requestWithURL (fbBaseURL + "me/" + "scores");
			request.SetString ("score", SocialData.getFBScore ().ToString ());
			request.SetString ("access_token", getAccessToken ());

			// On a timeout the same request object is sent again, with no retry limit; other
			// errors leave the flag false for a later call.
			request.finishDelegate = (CGMHTTPFormRequest response) => {
				if (response.error != null) {
					Debug.Log ("report Score error : " + response.error);
					if (response.error.Contains ("timed out"))
						request.Send ();
				} else {
					Debug.Log ("send score success");
					SocialData.setFBScoreSync (true);
					SocialData.Save ();

				}
			};
			request.Send ();		
		}

	}//reportFBScore

	/// <summary>
	/// Records progress as unsynced first, then tries to send every unsynced achievement.
	/// </summary>
	public void setFBAchievement (string identifier, float percent)
	{
		SocialData.setFBAchievement (identifier, percent);
		SocialData.Save ();
		reportFBAchievement ();
	}

	public void reportFBAchievement ()
	{
		if (!GetSessionValid ()){
			return;
		}
		
		// Walks the first 66 names of VALVIVEXGameCenter.achievementName and sends one POST for
		// each that is not marked synced; a shorter array throws.
		for (int i = 0; i < 66; i++) {
			// Declared inside the loop, so each finish delegate captures its own identifier
			// instead of sharing the loop counter.
			string identifier = VALVIVEXGameCenter.achievementName [i];
			if (!SocialData.getFBAchievementSync (identifier)) {
				CGMHTTPFormRequest request = CGMHTTPFormRequest.requestWithURL (fbBaseURL + "me/" + "achievements");
				request.SetString ("achievement", "http://www.games.example/games/social/undeadsoccer/achievement/og.php?id=" + identifier);
				request.SetString ("access_token", getAccessToken ());
				
				request.finishDelegate = (CGMHTTPFormRequest response) => {
					if (response.error != null) {
						Debug.Log ("report Achievement error : " + response.error);
						if (response.error.Contains ("timed out"))
							request.Send ();
					} else {
						Debug.Log ("send achievement : " + identifier + " success");
						// Only a successful reply marks this one achievement synced; the others
						// keep their own flags.
						SocialData.setFBAchievementSync (identifier, true);
						SocialData.Save ();
						
					}
				};
				request.Send ();		
			}
		}
	}


	public string DecodeHtmlChars (string aText)
	{
		// Splits on "&#x" so every piece after the first starts with hex digits up to ';'.
		// Example: "A&#x41;B" becomes "AAB". A piece without ';' gives index -1 and Substring
		// throws outside the try.
		string[] split = aText.Split (new[] { "&#x" }, StringSplitOptions.None);
		for (int i = 1; i < split.Length; i++) {
			int index = split [i].IndexOf (';');
			string parse = split [i].Substring(0,index);
		    try {
				// When the hex text does not parse, the catch leaves the piece unchanged but the
				// "&#x" is already gone: "&#xZZ;" becomes "ZZ;".
				int c = Convert.ToInt32 (parse, 16);
				split [i] = (char)c + split [i].Substring (index + 1);
			} catch {
			}
		}
		return string.Join (string.Empty, split);
	}
}
