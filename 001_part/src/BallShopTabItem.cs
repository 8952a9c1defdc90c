/*
 * Drives one row of the ball and player upgrade shop. An Init method picks the icons and stores
 * the row's index and ball type. UpdateTabItem then reads the saved levels and prices to fill the
 * progress text, price, gauge bars and switch. Tabbed forwards a press of the row's buy button to
 * its menu and refreshes the row. The stored index selects what the row shows: 0 and 1 are
 * per-ball upgrades, 2 to 5 and 8 are player stats, 6 is a ball unlock and 7 is the delay level.
 */
using UnityEngine;

[System.Serializable]
public class BallShopTabItem : ShopTabItem 
{
	/// <summary>
	/// Ball whose saved data rows 0, 1 and 6 read and pass on when bought; InitBallPower sets it
	/// through SetBallType.
	/// </summary>
	public BallType 	upgradeBallType = BallType.NORMAL;
	public TextMesh		textProcess;

	public VALVIVEXSprite upgradeTypeSprite;
	public GameObject  buyButton;

	/// <summary>
	/// Holds bar objects 0 to 4; SetGaugeBar skips any index from 5 up, so the array needs at least
	/// five entries.
	/// </summary>
	public GameObject[] 	gaugeBar;
	public GameObject		gaugebg;
	public VALVIVEXSprite		powerSwitch;
	
	public override void Start ( )
	{
		base.Start();
		
		UpdateTabItem();
	}
	
	public override void Tabbed( VALVIVEXNotification notif )
	{
        // The cast to object makes this a reference comparison, so only a press of this row's own
        // buy button is handled.
        if(buyBT == (object)notif.obj)
		{
            // The cast throws unless SetMenu was given a BuyBallNotification; rows built by
            // InitUpgrade or by BuyBallNotification.AddItem both get one.
            BuyBallNotification _menu = (BuyBallNotification)menuShop;
            _menu.ReceiveButton( (int)upgradeBallType, indexItem );	// pass tab number to menu
           // Refreshes after the purchase so the row shows the new level, price or MAX.
           UpdateTabItem();
		}
	}
	
