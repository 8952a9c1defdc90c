using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 2: UserData loads the user file and PlayerPrefs, and progress is kept across a restart.</summary>
public class SaveLoadTests : GameTest
{
	// The scene's part: UserData, the sound objects the purchases play on, and GameControl (Control),
	// whose Start loads the saved coins, items, crosses, slots and unlocks into UserData.
	static UserData StartGame()
	{
		UserData ud = new GameObject("UserData").AddComponent<UserData>();
		var sound = new GameObject("Sound");
		var source = sound.AddComponent<AudioSource>();
		var bank = sound.AddComponent<SoundBank>();
		bank.sound = new AudioClip[60];
		bank.audioSource = source;
		sound.AddComponent<MainAudioSource>();
		new GameObject("Cam_gui").AddComponent<Camera>();
		new GameObject("GameControl").AddComponent<Control>();
		Run(0.1f);
		return ud;
	}

	[Fact]
	public void ProgressIsSavedAndLoadedBackAfterARestart()
	{
		UserData ud = StartGame();
		Assert.Equal(1f, (float)ud.data["VERSION"]); // the user file was read
		Assert.Equal(0, ud.GetCoins());
		ud.UpgradeBall(BallType.ICE, BALLUPGRADETYPEKEY.AREA); // no coins yet: refused
		Assert.Contains("Log: Not have enough coins", EngineLoop.Log);
		Assert.Equal(0, ud.GetBallData(BallType.ICE, BALLUPGRADETYPEKEY.AREA));

		ud.AddCoins(1000);
		ud.UpgradeBall(BallType.ICE, BALLUPGRADETYPEKEY.AREA); // 100
		ud.UpgradePower(); // 100
		ud.UpgradePowerSlot(); // 100
		ud.BuyItem(ITEM.BOMB, 300);
		ud.AddCross(3);
		ud.UseCross();
		ud.UnlockBallStyle(3);
		ud.EquipBall(3);
		ud.SaveStyleData();
		ud.UnlockDifficulty(1);
		ud.SetFacebookClicked(true);
		ud.SaveLastDateTime();
		string lastDate = PlayerPrefs.GetString("LASTDATETIME");
		Assert.Equal(400, ud.GetCoins());
		NoErrors();

		Restart();
		ud = StartGame();
		Assert.Equal(400, ud.GetCoins());
		Assert.Equal(1, ud.GetBallData(BallType.ICE, BALLUPGRADETYPEKEY.AREA));
		Assert.Equal(0, ud.GetBallData(BallType.ICE, BALLUPGRADETYPEKEY.TIME));
		Assert.Equal(1, ud.GetPower());
		Assert.Equal(1, ud.GetPowerSlot());
		Assert.Equal(1, ud.GetItem(ITEM.BOMB));
		Assert.Equal(2, ud.GetCross());
		Assert.Equal(3, ud.GetEquipBall());
		Assert.True(ud.GetUnlockBall(3));
		Assert.False(ud.GetUnlockBall(4));
		Assert.Equal(new[] { true, true, false }, ud.difficultyUnLocked);
		Assert.True(ud.GetFacebookClicked());
		Assert.False(ud.GetTwitterClicked());
		ud.LoadLastDateTime();
		Assert.Equal(lastDate, ud.lastDateTime);
	}
}
