/*
 * Shows a tutorial shop panel holding one C4 row. OnAppear creates a new "Temp" parent and adds
 * the row under it, and OnDisappear destroys that parent, so AddTemp must run before AddItem.
 * Purchases go through only while the tutorial is in state 20. After a purchase, the row is
 * refreshed and the tutorial is told about it.
 */
using UnityEngine;

public class TutorialConsumeableNotification : VALVIVEXMenuShop {
	
	protected Scroll scroll;
	protected float xPos;
	protected float yStart;
	protected float ySize;
	protected int i;
	
	protected GameObject temp;	
	
	/// <summary>
	/// Layout values: row n is placed at y = yStart + panel y - ySize*n, so with the panel at y 0.5
	/// the first row sits at 2.5.
	/// </summary>
	public TutorialConsumeableNotification() {
		xPos = 0.05f;
		yStart = 2.0f;
		ySize = 1.0f;
	}
	
	public override void OnAppear () {
		base.OnAppear();
		
		if(scroll)
			scroll.active = true;
		
		AddTemp();
		// Index 1 maps to ITEM.BOMB in ReceiveButton.
		AddItem(1, 400, "C4", "ANNIHILATE ALL ENEMIES USING C4.");
	
		UI_window.instance.SetText("Items");
	}
	
	public override void OnDisappear () {
		base.OnDisappear();
		
		if(scroll)
			scroll.active = false;
			
		DeleteAllItem();
	}
	
	public override void ReceiveButton(int indexItem, ShopTabItem item, int price) {
		// Any listed index buys its item, but OnBuyC4 is called whatever the index was.
		if(TutorialManager.instance.GetState() == 20) {
			switch(indexItem) {
				case 0:
					FlurryBinding.logEvent("ON_SHOP_ITEM_FIRSTAID", false);
					UserData.Instance().BuyItem(ITEM.HEAL, price);
					break;
				case 1:
					FlurryBinding.logEvent("ON_SHOP_ITEM_C4", false);
					UserData.Instance().BuyItem(ITEM.BOMB, price);
					break;
				case 2:
					FlurryBinding.logEvent("ON_SHOP_ITEM_POISONCLOUD", false);
					UserData.Instance().BuyItem(ITEM.ACID, price);
					break;
				case 3:
					FlurryBinding.logEvent("ON_SHOP_ITEM_THUNDERSTORM", false);
					UserData.Instance().BuyItem(ITEM.THUNDER, price);
					break;
				case 4:
					FlurryBinding.logEvent("ON_SHOP_ITEM_TIMER", false);
					UserData.Instance().BuyItem(ITEM.SLOW, price);
					break;
				default:
					break;
			}
			
			item.UpdateTabItem();
			
			TutorialManager.instance.OnBuyC4();
		}
	}
	
	public virtual void AddItem(int _index, int _price, string _text, string _description) {
		// The position passed here is in world space, before the row is parented under temp.
		GameObject newObj = (GameObject) Instantiate ( Resources.Load("ShopTabItem")
					, new Vector3 (xPos, yStart + this.transform.localPosition.y - (ySize*i), 0.0f)
					, Quaternion.identity );
		
		newObj.transform.parent = temp.transform;
		
		ShopTabItem shopItem = (ShopTabItem) newObj.GetComponent ( typeof(ShopTabItem) );
		shopItem.InitItem(_index, _price, _text, _description);
		shopItem.SetMenu(this);
		
		i++;
	}
	
	public virtual void AddTemp() {
		temp = new GameObject("Temp");
		temp.transform.parent = this.transform;
	}
	
	public virtual void DeleteAllItem() {
		// Resetting the row counter makes the next rows start again at yStart.
		i = 0;
		
		if(temp)
			Destroy(temp);
	}
}
