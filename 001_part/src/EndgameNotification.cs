/*
 * The end-of-stage result screen for a win or a loss. Activate hides the in-game UI and records
 * the outcome. A win awards achievements by mode and scene, then calls Setevent; a loss zeroes the
 * money reward and triggers the camera's death, without calling Setevent from here. Setevent banks
 * the coins, clears tagged scene objects, fades the background music and sets up buttons, sounds,
 * score reporting and ads for that outcome. The restart, title, next, shop and coin handlers act
 * only outside the shop state and while no hint is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EndgameNotification : VALVIVEXMenu {
    [System.NonSerialized]
    public static EndgameNotification instance;
    /// <summary>
    /// Setevent and the title and next handlers branch on this. Strings other than "LOSE" and "WIN"
    /// match no case.
    /// </summary>
    public string type = "LOSE"; // LOSE,WIN
    [System.NonSerialized]
    public static EndgameNotification guiResult;
    public GameObject win;
    public GameObject lose;
    public AudioSource audioSource;

    public GameObject firework01;
    public GameObject firework02;

    /// <summary>
    /// The background volume from before the fade, put back by Update.
    /// </summary>
    protected float tempBGMSound;

    public VALVIVEXMenuItem btnMenu;
    public VALVIVEXMenuItem btnNext;
    public VALVIVEXMenuItem btnRestart;
    public TextMesh txtEnergy;
    public TextMesh txtEnergyCost;

    /// <summary>
    /// Shows the count returned by PriceCountManager.GetAllBuyAble.
    /// </summary>
    public fgSpriteTextMesh fg_buyableCount;

    /// <summary>
    /// Hidden by Setevent, and again after a successful Facebook login.
    /// </summary>
    public GameObject loginButton;

	public override void Start() {
		base.Start();
   }

	public virtual void Awake()
	{
        guiResult = this;
        instance = this;
    }

	public virtual void Activate(string str)
	{
		IngameMenuNotification.instance.HideIngameUI();
		type = str;
		// Set to 0 here and to 8 by the restart and next handlers.
		BackAndroidButtCtrl.status = 0;
		switch(type)
		{
        case "LOSE":
                // On a loss the reward is zeroed, and this branch does not reach Setevent.
                Control.moneyReward = 0;
                MoveCam.instance.Dead();

				break;
        case "WIN":

                // The no-death achievements for scenes 5/10/15 are nightmare (HARD) ones. The
                // clear achievements below depend on the mode too.
                if ((Control.gameMode == GameMode.HARD) && (Control.sceneId == 5) && !Control.isLoseLife) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NIGHTMARE_5_NO_DEAD_COMPLETE, 100);
                if ((Control.gameMode == GameMode.HARD) && (Control.sceneId == 10) && !Control.isLoseLife) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NIGHTMARE_10_NO_DEAD_COMPLETE, 100);
                if ((Control.gameMode == GameMode.HARD) && (Control.sceneId == 15) && !Control.isLoseLife) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NIGHTMARE_15_NO_DEAD_COMPLETE, 100);

                // The clear scenes are 3, 6, 9 and 12 in NORMAL and HELL, and 4, 8, 12 and 16 in
                // HARD.
                if (Control.gameMode == GameMode.NORMAL)
                {
                    if (Control.sceneId == 3) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NORMAL_ARCADE_MODE_CLEAR_1, 100);
                    if (Control.sceneId == 6) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NORMAL_ARCADE_MODE_CLEAR_2, 100);
                    if (Control.sceneId == 9) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NORMAL_ARCADE_MODE_CLEAR_3, 100);
                    if (Control.sceneId == 12) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NORMAL_ARCADE_MODE_CLEAR_4, 100);
                }
                else if (Control.gameMode == GameMode.HARD)
                {
                    if (Control.sceneId == 4) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NIGHTMARE_ARCADE_MODE_CLEAR_1, 100);
                    if (Control.sceneId == 8) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NIGHTMARE_ARCADE_MODE_CLEAR_2, 100);
                    if (Control.sceneId == 12) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NIGHTMARE_ARCADE_MODE_CLEAR_3, 100);
                    if (Control.sceneId == 16) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.NIGHTMARE_ARCADE_MODE_CLEAR_4, 100);
                }
                else if (Control.gameMode == GameMode.HELL)
                {
                    if (Control.sceneId == 3) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.HELL_ARCADE_MODE_CLEAR_1, 100);
                    if (Control.sceneId == 6) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.HELL_ARCADE_MODE_CLEAR_2, 100);
                    if (Control.sceneId == 9) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.HELL_ARCADE_MODE_CLEAR_3, 100);
                    if (Control.sceneId == 12) VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.HELL_ARCADE_MODE_CLEAR_4, 100);
                }

                Setevent();
                
        break;
		}
	}

    /// <summary>
    /// Called by Activate on a win. OnAppear runs first, so the analytics event and tracking state
    /// are set before anything is cleared.
    /// </summary>
    public virtual void Setevent()
    {
        OnAppear();
        loginButton.SetActive(false);
        Control.isInvulnerable = false;
        ResetItemSlotCooldown();
        Control.collectibleCheck = false;

        // Adds the run's coins and saves at once; coinGet is zeroed later only by the restart and
        // next handlers.
        UserData.Instance().AddCoins(Control.coinGet);
        UserData.Instance().SaveCoins();
        UserData.Instance().Save();

        // Enemies and coins are deactivated, while effects, balls, ball gauges, power-ups and HP
        // gauges are destroyed.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject go in enemies) go.SetActiveRecursively (false);

        GameObject[] effects = GameObject.FindGameObjectsWithTag("Effect");
        foreach (GameObject go in effects) Destroy(go);

        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
        foreach (GameObject go in balls) Destroy(go);

        GameObject[] ballGauges = GameObject.FindGameObjectsWithTag("BallGauge");
        foreach (GameObject go in ballGauges) Destroy(go);

        GameObject[] powerUps = GameObject.FindGameObjectsWithTag("powerUp");
        foreach (GameObject go in powerUps) Destroy(go);

        GameObject[] hpGauges = GameObject.FindGameObjectsWithTag("HpGuage");
        foreach (GameObject go in hpGauges) Destroy(go);

        GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
        foreach (GameObject go in coins) go.SetActiveRecursively( false );

        VALVIVEXMenuItem btn = null;
        // Looks up the "VALVIVEX_pause_next" button by name. If it is absent, btn stays null and
        // the colour changes below throw.
        foreach (VALVIVEXButton go in button) if (go.name == "VALVIVEX_pause_next") btn = (VALVIVEXMenuItem)go.gameObject.GetComponent(typeof(VALVIVEXMenuItem));
        CheckAllBuyAble();
        // Starts lowering the background music, and the result sound below plays over it at full
        // volume.
        StartCoroutine(FadeBgmMusic());

        IngameMenuNotification.instance.audioSource.volume = 1;
        MoveCam.instance.StopShake();

        switch(type)
        {
            // A loss greys out and disables the next button, activates restart, opens the hint and
            // ranking prefabs and reports the score. Only this branch reports it.
            case "LOSE":
                win.active = false;

                firework01.active = false;
                firework02.active = false;

                btn.normalSprite.color = Color.grey;
                btn.selectedSprite.color = Color.grey;
                btn.collider.enabled = false;
                IngameMenuNotification.instance.audioSource.clip = SoundBank.soundBank.sound[13];
                IngameMenuNotification.instance.audioSource.Play();

                btnRestart.ActivateButton();

                btnNext.gameObject.SetActiveRecursively(false);
                txtEnergy.text = string.Empty;
                txtEnergyCost.text = string.Empty;

                Instantiate(Resources.Load("HintPopup"));

                ReportScore();

                Instantiate(Resources.Load("RankingGroup"));
                LeaderBoardButtManager.instance.ActiveButtonListMask();

                break;
            // A win re-enables the next button in white, hides restart and checks the stage
            // objective, passing the game mode as an int.
            case "WIN":
                lose.active = false;

                firework01.active = true;
                firework02.active = true;
                btn.collider.enabled = true;
                btn.normalSprite.color = Color.white;
                btn.selectedSprite.color = Color.white;
                IngameMenuNotification.instance.audioSource.clip = SoundBank.soundBank.sound[37];
                IngameMenuNotification.instance.audioSource.Play();
                 btnRestart.gameObject.SetActiveRecursively(false);
                txtEnergy.text = string.Empty;
                txtEnergyCost.text = string.Empty;

                ObjectiveControl.Instance().CheckObjectiveStage((int)Control.gameMode);

                break;
        }

        ObjectiveControl.Instance().CheckObjective();
        ObjectiveControl.Instance().CheckClearObjective();

        // Ads run only for players with no recorded purchase.
        if (!UserData.Instance().GetIsPlayerPurchaseIAP()) {
            if (type == "WIN") {

                // The count is tested before the increment, so Chartboost is tried on the wins
                // seen at counts 0, 4, 8 and so on: the 1st, 5th and 9th win.
                if (Control.sceneCount % 4 == 0)
                {
                    Control.TryShowChartBoost();
                }

                Control.sceneCount++;
            }

            // Shows MoPub if it has loaded, otherwise starts loading it.
            if (Control.isMopubLoad) {
                Control.setShowMopub(true);
            }
            else {
                Control.InitMoPub();
            }
        }
        else {
            Debug.Log("player is purchase iap");
        }

        // The objective checks run a second time, after the ad handling.
        ObjectiveControl.Instance().CheckObjective();
        ObjectiveControl.Instance().CheckClearObjective();
    }

    /// <summary>
    /// Each frame the in-game source is silent, this puts back the background volume saved by
    /// FadeBgmMusic. After the result sound ends, that volume is held.
    /// </summary>
    public virtual void Update() {
        if (!IngameMenuNotification.instance.audioSource.isPlaying) {
            SoundBank.soundBank.audioSource.volume = tempBGMSound;
        }
    }

    /// <summary>
    /// Saves the current volume, then lowers it by 0.01 per frame until it is at most 0.1. From 1.0
    /// this takes about 90 frames.
    /// </summary>
    public virtual IEnumerator FadeBgmMusic() {
        tempBGMSound = SoundBank.soundBank.audioSource.volume;

        while(SoundBank.soundBank.audioSource.volume > 0.1f) {
            SoundBank.soundBank.audioSource.volume -= 0.01f;

            yield return null;
        }
    }

	/// <summary>
	/// Restarts from scene 0 with full lives (the start life plus the stored hearts) and a zeroed
	/// coin count.
	/// </summary>
	public virtual void EndgameRestartTabbed()
	{
		if (Control.state != GameState.SHOP && Control.hintShow == false)
		{
			BackAndroidButtCtrl.status = 8;

            FlurryBinding.logEvent("ON_YOUDIE_RESTART", false);
            LeaderBoardButtManager.instance.CloseLeaderboard();

			GameObject[] hpGauges = GameObject.FindGameObjectsWithTag("HpGuage");
			foreach (GameObject go in hpGauges) Destroy(go);

			// Restart and title both count toward the ad check in ChartBoostCheck.
			Control.restartCount ++;

            ChartBoostCheck();

            Control.ResetCrossPrice();

            SpellContainner.instance.ClearItem();
            MoveCam.instance.RestCam();

            IngameMenuNotification.instance.ShowIngameUI();

            MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();

            StartCoroutine( IngameMenuNotification.instance.FadeMusic() );

            if (Control.pause)
            {
                Control.pause = false;
                Time.timeScale = 1;
            }

			Vector3 pos = this.transform.position + new Vector3(0.1f, -0.7f, 0.01f);

            // sceneId is reset before ReplaceScene so the scene rebuilds from the first one.
            Control.sceneId = 0;
            GameSceneControl.Instance().ReplaceScene(Control.sceneId);

            // The starting lives include the hearts held in UserData.
            GameSceneControl.Instance().SetLife(Control.startLife + UserData.Instance().GetHeart());
            Control.coinGet = 0;
            OnDisappear();
        }
	}

	/// <summary>
	/// Returns to the main menu by switching the state to MAINMENU and reloading the current level.
	/// </summary>
	public virtual void EndgameTitleTabbed()
	{
        if (Control.state != GameState.SHOP && Control.hintShow == false)
        {
            // The leaderboard is closed only after a loss, the case where Setevent opened the
            // ranking.
            if (type == "WIN")
            {
                FlurryBinding.logEvent("ON_STAGECLEAR_MAINMENU", false);
            }
            else
            {
                FlurryBinding.logEvent("ON_GAMEOVER_MAINMENU", false);
                LeaderBoardButtManager.instance.CloseLeaderboard();
            }

            MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();

            Control.ResetCrossPrice();

            if (Control.pause) {
                Control.pause = false;
                Time.timeScale = 1;
            }

            Control.restartCount ++;

            ChartBoostCheck();

            Vector3 pos = this.transform.position + new Vector3(0.1f, -0.7f, 0.01f);

            Control.trackState = TRACK_STATE.TITLE;

            Control.sceneId = 0;
            Control.ChangeState( GameState.MAINMENU );
            // Reloads the level that is already loaded, rather than a different one.
            Application.LoadLevel(Application.loadedLevelName);

            GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
            foreach (GameObject go in balls) Destroy(go);
        }
	}

    /// <summary>
    /// Opens the coin purchase prefab under the same guard as the other buttons.
    /// </summary>
    public virtual void EndgameCoinsTabbed() {
        if (Control.state != GameState.SHOP && Control.hintShow == false) {
            Instantiate(Resources.Load("BuyCoinInstance"));
        }
    }

	public virtual void EndgameNextTabbed()
	{
        if (Control.state != GameState.SHOP && Control.hintShow == false)
        {
            BackAndroidButtCtrl.status = 8;

            FlurryBinding.logEvent("ON_STAGECLEAR_CONTINUE", false);

            IngameMenuNotification.instance.ShowIngameUI();
            MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();

            StartCoroutine( IngameMenuNotification.instance.FadeMusic() );

            // After a loss it stops here, having restored the UI and music but without advancing
            // the scene.
            if (type == "LOSE") return;

            if (Control.pause) {
                Control.pause = false;
                Time.timeScale = 1;
            }
                
                Vector3 pos = this.transform.position + new Vector3(0.1f, -0.7f, 0.01f);

                int rnd = Random.Range (0, 7);

                // The incremented id is the one passed to AddNextScene.
                Control.sceneId ++;

                GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
                foreach (GameObject go in balls) Destroy(go);

                GameSceneControl.Instance().AddNextScene(Control.sceneId);

                Control.coinGet = 0;
                OnDisappear();
        }
	}

    /// <summary>
    /// Opens the shop over the result screen and disables touch on this menu.
    /// </summary>
    public virtual void EndgameShopTabbed()
    {
        if (Control.state != GameState.SHOP && Control.hintShow == false)
        {
            Clip.instance.CloseCam();

            FlurryBinding.logEvent("ON_GAMEOVER_SHOP", false);

            allowTouch = false;
            MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();
            Debug.Log("Show Shop");

            // Entering SHOP makes the guards in the other handlers reject input until the state
            // changes.
            Control.ChangeState(GameState.SHOP);
            TitleMenuNotification.instance.gameObject.SetActive(true);
            ShopNotification.instance.OnAppear();
        }
    }

    /// <summary>
    /// On success it shows the ranking and hides the login button; a failure is only logged.
    /// </summary>
    public virtual void EndgamefbTabbed()
    {
        CGMFBManager.Instance().FBAuthenticate(() => {
            LeaderBoardButtManager.instance.ShowRanking();

            loginButton.SetActive(false);

            Debug.Log("login fb");
        }, (err) => {
            Debug.Log("login fb failed");
        });
    }

    public virtual void DisableUI() {
    }

	/// <summary>
	/// Logs ON_GAMEOVER with the run's stats for a win as well as a loss, since Setevent calls this
	/// for both.
	/// </summary>
	public override void OnAppear()
	{
        Dictionary<string, string> articleParams = new Dictionary<string, string>();
        articleParams.Add("USER_SCORE", string.Empty + Control.score);
        articleParams.Add("USER_COIN", string.Empty + Control.coinGet);
        articleParams.Add("USER_LVL", string.Empty + UserData.Instance().objectiveLevel);
        articleParams.Add("USER_SCOREMULTI", string.Empty + Control.scoreChain);
        articleParams.Add("USER_WAVE", string.Empty + Control.sceneId);
        articleParams.Add("USER_COLLECTIBLE", string.Empty + Control.collectibleCount);
        FlurryBinding.logEventWithParameters("ON_GAMEOVER", articleParams, false);

        // Reads CannonSpawn.gameMode, not Control.gameMode. Any mode other than NORMAL or HARD is
        // tracked as hell.
        if (CannonSpawn.gameMode == GameMode.NORMAL)
            Control.trackState = TRACK_STATE.DEAD_NORMAL;
        else if (CannonSpawn.gameMode == GameMode.HARD)
            Control.trackState = TRACK_STATE.DEAD_NIGHTMARE;
        else
            Control.trackState = TRACK_STATE.DEAD_HELL;

        GameSceneControl.instance.CorrectScenePos();

        IngameMenuNotification.instance.audioSource.mute = Control.mute;

		base.OnAppear();
	}

	/// <summary>
	/// Hides MoPub before the base disappear.
	/// </summary>
	public override void OnDisappear()
	{
        Control.setShowMopub(false);
		base.OnDisappear();
	}

    /// <summary>
    /// Force-activates each of the five item slots so that no cooldown carries into the next run.
    /// </summary>
    public virtual void ResetItemSlotCooldown() {
        ItemSlotNotification.instance.ForceActivateButton(ITEM.HEAL);
        ItemSlotNotification.instance.ForceActivateButton(ITEM.BOMB);
        ItemSlotNotification.instance.ForceActivateButton(ITEM.THUNDER);
        ItemSlotNotification.instance.ForceActivateButton(ITEM.ACID);
        ItemSlotNotification.instance.ForceActivateButton(ITEM.SLOW);
    }

    public virtual void CheckAllBuyAble() {
        fg_buyableCount.Text = string.Empty + PriceCountManager.GetAllBuyAble();
    }

    /// <summary>
    /// Every third counted press resets the count and tries an ad: counts 1 and 2 pass, and 3
    /// resets to 0 and shows.
    /// </summary>
    public virtual void ChartBoostCheck() {
        Debug.Log("RestartCount =" + Control.restartCount);

        if (Control.restartCount >= 3) {
            Control.restartCount = 0;
            Control.TryShowChartBoost();
        }
    }

    /// <summary>
    /// Submits the stored best rather than this run's score: with an old best of 5000 and a run of
    /// 3000, 5000 is sent.
    /// </summary>
    public virtual void ReportScore() {
        int score = SetHighScore(Control.score);

        if (CGMFBManager.Instance().GetSessionValid())
            CGMFBManager.Instance().setFBLeaderboard(score);

        if (Control.gameMode == GameMode.NORMAL)
            VALVIVEXGameCenter.Instance().setLeaderBoard(LEADERBOARDS.ARCADE_NORMAL, score);
        else if (Control.gameMode == GameMode.HARD)
            VALVIVEXGameCenter.Instance ().setLeaderBoard (LEADERBOARDS.ARCADE_HARD, score);
        else if (Control.gameMode == GameMode.HELL)
            VALVIVEXGameCenter.Instance().setLeaderBoard(LEADERBOARDS.ARCADE_HELL, score);

        VALVIVEXGameCenter.Instance().retrySendingDataToGameCenter();
    }

    /// <summary>
    /// Returns the larger of the saved best and the given score; on a tie, the old value is kept
    /// and nothing is written.
    /// </summary>
    public virtual int SetHighScore(int score) {
        if (PlayerPrefs.HasKey("HISCORE")) {
            int oldScore = PlayerPrefs.GetInt("HISCORE");

            if (oldScore < score) {
                PlayerPrefs.SetInt("HISCORE", score);
                Debug.Log("SetHigh Score = " + score);

                return score;
            }
            else {
                Debug.Log("Old high score = " + oldScore);

                return oldScore;
            }
        }
        else {
            // When no key exists yet, the first score becomes the best.
            PlayerPrefs.SetInt("HISCORE", score);
            Debug.Log("SetHigh Score = " + score);

            return score;
        }
    }
}
