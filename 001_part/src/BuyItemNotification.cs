using UnityEngine;

/// <summary>
/// Shop menu whose rows are the fixed ShopTabItem array set in the scene; it never creates or
/// destroys rows itself.
/// </summary>
[System.Serializable]
public class BuyItemNotification : VALVIVEXMenuShop
{
	public int upgradeId;
	public TextMesh txtLevel;
	public int level = 1;
	public UI_window window;
		

	public ShopTabItem[] shopItem;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start () {
		base.Start();
	}
	
	
	/// <summary>
	/// Shows the menu without calling base.OnAppear, so isAppear stays as it was.
	/// </summary>
	public override void OnAppear(){
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Shop");
		
		for (int i = 0; i < button.Length;i++){
			button[i].gameObject.SetActiveRecursively(true);
		}

		
	}

	public override void OnDisappear(){
		// Progress is saved before hiding so any unlock or equip made here is written out.
		UserData.Instance().Save();
		
		window.gameObject.SetActiveRecursively(false);
		base.OnDisappear();	
	}
	
	
	
	
	
	
	/// <summary>
	/// Changes the image item.
	/// </summary>
	/// <param name="indexItem">Index item.</param>
	/// <param name="state">State.</param>
	public virtual void ChangeImageItem (int indexItem, string state)
	{
		Debug.Log("ChangeImageItem : " + indexItem);		
		// State is compared upper-cased, so "Equiped" and "EQUIPED" match; any other value leaves
		// the sprites unchanged.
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
		shopItem[indexItem].ChangeBuyText(state);
	}

	/// <summary>
	/// Receives the button.
	/// </summary>
	/// <param name="indexItem">Index item.</param>
	public override void ReceiveButton (int indexItem, ShopTabItem item, int price)
	{
		Debug.Log("decorate recieve button");
		Ball ball = null;
		
		// An item not yet unlocked is unlocked on the first press and equipped on a later press;
		// no coins are checked or taken here.
		if(item.shopType == ShopType.BALLDEC)
		{
			// if not unlock
			if(!UserData.Instance().GetUnlockBall(indexItem))	// buy
				UserData.Instance().UnlockBallStyle(indexItem);
			else												// equip
			{
				UserData.Instance().EquipBall(indexItem);
				
				// change ball style
				if (ControlCannon.instance.ball)
				{
					ball = (Ball) ControlCannon.instance.ball.GetComponent(typeof(Ball));					
					// The cannon's current ball must take the new style at once, not only after
					// reload; with no ball loaded the next one takes it as it is made.
					ball.EquipBall();
				}
				UserData.Instance().SaveStyleData();
			}
			
		}
		else if(item.shopType == ShopType.SHIELDDEC)
		{
			// if not unlock
			if(!UserData.Instance().GetUnlockShield(indexItem))	// buy
			{
				UserData.Instance().UnlockShieldStyle(indexItem);
			}
			else												// equip
			{
				UserData.Instance().EquipShield(indexItem);
				UserData.Instance().SaveStyleData();
			}
			
		}

		// Every row is refreshed because equipping one item changes the buy or equip state of the
		// others.
		foreach(ShopTabItem tabItem in shopItem) 
			tabItem.UpdateTabItem();		
	
	}
	

	/// <summary>
	/// Inits the style.
	/// </summary>
	public virtual void InitStyle ()
	{
		
		foreach(ShopTabItem tabItem in shopItem) 
			tabItem.UpdateTabItem();		
		
		
	}
	
}