	public override void UpdateTabItem()
	{
		int _amount = 0;	// amount before buy, and before level up
		// Every branch starts from a hidden gauge and switch. Only the unlock row (index 6) turns
		// the switch back on, through SetSwitch, and it leaves the gauge hidden.
		HideGaugeBar();
		EnablePowerSwitch( false);
		// Rows 0 and 1 cast the same index both to the cost type and to the ball upgrade key.
		if ( indexItem < 2 )	// just for ball, not for power
		{
			// convert body
			_amount = ObjectiveControl.Instance().GetUpGradeCost ( (BUYUPGRADETYPE) indexItem, UserData.Instance().GetBallData(upgradeBallType, (BALLUPGRADETYPEKEY) indexItem)+1 );

			// GetUpGradeCost returns -1 when no next level has a price. The row then shows MAX and
			// hides its buy button and coin picture, and nothing in this method shows them again.
			if (_amount != -1 )	
			{// 	Just for not show text -1
				textPrice.text = ( _amount )+"";
			}else{
				textPrice.text = "MAX";
				HideBuyButton();
                HideCoinPic();
			}
            Debug.Log(upgradeBallType.ToString() + " is : " + UserData.Instance().GetBallData(upgradeBallType, (BALLUPGRADETYPEKEY) indexItem));
			// Ball levels show one higher than stored: a stored 2 reads "3/5" and lights gauge
			// bars 0 to 2.
			textProcess.text = ( UserData.Instance().GetBallData(upgradeBallType, (BALLUPGRADETYPEKEY) indexItem)+1 ) +"/5";

			SetPowerGauge( UserData.Instance().GetBallData(upgradeBallType, (BALLUPGRADETYPEKEY) indexItem) );
		}else
			if ( indexItem == 2 )	// power
			{
				// Power, heart, shield and ammo show the stored value itself and light one bar
				// fewer. A stored 3 reads "3/5" and lights bars 0 to 2; a stored 0 lights none but
				// still shows the gauge background.
				textProcess.text = ( UserData.Instance().GetPower() ) +"/5";
				_amount = ObjectiveControl.Instance().GetUpGradeCost( (BUYUPGRADETYPE) indexItem, UserData.Instance().GetPower()+1 );
				if (_amount != -1 )	
				{// 	Just for not show text -1
					textPrice.text = ( _amount )+"";
				}else{
					textPrice.text = "MAX";
					HideBuyButton();
					HideCoinPic();
				}
				SetPowerGauge( UserData.Instance().GetPower()-1 );
			}else
				if ( indexItem == 3 )	// heart
				{
					textProcess.text = ( UserData.Instance().GetHeart() ) +"/5";
					_amount = ObjectiveControl.Instance().GetUpGradeCost( (BUYUPGRADETYPE) indexItem, UserData.Instance().GetHeart()+1 );
					if (_amount != -1 )	
					{// 	Just for not show text -1
						textPrice.text = ( _amount )+"";
					}else{
						textPrice.text = "MAX";
						HideBuyButton();
						HideCoinPic();
					}
					SetPowerGauge( UserData.Instance().GetHeart()-1 );
				}else
					if ( indexItem == 4 )	// shield
					{
					textProcess.text = ( UserData.Instance().GetShield() ) +"/5";
					_amount = ObjectiveControl.Instance().GetUpGradeCost( (BUYUPGRADETYPE) indexItem, UserData.Instance().GetShield()+1 );
					if (_amount != -1 )	
					{// 	Just for not show text -1
						textPrice.text = ( _amount )+"";
					}else{
						textPrice.text = "MAX";
						HideBuyButton();
						HideCoinPic();
					}
					SetPowerGauge( UserData.Instance().GetShield()-1 );
					}else
						if ( indexItem == 5 )	// power slot
						{
							// Power slot displays like a ball level: a stored 1 reads "2/5" and
							// lights bars 0 and 1.
							textProcess.text = ( UserData.Instance().GetPowerSlot()+1 ) +"/5";
							_amount = ObjectiveControl.Instance().GetUpGradeCost( (BUYUPGRADETYPE) indexItem, UserData.Instance().GetPowerSlot()+1 );
							if (_amount != -1 )	
							{// 	Just for not show text -1
								textPrice.text = ( _amount )+"";
							}else{
								textPrice.text = "MAX";
								HideBuyButton();
								HideCoinPic();
							}
							SetPowerGauge( UserData.Instance().GetPowerSlot() );
						}else
							if ( indexItem == 6 )	// Unlock ball
							{
								// Unlocking has one price from UserData instead of a per-level
								// cost; the row counts 0/1 or 1/1 and shows the switch frame
								// instead of the gauge.
								_amount = UserData.Instance().GetBallActivatePrice();
								
								if (    ! UserData.Instance().GetUnlockActivate( (int)upgradeBallType ) )
								{
									textProcess.text = ( 0 ) +"/1";	// for ball amount is if bought 0 = not,1 =yes 
									textPrice.text = "" + _amount;
									SetSwitch( false );
								}else
								{
									textProcess.text = ( 1 ) +"/1";
									textPrice.text = "MAX";
									HideBuyButton();
									HideCoinPic();
									SetSwitch( true );
								}
							}else
								if ( indexItem == 7 )	//unlock delay
								{
									// The delay cost is read at the current level, not the next
									// one, and MAX comes from comparing the level with 5 rather
									// than from a -1 cost.
									_amount = UserData.Instance().GetDelayCost( UserData.Instance().GetDelayLevel() );
									
									textProcess.text = ( UserData.Instance().GetDelayLevel() ) +"/5";
									
									if ( UserData.Instance().GetDelayLevel() < 5 )
										textPrice.text = "" + _amount;
									else
									{
										textPrice.text = "MAX";
										HideCoinPic();
										HideBuyButton();
									}
									SetPowerGauge( UserData.Instance().GetDelayLevel()-1 );
								}else
									if ( indexItem == 8 )	// ammo
									{
										textProcess.text = ( UserData.Instance().GetAmmo()  ) +"/5";
										// Ammo names its cost type directly instead of casting the
										// row index.
										_amount = ObjectiveControl.Instance().GetUpGradeCost( BUYUPGRADETYPE.AMMO, UserData.Instance().GetAmmo()+1 );
										if (_amount != -1 )	
										{// 	Just for not show text -1
											textPrice.text = ( _amount )+"";
										}else{
											textPrice.text = "MAX";
											HideBuyButton();
											HideCoinPic();
										}
										SetPowerGauge( UserData.Instance().GetAmmo()-1 );
									}
		
	}

	/// <summary>
	/// GetTypeSprite yields null for every type but DURATION, ACTIVATE and RANGE, and that null is
	/// passed on to displayFrame.
	/// </summary>
	public virtual void init( UpgradeType upgradeType )
	{
		upgradeTypeSprite.displayFrame( GetTypeSprite(upgradeType) );
		HideGaugeBar();
	}
	
	public virtual string GetTypeSprite( UpgradeType upgradeType )
	{
		switch( upgradeType )
		{
		case UpgradeType.DURATION:
		case UpgradeType.ACTIVATE:
		case UpgradeType.RANGE:
			return "icon_moretime.png";
		}
		return null;
	}
	
	// override function
	public virtual void InitUpgrade( int _index, string _text, string _description )	// for upgrade item
	{
		// Stores the index without a price and picks the icon for indices 2 to 5, 7 and 8; any
		// other index leaves the icon as it was.
		SetShopType( ShopType.PLAYERUPGRADE);
		SetShopItem( _index, _text, _description );
		
		switch( indexItem)
		{
		case 2:
			sprite.displayFrame("icon_power.png");
			break;
		case 3:
			sprite.displayFrame("shop_icon_heart.png");
			break;
		case 4:
			sprite.displayFrame("shop_icon_shield.png");
			break;
		case 5:
			sprite.displayFrame("icon_slot.png");
			break;
		case 7:			// dielay duration
			sprite.displayFrame("icon_moretime.png");
			break;
		case 8:			// ammo
			sprite.displayFrame("shop_icon_bullets.png");
			break;
		}
		// The static instance is only set once that menu's Awake has run.
		SetMenu (BuyBallNotification.instance );
	}


