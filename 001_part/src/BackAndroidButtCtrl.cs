/*
 * Routes the hardware back key to whichever screen is open. Other code sets the static status and
 * the matching static reference. On the frame the Escape key is released, Update runs the one
 * close or back action that status selects.
 */
using UnityEngine;

public class BackAndroidButtCtrl : MonoBehaviour {
	/// <summary>
	/// The current screen code is read on each Escape release: 0 opens the quit popup, 1 to 10 each
	/// call one stored screen's handler, and -1 or any other value does nothing. The reference a
	/// code uses has to be assigned before status is set to it.
	/// </summary>
	[System.NonSerialized]
	static public int status = -1;
	public GameObject quitGamePopup;
	
	[System.NonSerialized]
	static public VALVIVEXMenuItem buttToBack; //status 2
	[System.NonSerialized]
	static public UI_window exitButtToBack; //status3
	[System.NonSerialized]
	static public UI_WindowExitButton exitButtToBack2; //status4
	[System.NonSerialized]
	static public TitleMenuNotification	titleMenuNotification;
	[System.NonSerialized]
	static public CollectibleMenuNotification collectibleMenuNotification; //status1
	[System.NonSerialized]
	static public MainMenuNotification mainMenuNotification;
	[System.NonSerialized]
	static public ObjectiveNotification objectiveNotification;
	[System.NonSerialized]
	static public CreditMenuNotification creditMenuNotification;
	[System.NonSerialized]
	static public SocialNotification	socialNotification; //status5
	[System.NonSerialized]
	static public SelectModeNotification selectModeNotification; //status6
	[System.NonSerialized]
	static public ShopNotification shopNotification; //status7
	[System.NonSerialized]
	static public IngameMenuNotification ingameMenuNotification; //status8
	
	public void Update () {
		if( Input.GetKeyUp (KeyCode.Escape) )
		{
			// The status is logged before dispatch, so a press with no action still shows up in
			// the log.
			Debug.Log("back butt status : " + status); 
		
			if( status == 0  )
				quitGamePopup.SetActiveRecursively(true);					
			else if ( status == 1  )
				collectibleMenuNotification.OnDisappear();
			else if ( status == 2  )
				buttToBack.notifyOnRelease();
			else if ( status == 3  )
				exitButtToBack.ms_Exit.OnHit ();
			else if ( status == 4  )
				exitButtToBack2.OnHit ();
			else if ( status == 5  )
				socialNotification.OnDisappear();
			else if ( status == 6  )
				selectModeNotification.OnDisappear();
			else if ( status == 7  )
				shopNotification.OnDisappear();
			else if ( status == 8  )
				ingameMenuNotification.PauseTabbed();
			else if ( status == 9  )
				buttToBack.notifyOnRelease();	
			else if ( status == 10  )
				buttToBack.notifyOnRelease();	
		} 	
	}
}
