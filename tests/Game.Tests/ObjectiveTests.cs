/*
 * Drives ObjectiveControl's progress checks and the menu that lists objectives, reading the
 * results back from PlayerPrefs, UserData and the text objects built here. Notices builds the save
 * data, decoration manager, UI camera and the ObjectiveText notice. Menu builds an ObjectiveShow
 * with three rows of text, progress and sign objects, and can leave chosen progress slots null.
 * The first test clears level 1's three objectives, watches their notices, levels up and reads
 * level 2's rows. The second test checks that rows without a progress object still get their
 * objective text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ObjectiveTests : GameTest
{
	static T[] Row<T>(GameObject parent) where T : Component
	{
		// Children are named row0 to row2, so each array index matches the row in the child's
		// name.
		return Enumerable.Range(0, 3).Select(i => Child<T>(parent, "row" + i)).ToArray();
	}

	// Saved data and the notice an objective shows when cleared.
	static void Notices()
	{
		Add<UserData>();
		Add<DecorateManager>();
		Add<UICam>();
		Make("GUI_ObjectiveText", g => {
			var t = g.AddComponent<ObjectiveText>();
			g.AddComponent<AudioSource>();
			t.textMesh = Child<TextMesh>(g, "text");
			t.valvivex = Child<VALVIVEXSprite>(g, "box");
			// The dialog box transform is the box sprite's own transform, and the renderer goes on
			// the text's object.
			t.dialogBox = t.valvivex.transform;
			t.render = t.textMesh.gameObject.AddComponent<MeshRenderer>();
		}, true);
	}

	// The objective menu's rows; the slots named have no progress text.
	static ObjectiveShow Menu(bool showProgress, params int[] noProgress)
	{
		ObjectiveShow show = null;
		Make("ObjectiveMenu", g => {
			var texts = Row<fgSpriteTextMesh>(g);
			var process = Row<fgSpriteTextMesh>(g);
			// The progress slots named here become null, so ObjectiveShow must fill the other rows
			// without them.
			foreach (int i in noProgress) process[i] = null;
			var signs = Row<VALVIVEXSprite>(g);
			show = Child<ObjectiveShow>(g, "show");
			show.showProgress = showProgress;
			show.textObjectText = texts;
			show.textObjectiveProcess = process;
			show.objectiveSign = signs;
			show.textObjLvl = Child<fgSpriteTextMesh>(g, "level");
		}, false);
		return show;
	}

	[Fact]
	public void ObjectivesProgressAndLevelUp()
	{
		Notices();
		Make("GUI_ObjectiveClearText_NoUnlock", g => {
			var t = g.AddComponent<ObjectiveClearText>();
			t.txtLevel = Child<TextMesh>(g, "level");
			t.textMultiply = Child<TextMesh>(g, "multiply");
		}, true);
		var objectives = ObjectiveControl.Instance();
		var user = UserData.Instance();

		// Level 1: kill 3 of any kind, collect 100 coins, score 1000 points.
		objectives.CheckObjectiveKill(1, 2);
		objectives.CheckObjectiveKill(4, 1);
		objectives.CheckObjective();               // not all cleared: the level stays
		objectives.CheckClearObjective();
		// OBJECTIVELEVEL counts from 0: 0 here is level 1, and after the level-up it is 1 while
		// the banner and menu show 2.
		Assert.Equal(0, PlayerPrefs.GetInt("OBJECTIVELEVEL"));
		Assert.Equal(2, PlayerPrefs.GetInt("PROCESS00"));
		objectives.CheckObjectiveKill(1, 2);
		objectives.CheckObjectiveCoin(60);
		// 60 coins are short of 100; the next 50 make 110, which clears the coin objective.
		Assert.False(user.isClearObjective[1]);
		objectives.CheckObjectiveCoin(50);
		objectives.CheckObjectiveScore(1000);
		Assert.Equal(new[] { true, true, true }, user.isClearObjective);

		// The notices come one at a time.
		var seen = new HashSet<string>();
		// Forty half-second steps give 20 s of game time. At each step no more than one
		// ObjectiveText may exist, and the texts go into a set, so the display order does not
		// matter.
		for (int i = 0; i < 40; i++)
		{
			Run(0.5f);
			var shown = Object.FindObjectsOfType(typeof(ObjectiveText)).Cast<ObjectiveText>().ToList();
			Assert.True(shown.Count <= 1);
			foreach (var t in shown) seen.Add(t.textMesh.text);
		}
		Assert.Equal(new[] { "COLLECT 100 COINS CLEARED.", "KILL 3 ALL WITH ALL BALL CLEARED.", "SCORE 1000 POINTS CLEARED." }, seen.OrderBy(s => s));

		objectives.CheckObjective();
		// With all three objectives cleared, this pair raises the level, shows the banner and
		// resets the saved PROCESS00 and CLEAR01 values to 0.
		objectives.CheckClearObjective();
		var banner = (ObjectiveClearText)Object.FindObjectOfType(typeof(ObjectiveClearText));
		Assert.Equal("2", banner.txtLevel.text);
		Assert.Equal(1, PlayerPrefs.GetInt("OBJECTIVELEVEL"));
		Assert.Equal(0, PlayerPrefs.GetInt("PROCESS00"));
		Assert.Equal(0, PlayerPrefs.GetInt("CLEAR01"));

		// Level 2 wants zombies killed with the normal ball: another kind counts nothing.
		objectives.CheckObjectiveKill(2, 1);
		objectives.CheckObjectiveKill(1, 1);
		var show = Menu(true);
		Run(6.5f);
		Assert.Equal("KILL 3 ENEMYZOMBIE WITH NORMAL BALL", show.textObjectText[0].Text);
		// Only one kill counted toward this objective, because the level 2 objective takes only
		// zombies killed with the normal ball.
		Assert.Equal("1/3", show.textObjectiveProcess[0].Text);
		Assert.Equal("CLEAR 1 STAGES IN NORMAL MODE", show.textObjectText[1].Text);
		Assert.Equal("Level : 2", show.textObjLvl.Text);
		Assert.Null(Object.FindObjectOfType(typeof(ObjectiveClearText)));
	}

	[Fact]
	public void SlotsWithoutAProgressTextStillShowTheirObjectives()
	{
		Notices();
		// The coin objective is cleared before the menus are built, and slots 0 and 1 have no
		// progress object, so only row 2 can show progress.
		ObjectiveControl.Instance().CheckObjectiveCoin(100);   // the second objective is cleared
		var show = Menu(true, 0, 1);
		var plain = Menu(false, 0, 1);
		Run(0.1f);
		foreach (var menu in new[] { show, plain })
		{
			Assert.Equal("SCORE 1000 POINTS", menu.textObjectText[2].Text);
			Assert.Equal("Level : 1", menu.textObjLvl.Text);
		}
		Assert.Equal("0/1000", show.textObjectiveProcess[2].Text);
		// With showProgress false the score row's progress text stays empty, while the other menu
		// writes 0/1000.
		Assert.Equal("", plain.textObjectiveProcess[2].Text);
	}
}
