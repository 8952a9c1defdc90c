/*
 * Tests the HUD shield button: a press raises the shield only during PLAY, and the release clears
 * the pressed flag. The shield lasts 2 + 0.1 × level seconds and is followed by a cooldown of 30 −
 * 2 × level seconds. When the cooldown ends, a UtilityReady effect is loaded from the registered
 * prefab and removes itself about a second later. The older UtillityButton is tested too, which
 * holds the shield for a fixed 3 s. Press and Release post the same notifications a tap would.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 36: shield (IngameMenuNotification.UtilTabbed/UtilTabbedRelease, UtillityButton, UtilityReady).</summary>
public class ShieldTests : GameTest
{
	[Fact]
	public void TheShieldButtonRaisesTheShieldThenCoolsDown()
	{
		var hud = ScoreTests.InGame();
		var ready = new GameObject("UtilityReady");
		// Registered so the HUD can load the ready effect by name when the cooldown finishes.
		Resources.Register("UtilityReady", ready);
		ready.AddComponent<MeshFilter>();
		ready.AddComponent<MeshRenderer>();
		ready.AddComponent<VALVIVEXSprite>();
		ready.AddComponent<UtilityReady>();
		// Level 3 gives a shield of 2.3 s and a cooldown of 24 s.
		UserData.Instance().shieldLevel = 3;

		// Not while waiting for the round to start.
		Control.gameState = "WAIT";
		Press(hud.utilBT);
		Assert.False(Control.useShield);
		Control.gameState = "PLAY";
		Press(hud.utilBT);
		Assert.True(Control.useShield);
		Assert.True(hud.shieldTabbed);
		Assert.True(hud.shieldVALVIVEX.gameObject.active);
		Assert.Equal(0.1f, hud.utilBT.normalSprite.color.a);
		Assert.Equal(24f, hud.utilCountdownTemp);                 // 30 - 2 per shield level
		Release(hud.utilBT);
		Assert.False(hud.shieldTabbed);

		// 2.4 s outlasts the 2.3 s shield.
		Run(2.4f);                                                  // up for 2 + 0.1 per level seconds
		Assert.False(Control.useShield);
		// 24 − 2.4 = 21.6 seconds of cooldown remain, shown truncated as 21.
		Assert.Equal("21", hud.utilCountdownText.text);
		Press(hud.utilBT);                                          // still cooling down
		Assert.False(Control.useShield);

		// 2.4 + 22 = 24.4 s, which is past the 24 s cooldown.
		Run(22f);                                                   // ready again: the effect pops and goes
		Assert.False(hud.utilCountdownText.gameObject.active);
		Assert.Equal(Color.white, hud.utilBT.normalSprite.color);
		Assert.Equal(30f, hud.utilCountdownTemp);
		Assert.NotNull(Object.FindObjectOfType(typeof(UtilityReady)));
		Run(1f);
		Assert.Null(Object.FindObjectOfType(typeof(UtilityReady)));
		Press(hud.utilBT);
		Assert.True(Control.useShield);

		// The older shield button holds the shield for 3 seconds.
		Run(3f);
		Assert.False(Control.useShield);
		// An UtillityButton that posts OldShield on release. Tap then triggers it by that name.
		Make("ballBtn", g => { var b = g.AddComponent<UtillityButton>(); b.onClickNotification = ""; b.onReleaseNotification = "OldShield"; }, false);
		Run(0.1f);
		Tap("OldShield");
		Assert.True(Control.useShield);
		Run(3.1f);
		Assert.False(Control.useShield);
	}

	static void Press(VALVIVEXMenuItem item)
	{
		// Posts the item's press notification through the shared notification center, as a finger
		// going down would.
		VALVIVEXNotificationCenter.sharedNotificationCenter().postNotification(item.onClickNotification, item);
	}

	static void Release(VALVIVEXMenuItem item)
	{
		item.notifyOnRelease();
	}
}
