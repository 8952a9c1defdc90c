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
		// Unpauses first, so the rebuilt scene runs at normal speed.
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

		// Life is the base life plus purchased hearts. For example, a base of 3 plus 2 hearts
		// gives 5.
		GameSceneControl.Instance().SetLife(Control.startLife + UserData.Instance().GetHeart());
		Control.sceneId = 0;
		// The scene is cleared before it is replaced, so old objects do not carry over into the
		// new run.
		GameSceneControl.Instance().ClearScene();
		GameSceneControl.Instance().ReplaceScene(Control.sceneId);

		// Removes the pause background and ad. The countdown appears only if the pause state is
		// "MOVEOUT2".
		PauseNotification.instance.OnDisappear();
	}

	public virtual void HidePopup()
	{
		this.gameObject.SetActiveRecursively(false);
		PauseNotification.instance.ActivateMenu(true);
	}

	/// <summary>
	/// Left empty on purpose, so the base button activation does not run for this popup.
	/// </summary>
	public virtual void ActivateButton()
	{
	}

	/// <summary>
	/// Enemies go back to the object pool and coins are only deactivated, so both can be reused.
	/// The other tagged objects are destroyed.
	/// </summary>
	public virtual void ClearScene()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("HpGuage");
		int i = 0;
		int j = gos.Length;
		while (i < j)
		{
			Object.Destroy(gos[i]);
			i++;
		}

		SpellContainner.instance.ClearItem();

		GameObject[] o = GameObject.FindGameObjectsWithTag("Enemy");
		int k = 0;
		int l = o.Length;
		while (k < l)
		{
			ObjectPool.instance.PoolObject(o[k]);
			k++;
		}

		GameObject[] p = GameObject.FindGameObjectsWithTag("Effect");
		int n1 = 0;
		int n2 = p.Length;
		while (n1 < n2)
		{
			UnityEngine.Object.Destroy(p[n1]);
			n1++;
		}

		GameObject[] q = GameObject.FindGameObjectsWithTag("Ball");
		int n3 = 0;
		int n4 = q.Length;
		while (n3 < n4)
		{
			UnityEngine.Object.Destroy(q[n3]);
			n3++;
		}

		GameObject[] r = GameObject.FindGameObjectsWithTag("BallGauge");
		int n5 = 0;
		int n6 = r.Length;
		while (n5 < n6)
		{
			UnityEngine.Object.Destroy(r[n5]);
			n5++;
		}

		GameObject[] r1 = GameObject.FindGameObjectsWithTag("Coin");
		int n7 = 0;
		int n8 = r1.Length;
		while (n7 < n8)
		{
			r1[n7].SetActiveRecursively(false);
			n7++;
		}

		GameObject[] s = GameObject.FindGameObjectsWithTag("powerUp");
		int n9 = 0;
		int n10 = s.Length;
		while (n9 < n10)
		{
			UnityEngine.Object.Destroy(s[n9]);
			n9++;
		}
	}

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
