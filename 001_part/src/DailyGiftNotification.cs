/*
 * A daily reward screen that hands out one gift per day over a repeating cycle of
 * DailyGiftManager.maxCollected days. OnEnable reads how many days were already collected; if
 * nothing is saved or the last cycle is finished, it starts over at day 0 and rolls and saves a
 * fresh random gift for every day. It then loads every day's type and amount into giftTypes and
 * giftAmounts. On the first Update it fills the day columns and opens the popup for today's gift.
 * DailyTabbed grants that gift, saves the next day's index and destroys the screen, and
 * Control.dailyGiftMode stays true from OnEnable until HidePopup.
 */
using UnityEngine;

[System.Serializable]
public class DailyGiftNotification : VALVIVEXMenu {
    [System.NonSerialized]
    public static DailyGiftNotification instance;
    /// <summary>
    /// Awake replaces this array through AssignColumn, one column per day, so values set in the
    /// inspector are overwritten.
    /// </summary>
    public DailyItemColumn[] itemColumn;

    public Scroll scroll;
    public DailyGiftPopup popUp;

    /// <summary>
    /// Scratch values from the latest RandomGift roll, which ReplaceAllGift reads right after each
    /// roll.
    /// </summary>
    protected int giftId;
    protected int giftAmount;

    protected bool init = false;

    /// <summary>
    /// Index of the day to collect now, which is also the count of days already collected; -1 until
    /// OnEnable loads it.
    /// </summary>
    protected int giftCollected = -1;

    /// <summary>
    /// Per-day copies of the saved gifts, indexed 0 to maxCollected - 1 and filled by LoadGiftData.
    /// </summary>
    protected int[] giftTypes;
    protected int[] giftAmounts;

    [HideInInspector]
    public bool popUpShow = false;

    public virtual void Awake() {
        // Set before AssignColumn so the shared instance is available from the first frame.
        instance = this;
        
        AssignColumn();

        // The popup starts hidden and ShowPopUp turns it back on.
        popUp.gameObject.SetActive(false);
    }

    public virtual void OnEnable() {
        Control.dailyGiftMode = true;

        Interface();

        // The saved value is the number of days taken so far, so it also serves as the index of
        // today's gift.
        giftCollected = DailyGiftManager.LoadGiftCollected();

        // -1 means nothing is saved, and maxCollected means the last day was taken. For example,
        // with 7 days, collecting day 7 saves 7, so the next opening restarts at day 0 with newly
        // rolled gifts.
        if (giftCollected == -1 || giftCollected == DailyGiftManager.maxCollected) {
            giftCollected = 0;

            ReplaceAllGift();
        }

        // Runs after any ReplaceAllGift so that the arrays hold the newly saved gifts.
        LoadGiftData();
    }

    public virtual void Update() {
        // Runs once, on the first frame after OnEnable has loaded the gift arrays that
        // ShowNextGift reads.
        if (!init) {
            init = true;

            ShowNextGift();
        }
    }

    public virtual void HidePopup() {
        Control.dailyGiftMode = false;

        Clip.instance.CloseCam();
        
        Destroy(this.gameObject);
    }

    public virtual void DailyTabbed() {
        Debug.LogWarning("GIFTCOLLECTED" + giftCollected);

        // giftCollected was reset into 0..maxCollected - 1 by OnEnable, so it indexes today's
        // entry.
        GiveGift(giftTypes[giftCollected], giftAmounts[giftCollected]);

        // The next opening then shows the following day. When the saved value reaches
        // maxCollected, that opening rolls a new cycle.
        DailyGiftManager.SaveGiftCollected(giftCollected + 1);

        HidePopup();
    }

    public virtual void ExitDailyTabbed() {

    }

    /// <summary>
    /// Grants the amount as stored and shown; the last day's amount was stored doubled by
    /// ReplaceAllGift.
    /// </summary>
    public virtual void GiveGift(int _id, int _amount) {
        // Ids 0 to 4 map to the five items and 5 to coins through BuyCoins; any other id grants
        // nothing.
        switch (_id) {
            case 0:
                UserData.Instance().AddItem(ITEM.HEAL, _amount);
                break;
            case 1:
                UserData.Instance().AddItem(ITEM.BOMB, _amount);
                break;
            case 2:
                UserData.Instance().AddItem(ITEM.ACID, _amount);
                break;
            case 3:
                UserData.Instance().AddItem(ITEM.THUNDER, _amount);
                break;
            case 4:
                UserData.Instance().AddItem(ITEM.SLOW, _amount);
                break;
            case 5:
                UserData.Instance().BuyCoins(_amount);
                break;
        }
    }

    /// <summary>
    /// Ids above 10 get the coin icon. Ids 6 to 10 and negative ids fall through to null.
    /// </summary>
    protected virtual string GetPic(int _id) {
        if (_id > 10)
            return "shop_icon_money_0001.png";

        switch (_id) {
            case 0:
                return "shop_icon_heart.png";
            case 1:
                return "shop_icon_bomb.png";
            case 2:
                return "shop_icon_poison.png";
            case 3:
                return "shop_icon_thunder.png";
            case 4:
                return "icon_slow.png";
            case 5:
                return "shop_icon_money_0001.png";
        }

        return null;
    }

    /// <summary>
    /// Gives text such as "3 C4"; an unknown id yields an empty string.
    /// </summary>
    protected virtual string GetText(int _id, int _amount) {
        string result = string.Empty;

        switch (_id) {
            case 0:
                result += (string.Format("{0:0}", _amount) + " FIRST AID KIT");
                break;
            case 1:
                result += (string.Format("{0:0}", _amount) + " C4");
                break;
            case 2:
                result += (string.Format("{0:0}", _amount) + " SMOKE CLOUD");
                break;
            case 3:
                result += (string.Format("{0:0}", _amount) + " LIGTNING STORM");
                break;
            case 4:
                result += (string.Format("{0:0}", _amount) + " TIMER");
                break;
            case 5:
                result += (string.Format("{0:0}", _amount) + " COINS");
                break;
        }

        return result;
    }

