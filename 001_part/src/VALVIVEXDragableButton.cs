/*
 * Lets the player drag a stored spell ball icon leftward to fire it as the cannon's next power.
 * Start places the icon at startPos and subscribes this object to its linked button's click and
 * release notifications under that button's event names. While isTabbed is set and play is
 * running, Update passes single touches to OnInput, which moves the icon and, on release, tweens
 * it off screen. When the tween ends it calls Activate, which hides the icon, applies the power
 * through ActivateBall and removes the item from the spell container.
 */
using UnityEngine;
using System;

[System.Serializable]
public class VALVIVEXDragableButton : MonoBehaviour 
{

	
	/// <summary>
	/// The local x where the icon rests, and the right edge of its drag range.
	/// </summary>
	public float startPos = 1.68f;
	
	public bool isTabbed;
	
	public Camera cam;
	
	public VALVIVEXButton button;
	
	public VALVIVEXSprite normalSp;
	public VALVIVEXSprite selectedSp;
	
	
	public bool isActivate;
	/// <summary>
	/// Set by ChangeSprite from 0 for cannon to 5 for acid, and used to choose the gauge picture,
	/// the effect and the ball type.
	/// </summary>
	public int ballPicNum;
	
	public float startTailSize = 0.5f;
	public float endTailSize = 0.5f;
	
	public String spriteName;
	
	protected bool onTween;
	
	public GameObject tailObj;
	public TrailRenderer tail;
	
	protected Transform thisTransform;

	
	public void Start ()
	{
		thisTransform = transform;
		
		Vector3 localPos = transform.localPosition;
		localPos.x = startPos;
		transform.localPosition = localPos;
		
		VALVIVEXNotificationCenter.sharedNotificationCenter().addObserver(button.onClickNotification, this, button.onClickeventName);
		VALVIVEXNotificationCenter.sharedNotificationCenter().addObserver(button.onReleaseNotification, this, button.onReleaseEventName);
	}
	
