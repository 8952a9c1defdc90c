/*
 * Counts down how long a powerup ball stays active and shows the remaining whole seconds. Awake
 * gets the duration from the ball's TIME upgrade level and hides every ball picture. Update only
 * ticks while the game is in PLAY and not paused. When the count runs out, the gauge pops, shrinks
 * and destroys itself, and ResetBall puts the cannon and every present manager back to the NORMAL
 * ball.
 */
using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class BallGauge : MonoBehaviour 
{
	[HideInInspector]
	public bool resetBall;
	public TextMesh gaugeCountdown;
	public int ballNum;
	public GameObject ballIce;
	public GameObject ballShotgun;
	public GameObject ballPush;
	public GameObject ballCannon;
	public GameObject ballThunder;
	public GameObject ballAcid;

	protected GameObject tempBall;
	protected float countTemp;
	protected float time;

	public virtual void Awake()
	{
		// ballNum is read here, so it must be set before Awake runs, for example in the Inspector.
		SetSpeed( ballNum );

		ballIce.active = false;
		ballShotgun.active = false;
		ballPush.active = false;
		ballCannon.active = false;
		ballThunder.active = false;
		ballAcid.active = false;
	}

	public virtual void Update()
	{
		if(Control.gameState == "PLAY"&& !Control.pause)
		{
			// The check uses the floor of the count, so the gauge ends once the count drops below
			// 1: from 5.0, a value of 0.98 shows "0" and the next frame resets the ball.
			if(Mathf.Floor(countTemp) > 0)
			{
				countTemp -= Time.deltaTime;
				gaugeCountdown.text = string.Empty + Mathf.Floor(countTemp);
			}
			else
			{
				// resetBall makes the reset and the pop-then-shrink tween chain run only once,
				// since the count stays at zero in every later frame.
				if(!resetBall)
				{
					iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", 0.2f, "oncomplete", "ScaleDown", "easetype", "easeInSine"));
					resetBall = true;
					ResetBall();
				}
			}
		}
	}
	
	public virtual void ScaleDown()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "oncomplete", "Delete"));
	}
	
	public virtual void Delete()
	{
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Only the chosen picture is switched on; others keep their state. Values 0–5 map to cannon,
	/// ice, shotgun, push, thunder and acid, and any other value shows nothing.
	/// </summary>
	public virtual void ChangeBallPic(int typeNum)
	{
		switch (typeNum)
		{
			case 0: 
			ballCannon.active = true;
			break;
			case 1 :
			ballIce.active = true;
			break;
			case 2 :
			ballShotgun.active = true;
			break;
			case 3 :
			ballPush.active = true;
			break;
			case 4 :
			ballThunder.active = true;
			break;
			case 5 :
			ballAcid.active = true;
			break;
		}
	}

	public virtual void ResetBall()
	{
		ControlCannon.instance.SetPowerup(BallType.NORMAL);
		if(KendoManager.instance != null) KendoManager.instance.currentPower = BallType.NORMAL;
		if(BowManager.instance != null) BowManager.instance.currentPower = BallType.NORMAL;
		if(BaseBallManager.instance != null) BaseBallManager.instance.currentPower = BallType.NORMAL;
		// A pending ReCreateBall coroutine is stopped before the direct call, so that it does not
		// also create a ball later.
		ControlCannon.instance.StopCoroutine("ReCreateBall");
		
		//reset ball
		var balls = GameObject.FindGameObjectsWithTag("Ball");
		foreach(var ball in balls)
			Destroy(ball);
		Debug.Log("BallGaugeResetBall");
		ControlCannon.instance.ReCreateBall();
	}

	public virtual void SetSpeed(int typeNum)
	{
		switch (typeNum)
		{
			case 0:
			time = CalSpeed( UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.TIME));
			countTemp = time;
			break;
			case 1 :
			time = CalSpeed( UserData.Instance().GetBallData(BallType.ICE, BALLUPGRADETYPEKEY.TIME));
			countTemp = time;
			break;
			case 2 :
			time = CalSpeed( UserData.Instance().GetBallData(BallType.SHOTGUN, BALLUPGRADETYPEKEY.TIME));
			countTemp = time;
			break;
			case 3 :
			time = CalSpeed( UserData.Instance().GetBallData(BallType.PUSH, BALLUPGRADETYPEKEY.TIME));
			countTemp = time;
			break;
			case 4 :
			time = CalSpeed( UserData.Instance().GetBallData(BallType.THUNDER, BALLUPGRADETYPEKEY.TIME));
			countTemp = time;
			break;
			case 5 :
			time = CalSpeed( UserData.Instance().GetBallData(BallType.ACID, BALLUPGRADETYPEKEY.TIME));
			countTemp = time;
			break;
		}
	}
	
	/// <summary>
	/// Levels 0–5 give 5–10 seconds, one second per level; for example, level 3 gives 8. Any other
	/// level gives 0, so the gauge ends on its next Update. In tutorial mode it returns 999.
	/// </summary>
	public virtual float CalSpeed(int level)
	{
		if(Control.tutorialMode)
			return 999;
		else
		{
			float time = 0;
			switch (level)
			{
				case 0:
				
				time = 5.0f;
				break;
				
				case 1:
				
				time = 6.0f;
				break;
				
				case 2:
				
				time = 7.0f;
				break;
				
				case 3:
				
				time = 8.0f;
				break;
				
				case 4:
				
				time = 9.0f;
				break;
				
				case 5:
				
				time = 10.0f;
				break;
			}
			return time;
		}
	}

	/// <summary>
	/// Overrides the remaining count; a value below 1 ends the gauge on the next Update.
	/// </summary>
	public virtual void ForceCountTemp(int i)
	{
		countTemp = i;
	}
}
