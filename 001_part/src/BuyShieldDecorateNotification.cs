/*
 * Builds the shield-style shop list each time it appears and handles buying and equipping.
 * OnAppear makes a container with AddTemp, then each AddItem instantiates a ShopShieldDec row one
 * ySize below the last, stores it in shopItem at counter i and hands it this menu. Row taps come
 * back through ReceiveButton, which buys or equips and then refreshes the rows. OnDisappear saves
 * user data, hides the window and calls DeleteAllItem, which destroys the container with all its
 * rows and resets i, so the next appearance refills from slot 0.
 */
using UnityEngine;

[System.Serializable]
public class BuyShieldDecorateNotification : VALVIVEXMenuShop
{
	public int upgradeId;
	public TextMesh txtLevel;
	public int level = 1;
	public UI_window window;
		


	public ShopTabItem[] shopItem;
	/// <summary>
	/// A row's position is (xPos, yStart + this object's local y - ySize * i); with a local y of 0
	/// the fourth row (i = 3) lands at y = -1.
	/// </summary>
	protected float xPos = 0.05f;
	protected float yStart = 2f;
	protected float ySize = 1.0f;
	/// <summary>
	/// Counts the rows added since the last DeleteAllItem and gives the shopItem slot for the next
	/// row.
	/// </summary>
	protected int i;
	protected GameObject temp;
	[HideInInspector]
	
	
	public UnityScript.Lang.Array priceList;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start () {
		base.Start();
	}
	
	
	public override void OnAppear(){
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText("SHIELD STYLES");
		
		AddTemp();
		// Sixteen rows are added, so shopItem needs at least 16 slots. The default lid uses index
		// -1 with an explicit price of 0, so slot 0 holds item -1. The other rows take their price
		// from GetShieldDecCost.
		AddItem(-1,0,"TRASHCAN LID","A PLAIN LID. HOPE IT CAN DEFEND SOMETHING");
		AddItem(0,"SKATEBOARD","MADE FROM HIGH QUALITY WOOD. USEFUL TO DEFEND ZOMBIES ATTACK");
		AddItem(1,"BIKE HELMET","KEEP SAFE. WEAR HELMET.");
		AddItem(2,"KEYBOARD","CLASSICAL SHIELD.");
		AddItem(3,"GUITAR","USUALLY SEEN IN MANY ZOMBIES APOCALYPSE MOVIES.");
		AddItem(4,"DOOR SHIELD","DURABLE DOOR SHIELD.");
		AddItem(5,"WINE BARREL LID","HIGH QUALITY WINE BARREL LID.");
		AddItem(6,"I LOVE RAIN","LOVE RAIN. HATE ZOMBIES");
		AddItem(7,"RECORD","MUSIC IS THE GREATEST WEAPON OF MANKIND.");
		AddItem(8,"HANDBAG","SHOW ZOMBIES WE STILL HAVE MONEY");
		AddItem(9,"ROULETTE","KEEP ROLLING. JACKPOT IS COMING");
		AddItem(10,"GOLDEN RECORD","SHOW THIS TO ZOMBIES. THEY WOULD REMEMBER SOMETHING.");
		AddItem(11,"PAINTING","REPEL ATTACK WITH CREATIVE PAINTING.");
		AddItem(12,"PADDLE","TOOLS FOR OTHER SPORTS. THE REASON WHY WE SELL THIS IS STILL A MYSTERY.");
		AddItem(13,"GUARDIAN","LET THE SPIRIT OF GURDIAN PROTECT YOU.");
		AddItem(14,"STEERING WHEEL","USE THIS TO DIRVE ZOMBIES OUT.");
		
	}
	
	public override void OnDisappear(){
		UserData.Instance().Save();
		
		
		window.gameObject.SetActiveRecursively(false);
		base.OnDisappear();	
		DeleteAllItem();
		
	}
	
	
	
	
	
	/// <summary>
	/// Changes the image item.
	/// </summary>
	/// <param name="indexItem">Index item.</param>
	/// <param name="state">State.</param>
	public virtual void ChangeImageItem (int indexItem, string state)
	{
		Debug.Log("ChangeImageItem : " + indexItem);		
		// Takes a shopItem array position, not an item index. The state is matched
		// case-insensitively, and any other state leaves the sprites unchanged.
		if(state.ToUpper() == "EQUIPED")
		{ 
			shopItem[indexItem].buyBT.normalSprite.displayFrame("menu_hide_0000.png");	
			shopItem[indexItem].buyBT.selectedSprite.displayFrame("menu_hide_0001.png");		
		}
		else if(state.ToUpper() == "NORMAL")
		{
			shopItem[indexItem].buyBT.normalSprite.displayFrame("pause_button_play_0000.png");	
			shopItem[indexItem].buyBT.selectedSprite.displayFrame("pause_button_play_0001.png");	
		}
		else if(state.ToUpper() == "BUY")
		{
			shopItem[indexItem].buyBT.normalSprite.displayFrame("menu_button_0000.png.png");
			shopItem[indexItem].buyBT.selectedSprite.displayFrame("menu_button_0001.png.png");		
		}
		
	}

	/// <summary>
	/// Changes the text item.
	/// </summary>
	/// <param name="indexItem">Index item.</param>
	/// <param name="state">State.</param>
	public virtual void ChangeTextItem (int indexItem, string state)
	{
		// Rows are matched by their indexItem, so index -1 reaches the default lid. Every matching
		// row changes, and with no match nothing changes.
		foreach(ShopTabItem tabItem in shopItem) 
			if(tabItem.indexItem == indexItem)
				tabItem.ChangeBuyText(state);
	}

