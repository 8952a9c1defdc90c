/*
 * Lists the player upgrades and applies the one tapped. Each OnAppear creates a container, adds
 * six UpgradeShopItem rows stacked by counter i and enables scrolling. OnDisappear disables the
 * scroll, destroys the container with its rows and resets i. Each row is set up with its index
 * through InitUpgrade, and ReceiveButton switches on that index.
 */
using UnityEngine;

[System.Serializable]
public class BuyUtillityNotification : VALVIVEXMenuShop
{
	public int upgradeId;
	public TextMesh txtLevel;
	public int level = 1;
	public UI_window window;
	public Scroll scroll;
	

	protected float xPos = 0.05f;
	protected float yStart = 2f;
	protected float ySize = 1.0f;
	protected int i;
	protected GameObject temp;
	
	public override void OnAppear(){
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText("PLAYER UPGRADE");
		
		AddTemp();
		
		// Screen order is not index order; the index, not the position, picks the upgrade case in
		// ReceiveButton.
		AddItem(3,"LIFE ","DIE HARDER");
		AddItem(4,"SHIELD","REDUCE COOLDOWN");
		AddItem(2,"KICK POWER","KICK HARDER");
		AddItem(5,"POWER SLOT","GET MORE POWERUP SLOT");
		AddItem(7,"KICK DELAY","REDUCE KICK DELAY");
		AddItem(8,"WEAPON CAPACITY","INCREASE ALL WEAPONS AMMO");
		
		scroll.enabled = true;
	}
	
	public override void OnDisappear(){
		scroll.Enable(false);
		window.gameObject.SetActiveRecursively(false);
		DeleteAllItem();
		base.OnDisappear();	
	}
	
		public override void OnCloseWindow ()
	{
		scroll.Enable(false);
	}
	
	/// <summary>
	/// This overload takes three ints, so it stands apart from the VALVIVEXMenuShop overloads and
	/// overrides none of them. An index of 2 or more selects a player upgrade. Below 2, the index
	/// is cast to BALLUPGRADETYPEKEY and applied to ballType. Indexes above 8 do nothing, and price
	/// is not used here.
	/// </summary>
	public virtual void ReceiveButton (int ballType,int indexItem,int price)
	{
		Debug.Log("Recive Button");
		if(indexItem >= 2)
		{
			switch(indexItem)
			{
			case 2:
					FlurryBinding.logEvent("ON_SHOP_PLAYERUP_KICKPOWER",false);
					UserData.Instance().UpgradePower();
					break;
			case 3:
					FlurryBinding.logEvent("ON_SHOP_PLAYERUP_LIFE",false);
					UserData.Instance().UpgradeHeart();
					break;
			case 4:
					FlurryBinding.logEvent("ON_SHOP_PLAYERUP_SHIELD",false);
					UserData.Instance().UpgradeShield();
					
					break;
			case 5:
					FlurryBinding.logEvent("ON_SHOP_PLAYERUP_POWERUPSLOT",false);
					UserData.Instance().UpgradePowerSlot();
					break;
			case 6:
					// Unlocks ballType once; a repeat tap only logs a message.
					if(!UserData.Instance().GetUnlockActivate(ballType))
						UserData.Instance().UnlockActivate(ballType);
					else
						Debug.Log("this ball already unlock");
					break;

			case 7:
					FlurryBinding.logEvent("ON_SHOP_PLAYERUP_KICKDELAY",false);
					UserData.Instance().UpgradeDelay();
					
					break;

			case 8:
					Debug.LogError("HIT AMMO");
					UserData.Instance().UpgradeAmmo();
					break;

				
			}
		}
		else
		{
			UserData.Instance().UpgradeBall((BallType) ballType, (BALLUPGRADETYPEKEY)indexItem);
		}
	}

	public virtual void AddItem (int _index, string _text, string _description)
	{		
		GameObject row = (GameObject) Instantiate(Resources.Load("UpgradeShopItem"),new Vector3(xPos,yStart+transform.localPosition.y - ySize*i,0),Quaternion.identity);
		row.transform.parent = this.temp.transform;
		BallShopTabItem item = (BallShopTabItem) row.GetComponent(typeof(BallShopTabItem));
		
		
		item.InitUpgrade( _index, _text, _description);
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
		if(temp)
			Destroy(temp);
			else
			Debug.LogWarning("can't find temp");
		
		
			
		i = 0;
	}
	
}
