/*
 * Tests the daily gift calendar across launches. RegisterCalendar registers the calendar prefab
 * with one column per collectable day and a popup. Launch shows the popup through a new
 * DailyGiftManager, checks the day's column, hole and popup text against the stored gift id and
 * amount, taps to collect, then checks the grant and the collected count. The fact runs day 0,
 * then a same-day repeat that brings no popup, then each later day by moving the stored last date
 * one day back.
 */
using System;
using UnityEngine;
using Xunit;

public class DailyGiftTests : GameTest
{
	static readonly ITEM[] items = { ITEM.HEAL, ITEM.BOMB, ITEM.ACID, ITEM.THUNDER, ITEM.SLOW };

	// The calendar prefab as the scene holds it: ten day columns, a scroll and the popup.
	static void RegisterCalendar()
	{
		var root = new GameObject("DailyGift");
		root.SetActive(false);
		var menu = root.AddComponent<DailyGiftNotification>();
		menu.button = new[] { Button(root, "DailyGift", "DailyTabbed") };
		menu.scroll = Child<Scroll>(root, "Scroll");
		menu.scroll.bound = new Boundary();
		var group = new GameObject("ScrollGroup").transform;
		group.parent = root.transform;
		for (int i = 0; i < DailyGiftManager.maxCollected; i++)
		{
			var col = Child<DailyItemColumn>(group.gameObject, "Column" + i.ToString("00"));
			col.spriteGift = Child<VALVIVEXSprite>(col.gameObject, "gift");
			col.spriteHole = Child<VALVIVEXSprite>(col.gameObject, "hole");
			col.spriteSign = Child<VALVIVEXSprite>(col.gameObject, "sign");
			col.textDay = Child<TextMesh>(col.gameObject, "day");
			col.textDescription = Child<TextMesh>(col.gameObject, "text");
		}
		menu.popUp = Child<DailyGiftPopup>(root, "PopUp");
		menu.popUp.button = new[] { Button(menu.popUp.gameObject, "GetGift", "GetGiftTabbed") };
		menu.popUp.spriteGift = Child<VALVIVEXSprite>(menu.popUp.gameObject, "gift");
		menu.popUp.textDescription = Child<TextMesh>(menu.popUp.gameObject, "text");
		menu.popUp.bg = Child<BGMultiply>(menu.popUp.gameObject, "bg");
		menu.popUp.bg.mRender = menu.popUp.bg.gameObject.AddComponent<MeshRenderer>();
		Resources.Register("DailyGift", root);
		root.SetActive(true);
	}

	static int Owned(int id)
	{
		// Id 5 is the coin gift, and ids 0 to 4 index the items array, so id 2 reads the acid
		// count.
		return id == 5 ? UserData.Instance().GetCoins() : UserData.Instance().GetItem(items[id]);
	}

	// One launch: the boot asks for the popup, the player takes the gift of the day.
	static bool Launch(int day)
	{
		new GameObject("DailyGiftManager").AddComponent<DailyGiftManager>().ShowDailyGiftPopup();
		Run(0.5f);
		var calendar = UnityEngine.Object.FindObjectOfType(typeof(DailyGiftNotification)) as DailyGiftNotification;
		// No calendar after half a second means the manager showed no popup, and false tells the
		// caller that nothing was granted.
		if (calendar == null) return false;
		int id = PlayerPrefs.GetInt("DAILYGIFTID" + day.ToString("00"));
		int amount = PlayerPrefs.GetInt("DAILYGIFTAMOUNT" + day.ToString("00"));
		Assert.Equal(amount + " X", calendar.itemColumn[day].textDescription.text);
		Assert.True(calendar.itemColumn[day].spriteSign.gameObject.active);
		// Day 0's column shows its hole only from a later day on, so this is false on the first
		// launch.
		Assert.Equal(day > 0, calendar.itemColumn[0].spriteHole.gameObject.active);
		Assert.StartsWith(amount + (id == 5 ? " COINS" : " "), calendar.popUp.textDescription.text);
		int before = Owned(id);
		Tap("GetGift");
		Tap("DailyGift");
		Run(0.5f);
		Assert.Equal(before + amount, Owned(id));
		// The count is day + 1: day 3's launch leaves 4.
		Assert.Equal(day + 1, PlayerPrefs.GetInt("DAILYGIFTCOLLECTED"));
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(DailyGiftNotification)));
		return true;
	}

	[Fact]
	public void GiftOfTheDayIsGrantedOnceADay()
	{
		var clip = new GameObject("ClipCam");
		clip.SetActive(false);
		clip.tag = "MainCamera";
		clip.AddComponent<Camera>();
		clip.AddComponent<Clip>().textLog = clip.AddComponent<TextMesh>();
		clip.SetActive(true);
		Add<InputManager>();
		Add<UserData>();
		RegisterCalendar();

		Assert.True(Launch(0));
		Assert.Equal(0, PlayerPrefs.GetInt("FIRSTGIFT", 1));
		Assert.False(Launch(0));   // same day: no popup, nothing granted
		for (int day = 1; day < DailyGiftManager.maxCollected; day++)
		{
			// Putting the last date one day back makes the manager treat this launch as the next
			// day.
			PlayerPrefs.SetString("LASTDATETIME", DateTime.Now.AddDays(-1).ToString());
			Assert.True(Launch(day));    // each next day its gift; on day 10 the stored, doubled amount, as shown
		}
	}
}