	/// <summary>
	/// Receives the button.
	/// </summary>
	/// <param name="indexItem">Index item.</param>
	public override void ReceiveButton (int indexItem, ShopTabItem item, int price)
	{
		Debug.Log("decorate recieve button");
		Ball ball = null;
		
		if(item.shopType == ShopType.BALLDEC)
		{
			// if not unlock
			if(!UserData.Instance().GetUnlockBall(indexItem))	// buy
				UserData.Instance().UnlockBallStyle(indexItem);
			else												// equip
			{
				UserData.Instance().EquipBall(indexItem);
				
				// change ball style
				ball = (Ball) ControlCannon.instance.ball.GetComponent(typeof(Ball));					
				ball.EquipBall();
				UserData.Instance().SaveStyleData();
			}
			
		}
		else if(item.shopType == ShopType.SHIELDDEC)
		{
			int selectedIndex = indexItem;
			// Logs one analytics event for each shield index from -1 to 14. Any other index logs
			// nothing but still goes on to buy or equip.
			if(selectedIndex == -1)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_DEFAULT",false);
			else if(selectedIndex == 0)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_SKATEBOARD",false);
			else if(selectedIndex == 1)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_BIKEHELMET",false);
			else if(selectedIndex == 2)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_KEYBOARD",false);
			else if(selectedIndex == 3)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_GUITAR",false);
			else if(selectedIndex == 4)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_DOORSHIELD",false);
			else if(selectedIndex == 5)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_WINEBARREL",false);
			else if(selectedIndex == 6)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_ILOVERAIN",false);
			else if(selectedIndex == 7)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_DEADSONG",false);
			else if(selectedIndex == 8)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_LEATHERWALLET",false);
			else if(selectedIndex == 9)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_ROULETTE",false);
			else if(selectedIndex == 10)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_GOLENRECORD",false);
			else if(selectedIndex == 11)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_MASTERPIECE",false);
			else if(selectedIndex == 12)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_PADDLE",false);
			else if(selectedIndex == 13)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_GUARDIAN",false);
			else if(selectedIndex == 14)
				FlurryBinding.logEvent("ON_SHOP_SHIELDSTYLE_DEATHCONSOLE",false);
			
			// if not unlock
			if(!UserData.Instance().GetUnlockShield(indexItem))	// buy
			{	
				// A purchase needs coins at least equal to the price; e.g. 500 coins and a price
				// of 300 leaves 200 and unlocks the style. Otherwise only the failure sound plays.
				// Buying does not equip; a later tap on the unlocked row does.
				if(UserData.Instance().GetCoins() >= price){
					UserData.Instance().AddCoins(-price);
					UserData.Instance().UnlockShieldStyle(indexItem);
					
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[35];
					MainAudioSource.mainAudioSource.Play();
				}else{
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[36];
					MainAudioSource.mainAudioSource.Play();
				}
			
				
				
			}
			else												// equip
			{
				UserData.Instance().EquipShield(indexItem);
				UserData.Instance().SaveStyleData();
			}
			
		}

		// Shield rows are refreshed to show their new lock and equip states; rows of any other
		// shop type are hidden.
		foreach(ShopTabItem tabItem in shopItem) 
			if(tabItem.shopType == ShopType.SHIELDDEC)
				tabItem.UpdateTabItem();		
			else
				tabItem.gameObject.SetActiveRecursively(false);
	
	}
	

	/// <summary>
	/// Inits the style.
	/// </summary>
	public virtual void InitStyle ()
	{
		
		foreach(ShopTabItem tabItem in shopItem) 
			if(tabItem.shopType == ShopType.SHIELDDEC)
				tabItem.UpdateTabItem();		
			else
				tabItem.gameObject.SetActiveRecursively(false);
				
		// After the refresh, the equipped shield's row text is set to USED. The row is matched by
		// indexItem, so the default lid at -1 works too.
		ChangeTextItem(UserData.Instance().GetEquipShield(),"USED");
		
	}

	/// <summary>
	/// Adds a row with a given price. The row is parented to temp, so AddTemp must run first.
	/// </summary>
	public virtual void AddItem (int _index, int _price, string _text, string _description)
	{		
		// row is the new row object; this.temp is the container all rows are parented to.
		GameObject row = (GameObject) Instantiate(Resources.Load("ShopShieldDec"),new Vector3(xPos,yStart+transform.localPosition.y - ySize*i,0),Quaternion.identity);
		row.transform.parent = this.temp.transform;
		ShopTabItem item = (ShopTabItem) row.GetComponent(typeof(ShopTabItem));
		
		
		shopItem[i] = item;			
		item.InitShieldDec( _index, _price, _text, _description);
		item.SetMenu(this);
		
		i++;
	}

	public virtual void AddItem (int _index, string _text, string _description)
	{		
		// Works like the other overload, except the price comes from the user data's cost for that
		// shield index.
		int _price = UserData.Instance().GetShieldDecCost(_index);
		
		GameObject row = (GameObject) Instantiate(Resources.Load("ShopShieldDec"),new Vector3(xPos,yStart+transform.localPosition.y - ySize*i,0),Quaternion.identity);
		row.transform.parent = this.temp.transform;
		ShopTabItem item = (ShopTabItem) row.GetComponent(typeof(ShopTabItem));
		
		
		shopItem[i] = item;			
		item.InitShieldDec( _index, _price, _text, _description);
		item.SetMenu(this);
		
		i++;
	}

	public virtual void AddTemp ()
	{
		// add temp to hold all of items
		temp = new GameObject("Temp");
		temp.transform.parent = transform;
	
	}

	public virtual void DeleteAllItem ()
	{		
			
		// Destroying the container removes every row with it. shopItem keeps the old entries until
		// the next OnAppear overwrites all sixteen slots.
		i = 0;
		if(temp)
			Destroy(temp); 
		else
			Debug.LogWarning("can't find temp");
		
		
	}
	
	
}