    public virtual void RandomGift() {
        giftId = RandomGiftType();
        giftAmount = RandomGiftAmount(giftId);
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so randy is 0 or 1. Half the time the
    /// gift is an item id from 0 to 4, each equally likely; otherwise it is coins (5).
    /// </summary>
    public virtual int RandomGiftType() {
        int id;

        int randy = Random.Range(0, 2);

        if (randy == 0)
            id = Random.Range(0, 5);
        else
            id = 5;

        return id;
    }

    /// <summary>
    /// Coins range from 50 to 500 inclusive and items from 1 to 3.
    /// </summary>
    public virtual int RandomGiftAmount(int _giftType) {
        if (_giftType == 5)
            return Random.Range(50, 501);
        else
            return Random.Range(1, 4);
    }

    /// <summary>
    /// Overwrites every day's saved type and amount with a fresh roll.
    /// </summary>
    public virtual void ReplaceAllGift() {
        for (int i = 0; i < DailyGiftManager.maxCollected; i++) {
            RandomGift();

            DailyGiftManager.SaveGiftTypeData(i, giftId);
            DailyGiftManager.SaveGiftAmountData(i, giftAmount);

            Debug.Log("replace gift : " + giftId + "," + giftAmount);
        }

        // After the loop, giftAmount still holds the last day's roll, so only that day's amount is
        // saved doubled. For example, 120 coins become 240, while its type stays as rolled.
        DailyGiftManager.SaveGiftAmountData(DailyGiftManager.maxCollected - 1, giftAmount * 2);

        Debug.Log("Double last gift : " + giftId + "," + (giftAmount * 2));
    }

    public virtual void LoadGiftData() {
        // The arrays are reallocated at maxCollected entries on each load.
        giftTypes = new int[DailyGiftManager.maxCollected];
        giftAmounts = new int[DailyGiftManager.maxCollected];

        for (int i = 0; i < DailyGiftManager.maxCollected; i++) {
            giftTypes[i] = DailyGiftManager.LoadGiftTypeData(i);
            giftAmounts[i] = DailyGiftManager.LoadGiftAmountData(i);

            Debug.Log("Load gift :" + giftTypes[i] + "," + giftAmounts[i]);
        }
    }

    /// <summary>
    /// Fills every day's column with its gift, marks the days already collected and the day to
    /// collect now, scrolls to the page holding that day (the first half of the days is page 0)
    /// and shows that day's gift in the popup.
    /// </summary>
    public virtual void ShowNextGift() {
        for (int i = 0; i < DailyGiftManager.maxCollected; i++) {
            // Days are shown 1-based, so column 0 reads day 1.
            itemColumn[i].SetDay(i + 1);
            itemColumn[i].spriteGift.displayFrame(GetPic(giftTypes[i]));
            itemColumn[i].ShowAmount(giftAmounts[i]);

            // Every column before today's index gets its taken state.
            if (i < giftCollected)
                itemColumn[i].GiftTaken();
        }

        itemColumn[giftCollected].spriteSign.gameObject.SetActive(true);

        // Uses integer division: with 7 days, 7 / 2 = 3, so indices 0 to 2 scroll to page 0 and 3
        // to 6 to page 1.
        GoToPage(giftCollected < DailyGiftManager.maxCollected / 2 ? 0 : 1);

        ShowPopUp();
    }

    public virtual void ShowCurrentGift() {

    }

    /// <summary>
    /// Renaming the object to its type name makes the root match the "DailyGiftNotification/..."
    /// path used below. Columns are found as Column00, Column01 and so on, with two-digit indices.
    /// </summary>
    public virtual void AssignColumn() {
        gameObject.name = this.GetType().ToString();

        itemColumn = new DailyItemColumn[DailyGiftManager.maxCollected];

        for (int i = 0; i < DailyGiftManager.maxCollected; i++) {
            GameObject columnObject = GameObject.Find("DailyGiftNotification/ScrollGroup/Column" + string.Format("{0:00}", i));
            itemColumn[i] = columnObject.GetComponent(typeof(DailyItemColumn)) as DailyItemColumn;
        }

    }

    public virtual void ShowPopUp() {
        // The scroll is hidden while the popup shows; HidePopUp turns it back on.
        scroll.gameObject.SetActive(false);
        popUp.gameObject.SetActive(true);

        popUp.SetSprite(GetPic(giftTypes[giftCollected]));
        popUp.SetDescription(GetText(giftTypes[giftCollected], giftAmounts[giftCollected]));

        popUpShow = true;

        Clip.instance.CloseCam();
    }

    /// <summary>
    /// Unlike HidePopup, this only restores the scroll and camera and keeps the screen alive.
    /// </summary>
    public virtual void HidePopUp() {
        popUpShow = false;

        scroll.gameObject.SetActive(true);

        Clip.instance.OpenCam();
    }

    private void Interface() {

    }

    /// <summary>
    /// Sets only the world y of the scroll: 0 for page 0 and 4.2 for page 1. Other page values
    /// change nothing.
    /// </summary>
    private void GoToPage(int _page) {
        switch (_page) {
            case 0:
                Vector3 position = scroll.transform.position;
                position.y = 0;
                scroll.transform.position = position;
                break;
            case 1:
                Vector3 position2 = scroll.transform.position;
                position2.y = 4.2f;
                scroll.transform.position = position2;
                break;
        }
    }
}
