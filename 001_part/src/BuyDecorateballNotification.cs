/*
 * Builds the ball style shop as a column of tab items created from the ShopBallDec resource each
 * time the screen appears and destroyed when it disappears. AddAllItem creates a Temp child to
 * hold the items and resets the ball price tally. It then adds one default ball, fifteen priced
 * styles and ten objective balls, filling shopItem through the shared counter i. ReceiveButton
 * buys or equips the pressed style, re-equips the ball on the cannon when one exists and refreshes
 * the ball tab items. OnDisappear saves user data, then DeleteAllItem destroys Temp and resets i.
 */
using UnityEngine;

[System.Serializable]
public class BuyDecorateballNotification : VALVIVEXMenuShop
{
	[System.NonSerialized]
	public static BuyDecorateballNotification instance;
	public int upgradeId;
	public TextMesh txtLevel;
	public int level = 1;
	public UI_window window;
	
	/// <summary>
	/// Filled by index i in AddItem and AddItemObjective; AddAllItem writes 26 entries, so the
	/// array needs at least 26 slots.
	/// </summary>
	public ShopTabItem[] shopItem;
	/// <summary>
	/// Layout for new items: x is fixed at xPos, and y starts at yStart plus this object's local y
	/// and steps down by ySize per item.
	/// </summary>
	protected float xPos = 0.05f;
	protected float yStart = 2f;
	protected float ySize = 1f;
	/// <summary>
	/// Next free slot in shopItem and row number for layout. It is reset to 0 only in
	/// DeleteAllItem, so AddAllItem must follow a DeleteAllItem or a fresh start.
	/// </summary>
	protected int i;
	protected GameObject temp;
	
	public virtual void Awake()
	{
		instance = this;
	}

	public override void Start()
	{
		base.Start();
	}
	
