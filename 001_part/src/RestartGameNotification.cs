/*
 * Restart confirmation popup opened from the pause panel. Awake registers the singleton and hides
 * it. Enabling it re-arms the restart button and stops camera shake. Confirming unpauses the game,
 * counts the restart toward the shared ad counter, refills lives, rebuilds scene 0 through
 * GameSceneControl and closes the pause panel. Dismissing hides the popup and re-enables the pause
 * buttons.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[System.Serializable]
public class RestartGameNotification : VALVIVEXMenu
{
	[System.NonSerialized]
	public static RestartGameNotification instance;
	
	public fgSpriteTextMesh txtDescription;
	
	public fgSpriteTextMesh txtEnergy;
	
	public fgSpriteTextMesh txtEnergyCost;

	public VALVIVEXMenuItem restartButton;

	public virtual void Awake()
	{
		instance = this;
		gameObject.SetActiveRecursively(false);
	}

	public virtual void ExitPopupTabbed()
	{
		BackAndroidButtCtrl.status = 0;
		HidePopup();
	}

	public virtual void OnEnable()
	{
		this.restartButton.ActivateButton();
		this.txtDescription.Text = "DO YOU WANT TO RESTART GAME?";
		MoveCam.instance.StopShake();
	}

	public virtual void RestartTabbed()
	{
		if (Control.pause)
		{
			Control.pause = false;
			Time.timeScale = 1;
		}

		BackAndroidButtCtrl.status = 8;

		Control.restartCount++;
		ChartBoostCheck();

		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();

		// Lives restart at the base amount plus the player's stored hearts. For example, a
		// startLife of 3 and 2 hearts gives 5.
		GameSceneControl.Instance().SetLife(Control.startLife + UserData.Instance().GetHeart());
		Control.sceneId = 0;
		GameSceneControl.Instance().ClearScene();
		GameSceneControl.Instance().ReplaceScene(Control.sceneId);

		// Closes the pause panel directly rather than through its move-out tween. That call fades
		// the background, hides the banner, and spawns a countdown only if the panel's state is
		// MOVEOUT2.
		PauseNotification.instance.OnDisappear();
	}

	public virtual void HidePopup()
	{
		this.gameObject.SetActiveRecursively(false);
		PauseNotification.instance.ActivateMenu(true);
	}

	public virtual void ActivateButton()
	{
	}

	/// <summary>
	/// Clears the playfield by tag. HP gauges, effects, balls, ball gauges and power-ups are
	/// destroyed. Enemies go back to ObjectPool, coins are only deactivated, and spell items are
	/// cleared. FindGameObjectsWithTag returns only active objects, so inactive ones are left
	/// alone.
	/// </summary>
	public virtual void ClearScene()
	{
		GameObject[] hpGauges = GameObject.FindGameObjectsWithTag("HpGuage");
		int hpGaugeIndex = 0;
		int hpGaugeCount = hpGauges.Length;
		while (hpGaugeIndex < hpGaugeCount)
		{
			Object.Destroy(hpGauges[hpGaugeIndex]);
			hpGaugeIndex++;
		}

		SpellContainner.instance.ClearItem();

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		int enemyIndex = 0;
		int enemyCount = enemies.Length;
		while (enemyIndex < enemyCount)
		{
			ObjectPool.instance.PoolObject(enemies[enemyIndex]);
			enemyIndex++;
		}

		GameObject[] effects = GameObject.FindGameObjectsWithTag("Effect");
		int effectIndex = 0;
		int effectCount = effects.Length;
		while (effectIndex < effectCount)
		{
			UnityEngine.Object.Destroy(effects[effectIndex]);
			effectIndex++;
		}

		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		int ballIndex = 0;
		int ballCount = balls.Length;
		while (ballIndex < ballCount)
		{
			UnityEngine.Object.Destroy(balls[ballIndex]);
			ballIndex++;
		}

		GameObject[] ballGauges = GameObject.FindGameObjectsWithTag("BallGauge");
		int ballGaugeIndex = 0;
		int ballGaugeCount = ballGauges.Length;
		while (ballGaugeIndex < ballGaugeCount)
		{
			UnityEngine.Object.Destroy(ballGauges[ballGaugeIndex]);
			ballGaugeIndex++;
		}

		GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
		int coinIndex = 0;
		int coinCount = coins.Length;
		while (coinIndex < coinCount)
		{
			coins[coinIndex].SetActiveRecursively(false);
			coinIndex++;
		}

		GameObject[] powerUps = GameObject.FindGameObjectsWithTag("powerUp");
		int powerUpIndex = 0;
		int powerUpCount = powerUps.Length;
		while (powerUpIndex < powerUpCount)
		{
			UnityEngine.Object.Destroy(powerUps[powerUpIndex]);
			powerUpIndex++;
		}
	}

	/// <summary>
	/// Uses the same rule as the pause panel's check, on the shared Control.restartCount: the count
	/// resets to 0 at 3 or more and an ad is tried.
	/// </summary>
	public virtual void ChartBoostCheck()
	{
		UnityEngine.Debug.Log(("RestartCount =" + Control.restartCount));
		if ((Control.restartCount >= 3))
		{
			Control.restartCount = 0;
			Control.TryShowChartBoost();
		}
	}
}
