/*
 * Shows the five consumable items for sale and buys the one tapped. Each OnAppear builds
 * ShopTabItem rows at fixed prices under a new container and hands each row this menu.
 * ReceiveButton maps the row index to an ITEM value, buys it at the row's price and refreshes only
 * that row. OnDisappear destroys the container and resets the row counter.
 */
using UnityEngine;

[System.Serializable]
public class ConsumeableMenuNotification : VALVIVEXMenuShop
{
	protected Scroll scroll;
	protected float xPos = 0.05f;
	protected float yStart = 2f;
	protected float ySize = 1.0f;
	protected int i;
	protected GameObject temp;

	public override void OnAppear ()
	{
		base.OnAppear();
		// scroll is touched only when it is set, so the menu also works without one.
		if(scroll)
			scroll.active = true;
		
		AddTemp();
		AddItem(0,800,"FIRST AID","FEAR DEATH? USE THIS TO SURVIVE LONGER.");
		AddItem(1,400,"C4","ANNIHILATE ALL ENEMIES USING C4.");
		AddItem(2,400,"POISON CLOUD","SEE ZOMBIES YOU CAN'T BEAT? POISON EVERY ENEMIES IN SIGHT.");
		AddItem(3,400,"THUNDERSTORM","TO DESTROY WAVES OF ZOMBIES. REMEMBER THUNDERSTORM.");
		AddItem(4,400,"TIMER","SLOW DOWN TIME. USEFUL WHEN YOU SEE HORDE OF ZOMBIES.");
		
		UI_window.instance.SetText("Items");
	
	}
	
	public override void OnDisappear ()
	{
		base.OnDisappear();
		if(scroll)
			scroll.active = false;
			
		DeleteAllItem();
	}
	
	public override void ReceiveButton (int indexItem, ShopTabItem item, int price)
    {
		// price is the one the row was built with; e.g. index 0 buys HEAL at 800. An index outside
		// 0 to 4 buys nothing, but the row is still refreshed.
		switch(indexItem)
		{
			case 0: 
				FlurryBinding.logEvent("ON_SHOP_ITEM_FIRSTAID",false);
				UserData.Instance().BuyItem(ITEM.HEAL,price); 
				break;
			case 1: 
				FlurryBinding.logEvent("ON_SHOP_ITEM_C4",false);
				UserData.Instance().BuyItem(ITEM.BOMB,price);
				break;
			case 2: 
				FlurryBinding.logEvent("ON_SHOP_ITEM_POISONCLOUD",false);
				UserData.Instance().BuyItem(ITEM.ACID,price);
				break;
			case 3: 
				FlurryBinding.logEvent("ON_SHOP_ITEM_THUNDERSTORM",false);
				UserData.Instance().BuyItem(ITEM.THUNDER,price);
				break;
			case 4: 
				FlurryBinding.logEvent("ON_SHOP_ITEM_TIMER",false);
				UserData.Instance().BuyItem(ITEM.SLOW,price);
				break;
				
		}
		item.UpdateTabItem();
    }

	public virtual void AddItem (int _index, int _price, string _text, string _description)
	{		
		
		// Row y is yStart plus this object's local y, minus ySize for each row already added, so
		// rows stack one unit apart.
		GameObject row = (GameObject) Instantiate(Resources.Load("ShopTabItem"),new Vector3(xPos,yStart+transform.localPosition.y - ySize*i,0),Quaternion.identity);
		row.transform.parent = this.temp.transform;
		ShopTabItem item = (ShopTabItem) row.GetComponent(typeof(ShopTabItem));
		
		
		item.InitItem( _index, _price, _text, _description);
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
		i = 0;
		if(temp)
			Destroy(temp);
	}
	
	
}