	public void OnEnable ()
	{
		// Grows from the zero scale that OnDisable left, so each showing pops in over 1.5 seconds.
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 1.5f));
	}
	
	public void OnDisable ()
	{
		transform.localScale = Vector3.zero;
	}

	public void OnDestroy ()
	{
		VALVIVEXNotificationCenter.sharedNotificationCenter().removeObserver(this);
	}
	
	public void Update ()
	{
		if(isTabbed && !Control.pause && Control.gameState == "PLAY")
			OnInput();
	}
	
	public void BegainTabbed ()
	{	
		// Touches only start a drag during play outside handgun mode, and in the tutorial only at
		// its step 15.
		if (Control.gameState == "PLAY" && !Control.handgunMode)
		{
			if(!Control.tutorialMode)
			{
				isTabbed = true;
							
				// The trail is parented to the icon so it follows the drag.
				tailObj = (GameObject)Instantiate(Resources.Load("Tail"), transform.position, Quaternion.identity);
				tail = (TrailRenderer)tailObj.GetComponent(typeof(TrailRenderer));
				
				tailObj.transform.parent = thisTransform;
											
			}
			else if(TutorialManager.instance.GetState() == 15)
			{
				isTabbed = true;
							
				tailObj = (GameObject)Instantiate(Resources.Load("Tail"), transform.position, Quaternion.identity);
				tail = (TrailRenderer)tailObj.GetComponent(typeof(TrailRenderer));
				
				tailObj.transform.parent = thisTransform;
			}
		}
	}

	public void SpellActivate ()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("x", -5, "time", 0.5f, "oncomplete", "Activate"));
	}
	
	public void Activate ()
	{
		// Unparenting with autodestruct lets the trail outlive the hidden icon and remove itself
		// once it has faded.
		if(tail != null)
		{
			tail.transform.parent = null;
			tail.autodestruct = true;
			tail = null;
		}

		// Resetting x before hiding means the next showing starts at the rest position.
		Vector3 localPos = thisTransform.localPosition;
		localPos.x = startPos;
		thisTransform.localPosition = localPos;

		gameObject.SetActiveRecursively(false);

		ActivateBall();
		
		SpellContainner.spellContainner.RemoveItem();	
	}
	
	public void DestroyObject ()
	{
		Destroy(this.gameObject);	
	}
	
	public void ActivateBall ()
	{
		ActivatePower();
		
		// Only one ball gauge exists at a time: the old one is removed before a new one is built
		// for this ball.
		GameObject gauge = GameObject.FindGameObjectWithTag("BallGauge");
		if(gauge != null) Destroy(gauge);
		
		gauge = (GameObject)Instantiate(Resources.Load("BallGaugeGrp"));
		BallGauge ballGauge = (BallGauge)gauge.GetComponent(typeof(BallGauge));
		ballGauge.ChangeBallPic(ballPicNum);
		ballGauge.ballNum = ballPicNum;
		ballGauge.SetSpeed(ballPicNum);
		
		GameObject ball;
		Ball ballObj;
		
		if(ControlCannon.instance.ball != null)
		{
			ball = ControlCannon.instance.ball;
			ballObj = (Ball) ball.GetComponent("Ball");
			
		}
		else
		{
			// Without a loaded cannon ball no power is applied, and the item is dropped from the
			// container.
			SpellContainner.spellContainner.RemoveItem();	
			return;
		}
		
		BallType ballType = new BallType();
		
		switch(ballPicNum)
		{
			case 0:
				ballType = BallType.CANNON;
				ActivateText.instance.ChangeText("CANNON BALL");
				break;
			case 1:
				ballType = BallType.ICE;
				ActivateText.instance.ChangeText("ICE BALL");
				break;
			case 2:
				ballType = BallType.SHOTGUN;
				ActivateText.instance.ChangeText("SHOTGUN BALL");
				break;
			case 3:
				ballType = BallType.PUSH;
				ActivateText.instance.ChangeText("BOUNCE BALL");
				break;
			case 4:
				ballType = BallType.THUNDER;
				ActivateText.instance.ChangeText("THUNDER BALL");
				break;
			case 5:
				ballType = BallType.ACID;
				ActivateText.instance.ChangeText("ACID BALL");
				break;
		}
		
		ControlCannon.instance.SetPowerup(ballType);
		// The running mode's manager takes the same power; the other modes' managers removed themselves.
		if(KendoManager.instance != null) KendoManager.instance.currentPower = ballType;
		if(BowManager.instance != null) BowManager.instance.currentPower = ballType;
		if(BaseBallManager.instance != null) BaseBallManager.instance.currentPower = ballType;
		
		ControlCannon.instance.ReCreateBall();
		// ballObj comes from the cannon's ball as it was read before ReCreateBall ran.
		ballObj.BallReset();
	}
	
	public void ActivatePower ()
	{
		GameObject activate = (GameObject)Instantiate(Resources.Load("BallFx"));
		BallFx activateObj = (BallFx) activate.GetComponent(typeof(BallFx));
		
		// Run on the effect object: this button has just been deactivated, and an inactive object starts no coroutine.
		activateObj.StartCoroutine(activateObj.CreateEffect(ballPicNum));
		
		if(Control.tutorialMode) TutorialManager.instance.OnActivatePower();
	}

	public void ChangeSprite (string str)
	{
		String frameName = null;
		
		spriteName = str;
		
		// An unknown name leaves frameName null and ballPicNum unchanged.
		switch(str)
		{
			case "CANNON":
				frameName = "shop_icon_bomb.png";
				ballPicNum = 0;
				break;
			case "ICE":
				frameName = "shop_icon_ice.png";
				ballPicNum = 1;
				break;
			case "SHOTGUN":
				frameName = "shop_icon_multi.png";
				ballPicNum = 2;
				break;
			case "PUSH":
				frameName = "shop_icon_bouncing.png";
				ballPicNum = 3;
				break;
			case "THUNDER":
				frameName = "shop_icon_thunder.png";
				ballPicNum = 4;
				break;
			case "ACID":
				frameName = "shop_icon_poison.png";
				ballPicNum = 5;
				break;
										
			default:
				break;
		}
		
		normalSp.gameObject.active = false;
		normalSp.gameObject.active = true;
		selectedSp.gameObject.active = false;
		selectedSp.gameObject.active = true;
		
		normalSp.displayFrame(frameName);
		selectedSp.displayFrame(frameName);
	}
	
	public void OnInput ()
	{
		if(Input.touchCount == 1)
		{
			Touch touch = Input.touches[0];
			
			switch(touch.phase)
			{
				case TouchPhase.Moved:
					Vector3 touchPos = cam.ScreenToWorldPoint(touch.position);
					// Only touches right of world x 0 move the icon, and its local x then stays
					// between -1 and startPos. A touch at 3 with startPos 1.68 holds it at 1.68.
					if(touchPos.x > 0) 
					{
						Vector3 localPos = thisTransform.localPosition;
						localPos.x = touchPos.x;
						thisTransform.localPosition = localPos;
						localPos = thisTransform.localPosition;
						localPos.x = Mathf.Clamp(thisTransform.localPosition.x, -1, startPos);
						thisTransform.localPosition = localPos;
					}
	
					break;
					
				// Lifting the finger anywhere fires the spell, with no check on how far it was
				// dragged.
				case TouchPhase.Ended:
					isTabbed = false;
					Debug.Log("phaseEnded");
					
					SpellActivate();
					
					isActivate = true;
					break;
					
				case TouchPhase.Canceled:
					// A cancelled touch sends the icon back to startPos without firing.
					Vector3 pos = thisTransform.position;
					pos.x = startPos;
					thisTransform.position = pos;
					break;

			}		
		}
		
	}
	
	public void TweenEnded ()
	{
		onTween = false;
		Debug.Log("tweenEnded");	
	}

}
