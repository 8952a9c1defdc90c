/*
 * Keeps static price lists for five shop categories and counts how many of those prices the
 * player's current coins could pay. These counts feed the notification bubbles. Each Add method
 * clears its list with Reset and refills it from UserData and ObjectiveControl, so a count is only
 * current right after the matching Add call. GetAllBuyAble does this for all five lists and sums
 * the results. The lists are created in Awake, so every static method needs that Awake to have run
 * first.
 */
using UnityEngine;

[System.Serializable]
public class PriceCountManager : MonoBehaviour 
{

    [System.NonSerialized]
    public static PriceCountManager instance;

    [System.NonSerialized]
    public static UnityScript.Lang.Array playerUpgrade;		//PRICETYPE.PLAYERUPGRADE
    [System.NonSerialized]
    public static UnityScript.Lang.Array ball;					//PRICETYPE.BALL
    [System.NonSerialized]
    public static UnityScript.Lang.Array ballDec;			//PRICETYPE.BALLDEC
    [System.NonSerialized]
    public static UnityScript.Lang.Array shieldDec;			//PRICETYPE.SHIELDDEC
    [System.NonSerialized]
    public static UnityScript.Lang.Array item;					//PRICETYPE.ITEM
    [System.NonSerialized]
    public static bool checkPrice;	// check if ther enought money or not

    /// <summary>
    /// New lists here also drop any prices left from an earlier instance.
    /// </summary>
    public void Awake()
    {
        instance = this;
        playerUpgrade = new UnityScript.Lang.Array();
        ball = new UnityScript.Lang.Array();
        ballDec = new UnityScript.Lang.Array();
        shieldDec = new UnityScript.Lang.Array();
        item = new UnityScript.Lang.Array();
    }

	public void Start()
	{
		// Fills only the player upgrade list at start; the other lists stay empty until their Add
		// methods run.
		AddPlayerUpgradePrice();
		GetBuyAble(PRICETYPE.PLAYERUPGRADE);
	}

    // notification bubble
	public static int GetBuyAble ( PRICETYPE _type )
	{
		// A type without a case counts 0.
		switch(_type )
		{
			case PRICETYPE.PLAYERUPGRADE:
			return CountBuyAble( playerUpgrade);
			
			case PRICETYPE.BALL:
			return CountBuyAble( ball);
			
			case PRICETYPE.BALLDEC:
			return CountBuyAble( ballDec);
			
			case PRICETYPE.SHIELDDEC:
			return CountBuyAble( shieldDec);
			
			case PRICETYPE.ITEM:
			return CountBuyAble( item);
		}
		
		return 0;
	}