	// for shop item
	public virtual void InitBallPower(int _index, BallType _ballType, string _text, string _description )
	{	
		
		// The ball type chooses the main icon and the index (6, 0 or 1) chooses the upgrade icon.
		// No menu is set here, so the caller must call SetMenu.
		SetShopType( ShopType.BALLPOWER );
		SetShopItem( _index, _text, _description );
		SetBallType( _ballType );
		switch( _ballType )
		{
		case BallType.CANNON:
			sprite.displayFrame("shop_icon_bomb.png");
			break;
		case BallType.ACID:
			sprite.displayFrame("shop_icon_poison.png");
			break;
		case BallType.ICE:
			sprite.displayFrame("shop_icon_ice.png");
			break;
		case BallType.SHOTGUN:
			sprite.displayFrame("shop_icon_multi.png");
			break;
		case BallType.PUSH:
			sprite.displayFrame("shop_icon_bouncing.png");
			break;
		case BallType.THUNDER:
			sprite.displayFrame("shop_icon_thunder.png");
			break;
		}

		switch( indexItem)	// index item
		{
		case 6:
			upgradeTypeSprite.displayFrame("icon_autoattack.png");
			break;			

		case 0:
			upgradeTypeSprite.displayFrame("icon_moretime.png");
			break;
		case 1:
			upgradeTypeSprite.displayFrame("icon_area.png");
			break;
	
		}
		
	}
		
	public virtual void SetBallType( BallType _ballType)
	{
		upgradeBallType = _ballType;
	}
	
	public override void SetMenu( VALVIVEXMenuShop _menuShop )
	{
		menuShop = _menuShop;
	}

	// shop
	public override void SetShopItem( int _index, int _price, string _text, string _description	)
	{
		SetIndexItem( _index);
		// Only this overload writes a price into the text; the upgrade overload leaves textPrice
		// for UpdateTabItem to fill.
		SetPrice( _price );
		SetText( _text );
		SetDescription( _description );
	}
	//upgrade
	public virtual void SetShopItem( int _index, string _text, string _description	)
	{
		SetIndexItem( _index);

		SetText( _text );
		SetDescription( _description );
		
	}
	
	
	public override void SetPrice( int _price )
	{
		price = _price;
		textPrice.text = "" + price;
	}
	
	public override void SetText( string _text)
	{
		text = _text;
	}
	
	public override void SetDescription( string _text )
	{
		description = _text;
	}

	public override void SetIndexItem( object _index )
	{
		// Unboxes the argument, so it must hold a boxed int; any other type throws
		// InvalidCastException.
		indexItem = (int)_index;
	}
	
	public override void SetShopType( ShopType _shopType)
	{
		shopType = _shopType;
	}

	public virtual void HideBuyButton()
	{
		// Deactivates the button together with all its children.
		buyButton.SetActiveRecursively( false );
	}
	
	public virtual void SetPowerGauge( int _level )
	{
		// Clears all bars first, so a lower level also turns off the bars above it.
		HideGaugeBar();

		gaugebg.active = true;
		// Lights bars 0 to _level inclusive: level 2 lights three bars, level -1 lights none, and
		// any level from 4 up lights all five.
		for ( int i = 0 ; i <= _level ; i++ )
			SetGaugeBar(i, true );
		
	}
	
	private void SetGaugeBar( int _id, bool _show)
	{
		if(_id < 5)	// 0-4 , 5 is false, if more than this will think as maximum
		gaugeBar[_id].active = _show;
	}
	
	public virtual void HideGaugeBar()
	{

		for (int i = 0 ; i < 5 ; i++ )
			SetGaugeBar(i, false );
		
		gaugebg.active = false;
	}

	public virtual void EnablePowerSwitch( bool _active )
	{
		powerSwitch.active = _active;
	}

	public virtual void SetSwitch( int _on )
	{
		// Maps a count onto the switch: 0 selects the on frame, any positive count the off frame,
		// and a negative count leaves it untouched.
		if ( _on == 0 )
			SetSwitch( true );
		else
			if ( _on > 0)
			SetSwitch( false );
	}
	
	public override void SetSwitch( bool _on )
	{
		// Makes the switch visible first, undoing the EnablePowerSwitch(false) that UpdateTabItem
		// applies at its start.
		EnablePowerSwitch( true);
		
		if (_on )
			powerSwitch.displayFrame("upgrade_switch_0001.png");
		else 
			powerSwitch.displayFrame("upgrade_switch_0000.png");
	}
}