	public virtual void AddAllItem()
	{
		AddTemp();
		
		// Clears the BALLDEC price tally before the priced AddItem calls add to it; objective
		// items add no price.
		PriceCountManager.Reset(PRICETYPE.BALLDEC);
		//Ball Style
		AddItem(-1, 0, "FOOTBALL", "DEFAULT BALL");
        // This overload reads each price from UserData.GetBallDecCost, while the default ball
        // above passes 0 explicitly.
        AddItem(0, "PIRATE BALL", "ONE OF THE GREATEST PIRATE'S TREASURE");
		AddItem(1, "NUKE BALL", "NUKE'EM ALL");
		AddItem(2, "METAL BALL", "KICK ZOMBIES WITH THIS HEAVY METAL WEAPON");
		AddItem(3, "TEFLON BALL", "IT'S TEFLON");
		AddItem(4, "iBALL", "HIGHLY INNOVATIVE BALL");
		
		AddItem(5, "RETRO BALL", "THE WORLD MAY END. BUT 90's NEVER END");
		AddItem(6, "LEO BALL", "HUNT YOUR PREY WITH LEO BALL");
		AddItem(7, "CAMO BALL", "CAMOUFLAGE BALL");
		AddItem(8, "SAKURA BALL", "CALM YOUR MIND WITH SAKURA");
		AddItem(9, "FIRE BALL", "IT'S ON FIRE!!");
		
		AddItem(10, "WOOD BALL", "CRAFTED WITH WOODEN MATERIALS");
		AddItem(11, "STONE BALL", "HUMAN HAS FOUGHT ZOMBIES SINCE THE STONE AGE");
		AddItem(12, "ELEGANT BALL", "BECOME COOL. BECOME ELEGANT");
		AddItem(13, "PIZZA BALL", "DELIVERY THIS TASTY PIZZA");
		AddItem(14, "ROSE BALL", "BEAUTIFUL AND DEADLY");
		
		// Objective items are stored with index plus 100, so these ten occupy indices 100 to 109
		// and go through the ball unlock and equip calls in ReceiveButton.
		AddItemObjective(0, "BALL LV 01", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(1, "BALL LV 02", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(2, "BALL LV 03", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(3, "BALL LV 04", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(4, "BALL LV 05", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(5, "BALL LV 06", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(6, "BALL LV 07", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(7, "BALL LV 08", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(8, "BALL LV 09", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(9, "BALL LV 10", "CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
	}
	
	public override void OnAppear()
	{	
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);

		AddAllItem();

		window.SetText("BALL STYLE");
	}	
	
	public override void OnDisappear()
	{
		UserData.Instance().Save();
		window.gameObject.SetActiveRecursively(false);
		base.OnDisappear();
		DeleteAllItem();
	}

	public virtual void ChangeTextItem(int indexItem, string state)
	{
		// Matches by indexItem, so an equipped objective ball such as 103 marks the row built from
		// AddItemObjective(3, ...).
		foreach (ShopTabItem item in shopItem)
		{
			if (item.indexItem == indexItem) item.ChangeBuyText(state);
		}
	}
	
	public override void ReceiveButton(int indexItem, ShopTabItem item, int price)
	{
		Debug.Log("decorate recieve button");
		Ball ball;
		if (item.shopType == ShopType.BALLDEC)
		{
			switch(indexItem)
			{
			   case -1:
				FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_NORMAL", false);
			   break;
               case 0:
                FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_PIRATE", false);
               break;
               case 1:
                FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_NUKE", false);
               break;
               case 2:
                   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_METAL", false);
               break;
               case 3:
                   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_TEFLON", false);
               break;
               case 4:
                   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_IBALL", false);
               break;
			   case 5:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_RETRO", false);
			   break;
			   case 6:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_LEO", false);
			   break;
			   case 7:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_CAMO", false);
			   break;
			   case 8:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_SAKURA", false);
			   break;
			   case 9:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_FIRE", false);
			   break;
			   case 10:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_WOOD", false);
			   break;
			   case 11:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_STONE", false);
			   break;
			   case 12:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_ELEGANT", false);
			   break;
			   case 13:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_PIZZA", false);
			   break;
			   case 14:
			   FlurryBinding.logEvent("ON_SHOP_BALLSTYLE_ROSE", false);
			   break;
			}
			
			// A locked style is bought when coins are at least the price: 5000 coins against 3000
			// leaves 2000 and unlocks it, and exactly 3000 also succeeds. An unlocked style is
			// equipped instead.
			if (!UserData.Instance().GetUnlockBall(indexItem))
			{
				//buy
				if (UserData.Instance().GetCoins() >= price)
				{
					UserData.Instance().AddCoins(-price);
					UserData.Instance().UnlockBallStyle(indexItem);
					
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[35]; //bought
					MainAudioSource.mainAudioSource.Play();
				}
				else
				{
					//not enough coins
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[36]; //no coin
					MainAudioSource.mainAudioSource.Play();
				}				
			}
			else
			{
				//equip
				UserData.Instance().EquipBall(indexItem);
				// The cannon may hold no ball, in which case only the stored equip choice changes.
				if (ControlCannon.instance.ball)
				{
					ball = ControlCannon.instance.ball.GetComponent<Ball>();
				    ball.EquipBall();
				}
				UserData.Instance().SaveStyleData();
			}
		}
		else if (item.shopType == ShopType.BALLOBJDEC)
		{
			// Objective balls cannot be bought here; a press only equips them once unlocked.
			if (UserData.Instance().GetUnlockBall(indexItem))
			{
				UserData.Instance().EquipBall(indexItem);
				if (ControlCannon.instance.ball)
				{
					ball = ControlCannon.instance.ball.GetComponent<Ball>();
				    ball.EquipBall();
				}
				UserData.Instance().SaveStyleData();

			}
		}
		
		else if (item.shopType == ShopType.SHIELDDEC)
		{
			// The first press unlocks the shield style with no coin check; later presses equip it
			// and save.
			if (!UserData.Instance().GetUnlockShield(indexItem))
			{
				UserData.Instance().UnlockShieldStyle(indexItem);
			}
			else
			{
				UserData.Instance().EquipShield(indexItem);
				UserData.Instance().SaveStyleData();
			}
		}
		
		
		// Only ball and objective rows are refreshed; shield rows are left as they are.
		foreach (ShopTabItem tabItem in shopItem)
		{
			if (tabItem.shopType == ShopType.BALLDEC || tabItem.shopType == ShopType.BALLOBJDEC) tabItem.UpdateTabItem();
		}
	}
	
	public virtual void InitStyle()
	{
		// Shows only the priced ball rows, hiding objective rows, then labels the equipped one
		// USED.
		foreach (ShopTabItem item in shopItem)
		{  if (item.shopType == ShopType.BALLDEC)
			{ item.UpdateTabItem();
			}
			else
			{ item.gameObject.SetActiveRecursively(false);
			}
		}
		ChangeTextItem(UserData.Instance().GetEquipBall(), "USED");
	}

	public virtual void AddItem(int _index, int _price, string _text, string _description)
	{
		// Instantiated at a world position and then parented to temp, which keeps that position.
		// For example, with yStart 2, ySize 1 and local y 0, the row at i = 3 sits at y = -1.
		ShopTabItem item = (Instantiate(Resources.Load("ShopBallDec"), new Vector3(xPos, yStart + transform.localPosition.y - ySize * i), Quaternion.identity) as GameObject).GetComponent<ShopTabItem>();
		item.gameObject.transform.parent = temp.transform;
		item.InitBallDec(_index,_price,_text, _description);
		shopItem[i] = item;
		item.SetMenu(this);
		i++;
		
		if (PriceCountManager.checkPrice) PriceCountManager.AddPrice(_price, PRICETYPE.BALLDEC);
	}
	
	public virtual void AddItem(int _index, string _text, string _description)
	{
		int _price = UserData.Instance().GetBallDecCost(_index);
		ShopTabItem item = (Instantiate(Resources.Load("ShopBallDec"), new Vector3(xPos, yStart + transform.localPosition.y - ySize * i), Quaternion.identity) as GameObject).GetComponent<ShopTabItem>();
		item.gameObject.transform.parent = temp.transform;
		item.InitBallDec(_index,_price,_text, _description);
		shopItem[i] = item;
		item.SetMenu(this);
		i++;
		
		if (PriceCountManager.checkPrice) PriceCountManager.AddPrice(_price, PRICETYPE.BALLDEC);
	}
	
	public virtual void AddItemObjective(int _index, string _text, string _description)
	{
		// Offsets by 100, e.g. objective 4 becomes index 104, keeping these apart from the priced
		// indices -1 to 14.
		_index += 100;
		ShopTabItem item = (Instantiate(Resources.Load("ShopBallDec"), new Vector3(xPos, yStart + transform.localPosition.y - ySize * i), Quaternion.identity) as GameObject).GetComponent<ShopTabItem>();
		item.gameObject.transform.parent = temp.transform;
		item.InitBallObjective(_index,_text, _description);
		shopItem[i] = item;
		item.SetMenu(this);
		i++;
	}

	public virtual void AddTemp()
	{
	  temp = new GameObject("Temp");
	  temp.transform.parent = transform;
  }

	public virtual void DeleteAllItem()
	{
		i = 0;
		// Destroying temp removes every row with it; shopItem keeps references to the destroyed
		// rows until the next AddAllItem overwrites them.
		if (temp) Destroy(temp);
		else Debug.LogWarning("can't find temp");
	}
}