    // add price list
    public static void AddPlayerUpgradePrice()
    {
        Reset(PRICETYPE.PLAYERUPGRADE);
        // Costs of -1 or 0 are dropped by AddPlistPrice, so a stat at its maximum or a free level
        // adds nothing.
        AddPlistPrice(playerUpgrade, ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.POWER, UserData.Instance().GetPower()+1));		// plus 1 beacause next level
        AddPlistPrice(playerUpgrade, ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.HEART, UserData.Instance().GetHeart()+1));
        AddPlistPrice(playerUpgrade, ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.SHIELD, UserData.Instance().GetShield()+1));
        AddPlistPrice(playerUpgrade, ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.POWERSLOT, UserData.Instance().GetPowerSlot()+1));
        AddPlistPrice(playerUpgrade, ObjectiveControl.Instance().GetUpGradeCost(BUYUPGRADETYPE.AMMO, UserData.Instance().GetAmmo()+1));
        // The delay cost is read at the current delay level, as the shop row for index 7 does.
        AddPlistPrice(playerUpgrade,UserData.Instance().GetDelayCost(UserData.Instance().GetDelayLevel()));
    }

    public static void AddBallPrice()
    {
        Reset(PRICETYPE.BALL);
        // Activation prices of locked balls go through AddPrice, which does not filter -1 or 0;
        // the twelve upgrade prices below are filtered.
        AddBallActivate(BallType.CANNON);
        AddBallActivate(BallType.PUSH);
        AddBallActivate(BallType.THUNDER);
        AddBallActivate(BallType.ICE);
        AddBallActivate(BallType.SHOTGUN);
        AddBallActivate(BallType.ACID);
        
        AddBallUpgrade(BallType.CANNON, BALLUPGRADETYPEKEY.TIME);
        AddBallUpgrade(BallType.PUSH, BALLUPGRADETYPEKEY.TIME);
        AddBallUpgrade(BallType.THUNDER, BALLUPGRADETYPEKEY.TIME);
        AddBallUpgrade(BallType.ICE, BALLUPGRADETYPEKEY.TIME);
        AddBallUpgrade(BallType.SHOTGUN, BALLUPGRADETYPEKEY.TIME);
        AddBallUpgrade(BallType.ACID, BALLUPGRADETYPEKEY.TIME);
        
        AddBallUpgrade(BallType.CANNON, BALLUPGRADETYPEKEY.AREA);
        AddBallUpgrade(BallType.PUSH, BALLUPGRADETYPEKEY.AREA);
        AddBallUpgrade(BallType.THUNDER, BALLUPGRADETYPEKEY.AREA);
        AddBallUpgrade(BallType.ICE, BALLUPGRADETYPEKEY.AREA);
        AddBallUpgrade(BallType.SHOTGUN, BALLUPGRADETYPEKEY.AREA);
        AddBallUpgrade(BallType.ACID, BALLUPGRADETYPEKEY.AREA);
    }

	public static void AddItemPrice()
	{
		Reset(PRICETYPE.ITEM);
        // Five fixed prices; with 500 coins this list counts 4, since only the four 400s are
        // covered.
        AddPrice(800, PRICETYPE.ITEM);
        AddPrice(400, PRICETYPE.ITEM);
        AddPrice(400, PRICETYPE.ITEM);
        AddPrice(400, PRICETYPE.ITEM);
        AddPrice(400, PRICETYPE.ITEM);
	}
    
    public static void AddBallDecPrice()
    {
        Reset(PRICETYPE.BALLDEC);
        // Ids 0 to 14 inclusive: at most fifteen prices, one per id that GetUnlockBall reports as
        // not unlocked.
        for ( int i = 0 ; i <= 14 ; i++ ) AddBallDec(i );

    }
    
    public static void AddShieldDecPrice()
    {
        Reset(PRICETYPE.SHIELDDEC);
        for ( int i = 0 ; i <= 14 ; i++ ) AddShieldDec(i );

    }
    
    /// <summary>
    /// Rebuilds every list before counting, so the sum reflects coins and levels at the moment of
    /// the call. A price counts once even when the coins would cover it several times.
    /// </summary>
    public static int GetAllBuyAble()
    {
        int _countall = 0;
        
        AddPlayerUpgradePrice();
        _countall += GetBuyAble(PRICETYPE.PLAYERUPGRADE);
		
        AddItemPrice();
        _countall += GetBuyAble(PRICETYPE.ITEM);
		
        AddBallPrice();
        _countall += GetBuyAble(PRICETYPE.BALL);
        
        AddBallDecPrice();
        _countall += GetBuyAble(PRICETYPE.BALLDEC);
         
        AddShieldDecPrice();
        _countall += GetBuyAble(PRICETYPE.SHIELDDEC);
        
        return _countall;
    }
    
    public static void ResetAll()
    {
        Reset(PRICETYPE.PLAYERUPGRADE);
        Reset(PRICETYPE.BALL);
        Reset(PRICETYPE.BALLDEC);
        Reset(PRICETYPE.SHIELDDEC);
        Reset(PRICETYPE.ITEM);
    }
    
    /// <summary>
    /// A type without a case leaves every list as it is.
    /// </summary>
    public static void Reset( PRICETYPE _type )
    {
		switch(_type)
		{
		case PRICETYPE.PLAYERUPGRADE:
			playerUpgrade.Clear();
			break;
		case PRICETYPE.BALL:
			ball.Clear();
			break;
		case PRICETYPE.BALLDEC:
			ballDec.Clear();
			break;
		case PRICETYPE.SHIELDDEC:
			shieldDec.Clear();
			break;
		case PRICETYPE.ITEM:
			item.Clear();
			break;
		}
    }
	
	// add price to price list
	// not add if free(0 = free)
	public static void AddPlistPrice( UnityScript.Lang.Array _array, int price )
	{
		if ( price != -1 && price != 0) _array.Add(price);
	}

	public static void AddBallActivate( BallType ballType)
	{
		if ( ! UserData.Instance().GetUnlockActivate( (int)ballType))	// if unlock then not add
			AddPrice( UserData.Instance().GetBallActivatePrice(), PRICETYPE.BALL );
	}

	public static void AddBallUpgrade(BallType ballType, BALLUPGRADETYPEKEY ballKey)
	{
		int _level = UserData.Instance().LoadUpgradeBall( ballType,ballKey);
		
		// The key's number is reused as the cost type, so the cost looked up is the BUYUPGRADETYPE
		// with the same number as the key.
		int _index = (int)ballKey;	// convert to number
		BUYUPGRADETYPE _buyType = (BUYUPGRADETYPE)_index;	// convert to upgrade type
		
		// Priced at the next level; a -1 or 0 result is skipped by AddPlistPrice.
		int _price = ObjectiveControl.Instance().GetUpGradeCost( _buyType, _level+1 );
		AddPlistPrice(ball, _price);
	}
    
    public static void AddBallDec( int id )
    {
        if ( ! UserData.Instance().GetUnlockBall(id ) )
            AddPrice( UserData.Instance().GetBallDecCost(id), PRICETYPE.BALLDEC );
    }

    public static void AddShieldDec( int id )
    {
        if ( ! UserData.Instance().GetUnlockShield(id) )
            AddPrice( UserData.Instance().GetShieldDecCost(id), PRICETYPE.SHIELDDEC );
    }

    /// <summary>
    /// Appends without filtering; BuyCount later counts any price at or below the coin total.
    /// </summary>
    public static void AddPrice ( int _price, PRICETYPE _type )
    {
		switch(_type)
		{
		case PRICETYPE.PLAYERUPGRADE:
			playerUpgrade.Add( _price );
			break;
		case PRICETYPE.BALL:
			ball.Add( _price );
			break;
		case PRICETYPE.BALLDEC:
			ballDec.Add( _price );
			break;
		case PRICETYPE.SHIELDDEC:
			shieldDec.Add( _price );
			break;
		case PRICETYPE.ITEM:
			item.Add( _price );
			break;
		}
    }

    public static int CountBuyAble( UnityScript.Lang.Array _array )
    {
		int countBuyable = 0;
		
		for( int i = 0 ; i < _array.Count; i++)
		{
			// Each element is unboxed to int; every Add method supplies ints.
			countBuyable += BuyCount( (int)_array[i]);
		}

		return countBuyable;
    }

	// if ther is enough money
    public static int BuyCount (int _price )
    {
		int _coins = UserData.Instance().GetCoins();	// total money
		// Equal counts as affordable: 400 coins against a price of 400 gives 1, against 401 gives
		// 0.
		return ( _coins < _price ) ? 0 : 1;
    }
    
}
