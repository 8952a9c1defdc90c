/*
 * Lists the ball upgrade rows in a shop window and applies purchases. OnAppear builds one row per
 * ball type and upgrade kind under a fresh parent object. Each row calls back into the
 * two-argument ReceiveButton with its ball type and index, which raises the matching level in
 * UserData. OnDisappear destroys the parent and resets the row counter, so each opening rebuilds
 * the list from the top.
 */
using UnityEngine;

[System.Serializable]
public class BuyBallNotification : VALVIVEXMenuShop {
	
	/// <summary>
	/// Set in Awake; BallShopTabItem.InitUpgrade reads it to find this menu.
	/// </summary>
	[System.NonSerialized]
	public static BuyBallNotification instance;

	[System.Serializable]
	public enum ITEMINDEX
	{
		CANNONDURATION = 0,
		CANNONPOWER = 1,
		CANNONRADIUS = 2,
		MAX = 3
		
	}

	public int upgradeId;

	public TextMesh 		txtLevel;
	public int				level;
	public UI_window  window;

	// for instatniate shopbutton
	protected float xPos;
	protected float yStart;
	protected float ySize;
	/// <summary>
	/// Row counter used to place each new row; AddItem increases it and DeleteAllItem sets it back
	/// to 0.
	/// </summary>
	protected int i;

	/// <summary>
	/// Parent of every row made by AddItem; destroying it removes the whole list at once.
	/// </summary>
	protected GameObject temp;
    
    public BuyBallNotification() 
	{
		level = 1;

		xPos = .05f;
		yStart = 2;
		ySize = 1;
	}

	public virtual void Awake () 
	{
		instance = this;
	}
	
	public override void  OnAppear (){
		gameObject.SetActiveRecursively( true );
		window.gameObject.SetActiveRecursively(true);	// call at beginning for creat shop (desactivate wiiker)
		window.SetText("POWER UP");

		// The parent must exist before the first AddItem, which attaches each row to it.
		AddTemp();

		// Each ball gets three rows, in the order index 6, 0, 1, so eighteen rows in all.
		AddItem( 6, BallType.CANNON , "CANNON BLAST", "BLAST EVERYTHING THAT COMES CLOSE" );
		AddItem( 0, BallType.CANNON , "CANNON DURATION", "POWER BALL LASTS LONGER" );
		AddItem( 1, BallType.CANNON , "CANNON RADIUS", "INCREASE BLAST RADIUS" );

		AddItem( 6, BallType.ICE , "ICY BLAST", "FREEZE ENEMIES IN FRONT OF YOU" );
		AddItem( 0, BallType.ICE , "ICE DURATION", "POWER BALL LASTS LONGER" );
		AddItem( 1, BallType.ICE , "ICE RADIUS", "INCREASE FREEZE RADIUS" );

		AddItem( 6, BallType.PUSH , "BULLET TIME", "SLOW TIME WHEN YOU ACTIVE THIS POWER" );
		AddItem( 0, BallType.PUSH , "BOUNCE DURATION", "POWER BALL LASTS LONGER" );
		AddItem( 1, BallType.PUSH , "BOUNCE RADIUS", "INCREASE BALL SIZE AND SPEED" );

		AddItem( 6, BallType.SHOTGUN , "FIREPOWER", "SHOOT MANY BALLS AT A TIME" );
		AddItem( 0, BallType.SHOTGUN , "SHOTGUN DURATION", "POWER BALL LASTS LONGER" );
		AddItem( 1, BallType.SHOTGUN , "SHOTGUN RADIUS", "INCREASE RADIUS AND NUMBER OF BALLS" );

		AddItem( 6, BallType.THUNDER , "THUNDERSTORM", "LIGHTNING STRIKE RANDOMLY WHEN ACTIVATE THIS POWER" );
		AddItem( 0, BallType.THUNDER , "THUNDER DURATION", "POWER BALL LASTS LONGER" );
		AddItem( 1, BallType.THUNDER , "THUNDER RADIUS", "INCREASE ATTACK RADIUS" );

		AddItem( 6, BallType.ACID , "ACID CLOUD", "CREATE CLOUD OF POISON AFFECTING ALL ENEMIES" );
		AddItem( 0, BallType.ACID , "ACID DURATION", "POWER BALL LASTS LONGER" );
		AddItem( 1, BallType.ACID , "ACID RADIUS", "BIGGER ACID PIT" );
	}
	
	public override void OnDisappear()
	{
		window.gameObject.SetActiveRecursively(false);	// call at beginning for creat shop (desactivate wiiker)
		DeleteAllItem();

		base.OnDisappear();
	}

	public override void ReceiveButton( int indexItem )
	{
		base.ReceiveButton( indexItem );

	}

	public virtual void ReceiveButton( int ballType, int indexItem )
	{		//  power = 2 heart = 3 shield = 4 slot = 5 unlock = 6 delay = 7 ammo = 8
		// Indices 2 and up are player stats or the ball unlock; indices above 8 change nothing.
		if(indexItem >= 2)
		{
			if ( indexItem == 2) 
				UserData.Instance().UpgradePower();
			else
				if (indexItem == 3) 
					UserData.Instance().UpgradeHeart();
				else
					if (indexItem == 4) 
						UserData.Instance().UpgradeShield();
					else
						if (indexItem == 5) 
							UserData.Instance().UpgradePowerSlot();
						else
							if (indexItem == 6) 
							{
								// Buying the unlock for an already unlocked ball only logs.
								if (    ! UserData.Instance().GetUnlockActivate( ballType ) ) 
									UserData.Instance().UnlockActivate( ballType );
								else
									Debug.Log("this ball already unlock");
							}else
								if (indexItem == 7 ) 
									UserData.Instance().UpgradeDelay();
								else
									if (indexItem == 8 ) 
										UserData.Instance().UpgradeAmmo();
			
			
		}else			// active, duration, range
		{
			// Indices 0 and 1 are cast straight to the ball upgrade key.
			UserData.Instance().UpgradeBall( (BallType)ballType, (BALLUPGRADETYPEKEY)indexItem );
		}
		
	}

	public virtual void AddItem( int _index, BallType _ballType, string _text, string _description )
	{
		// Each row sits ySize lower than the last: with yStart 2 and a menu at local y 0, rows 0,
		// 1 and 2 sit at 2, 1 and 0.
		GameObject _object = (GameObject)Instantiate( Resources.Load("BallPowerShopItem"), new Vector3(xPos,yStart+transform.localPosition.y-ySize*i,0),Quaternion.identity );
		_object.transform.parent = temp.transform;		// set parent object for easier delete
		
		BallShopTabItem _item = (BallShopTabItem)_object.GetComponent(typeof(BallShopTabItem));
		_item.InitBallPower( _index, _ballType, _text, _description);
		// Tabbed later casts this menu back to BuyBallNotification to call the two-argument
		// ReceiveButton.
		_item.SetMenu( this );
		
		i++;
	}
	
	public virtual void AddTemp()
    {
		temp = new GameObject( "Temp");		// create object for parent
		temp.transform.parent = transform;
	}
	
	public virtual void DeleteAllItem()
	{
		// The counter is reset before the destroy, so the next list starts at the top even when no
		// parent was found.
		i = 0;
		if ( temp  )	// if find temp get it and delete
		{
			Destroy(temp);
		}else
			Debug.LogWarning("can't find temp");
	}

}
