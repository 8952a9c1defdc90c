/*
 * Drives one pooled zombie, from spawn to a hit or an attack on the player, then death and return
 * to the ObjectPool. Init resets the enemy for each spawn and adds it to CannonSpawn.enemyInScene.
 * Update runs the DoState state machine, which rises from IDLE to WALK, counts down ATTACKPLAYER
 * and HIT, and ends in DEAD. FixedUpdate moves walking enemies and sinks dead ones. Collisions
 * with balls go through OnHit, which removes hp and, on a kill, awards score, achievements and
 * drops and may end the stage as a win. Game-wide state lives in the static Control and
 * CannonSpawn fields, which every enemy reads and writes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Enemy : MonoBehaviour
{
	#region ZOMBIE STUFFS

	/// <summary>
	/// The integer value of each member is passed to ObjectiveControl.CheckObjectiveKill through a
	/// cast, so reordering or inserting members changes what objectives see.
	/// </summary>
	public enum ZombieType
	{
		ALL,
		ENEMYZOMBIE,
		ENEMYBOMB,
		ENEMYSPITTER,
		ENEMYREGENERATOR,
		ENEMYARMOR,
		ENEMYINVINCIBLE,
		BOSS,
		BIGBOSS,
		ETC,
		CIVILIAN
	}
	public ZombieType zombieType = ZombieType.ENEMYZOMBIE;

	public enum ZombieColor
	{
		NONE,
		WHITE,
		BLACK,
		RED,
		BLUE,
		GREEN,
		YELLOW
	}
	public ZombieColor zombieColor = ZombieColor.WHITE;

	//PLAYER STATE
	public enum EnemyState
	{
		IDLE,
		WALK,
		PREATTACK,
		ATTACKPLAYER,
		HIT,
		DEAD
	}
	/// <summary>
	/// Moves IDLE to WALK in DoState, to ATTACKPLAYER through AttackPlayer, to HIT when OnHit
	/// brings hp to 0 or below, and to DEAD after the HIT countdown.
	/// </summary>
	public EnemyState enemyState = EnemyState.IDLE;

	//STATUS
	public bool isHit = false;

	//HP
	public int baseHp = 1;
	/// <summary>
	/// Init sets this from ObjectiveControl, or to 1 in tutorial mode; OnHit subtracts from it, and
	/// any value of 0 or less triggers the death path.
	/// </summary>
	[HideInInspector]
	public int hp = 1;

	//DAMAGE
	public int baseDamage = 1;
	/// <summary>
	/// Filled from ObjectiveControl.GetZombiesATK in Init outside the tutorial and subtracted from
	/// Control.life in HurtPlayer; in tutorial mode it keeps its previous value.
	/// </summary>
	protected int damage = 1;

	//MOVE SPEED
	public float walkSpeed = 0.2f;

	//POINT
	public int point = 50;

	//COIN
	public int coin = 1;

	//DEATH ON SCENE TIME
	public float deathDelay = 240;
	/// <summary>
	/// Counts down by one per Update frame while in HIT, so deathDelay is a frame count, not
	/// seconds; the default 240 gives 240 frames before DEAD.
	/// </summary>
	protected float deathDelayTemp;

	//ANIMATION
	public string state = "IDLE";
	public float animationSpeed = 2.0f;
	public Animation animate;
	public string animation_walk;
	public string animation_attack;
	public string animation_death;
	public string animation_hit;
	/// <summary>
	/// Last animation speed that WalkSpeed pushed to every AnimationState.
	/// </summary>
	private float currentAnimSpeed = 99.99f;

	//RENDER
	public SkinnedMeshRenderer render;
	public Material matt_normal;
	public Material matt_ice;

	//SHADOW
	public string shadowName;

	//POWERUP
	public int powerupDropPercent = 10;
	/// <summary>
	/// Holds the last roll made by CreatePowerup.
	/// </summary>
	protected int powerupChance = 0;

	//HURT COUNT
	public int setHurtCount = 20;
	/// <summary>
	/// Frames left in ATTACKPLAYER before the player is damaged; HurtPlayer sets it to -10000 after
	/// one blow so the damage lands only once per spawn.
	/// </summary>
	protected int hurtCount = 20;

	//DEAD
	public float deadZ = -0.1f;

	//OBJECT CACHE
	protected GameObject shadow;
	protected Transform shadowTransform; // Cache transform to reduce GC
	protected int i;

	//DEADZONE
	public bool hitDeadZone;

	//FREEZED
	public bool freeze = false;

	//SLOWED
	public bool slow = false;
	public float slowPower = 1;

	//POISONED
	public bool poison = false;
	public int poisonDuration = 4;
	/// <summary>
	/// Multiplier taken from OnFreeze's freezePackage.y; it scales animation speed and, through
	/// WalkSpeed, movement while frozen.
	/// </summary>
	protected float freezePower = 1;

	//DEATH ROTATION
	public Vector2 rotateMinMax = new Vector2(-15, 15);
	public float randVforce = 50;
	protected float deadRotate;

	//OBJECT CACHE
	protected Transform thisTransform; // Cache transform to reduce GC
	protected float timeScale;

	public bool dead = false;

	//KENDO SIGN
	public bool kendoSign = false;
	[HideInInspector]
	public GameObject kendoSignObj;

	//HARD MODE
	public float hardModeHp = 2.0f;
	public float hardModeDamage = 2.0f;

	//HELL MODE
	public float hellModeHp = 3.0f;
	public float hellModeDamage = 3.0f;

	public string animation_prepareAttack;

	/// <summary>
	/// Set at the end of Init as the normalized vector toward ControlCannon.destination scaled by
	/// |WalkSpeed()|; Walk uses only its x part as the sideways step.
	/// </summary>
	protected Vector3 destinationDirection;
	public bool isNormal = true;
	protected bool isPunch = false;
	/// <summary>
	/// Init clears it; DoState sets it just before an attacking enemy kills itself, and when it is
	/// true OnHit gives no drops and no coins.
	/// </summary>
	protected bool deathByAttack = true;

	/// <summary>
	/// Despite the name, this holds the plain distance to the main camera (a magnitude, not its
	/// square), compared against inRange.
	/// </summary>
	protected float distanceRemainingSquare;
	protected Vector3 positionInCamera;
	protected bool inCameraView;
	protected float inRange = 100;
	protected Vector3 trackerPosition;
	protected Transform tracker;
	protected Tracker trackerScript;
	/// <summary>
	/// 1 when the enemy last left the screen to the right, -1 to the left; UpdateTracker mirrors
	/// the tracker when it is -1.
	/// </summary>
	protected int trackerDirection;

	public float aspectRatio = Screen.width*1f / (Screen.height*1f);
	/// <summary>
	/// Chosen by Interface from the screen type; the tracker x becomes plus or minus this value.
	/// </summary>
	public float fixTrackerPos;

	#endregion

	
	#region VIRTUAL METHODS

	/// <summary>
	/// Caches the transform before anything else reads thisTransform, then sets fixTrackerPos for
	/// the screen.
	/// </summary>
	public virtual void Awake()
	{
		thisTransform = transform;
		Interface();
	}
	
	public virtual void Start()
	{
		walkSpeed *= 1;
		// speedScale is 1, so only KENDO and DODGEBALL change anything: speeds triple (walkSpeed
		// 0.2 becomes 0.6) and setHurtCount 20 becomes (int)6.6 = 6 frames. Start runs once per
		// object, so pooled respawns do not compound this.
		float speedScale = 1;
		
		if(Control.state == GameState.KENDO || Control.state == GameState.DODGEBALL)
		{
			animationSpeed *= speedScale*3;
			walkSpeed *= speedScale*3;
			
			setHurtCount = (int)(setHurtCount*0.33f);
		}
		else
		{
			animationSpeed *= speedScale;
			walkSpeed *= speedScale;
		}

	}
	
	/// <summary>
	/// The hit sound plays on every collision. Only layer 11 bodies count as balls: MiniBall clones
	/// always deal SHOTGUN damage, NORMAL balls damage only one zombie through their hitZombie
	/// flag, and other ball types damage on every contact.
	/// </summary>
	public virtual void OnCollisionEnter(Collision col)
	{
		BallHitSound();
		if(col.gameObject.layer == 11 && !isHit)
		{
			Ball ballTemp = (Ball)col.gameObject.GetComponent(typeof(Ball));
			
			if(col.gameObject.name != "MiniBall(Clone)")
			{
				if(ballTemp.ballType == BallType.NORMAL)
				{
					if(!ballTemp.hitZombie)
					{
						ballTemp.hitZombie = true;
						
						OnHit(BallType.NORMAL);
					}
				}
				else
					OnHit(ballTemp.ballType);
			}
			else
				OnHit(BallType.SHOTGUN);
		}
	}
	
	public virtual void FixedUpdate()
	{
		// Dead enemies sink 0.01 per physics step and go back to the pool once y reaches -0.5,
		// which takes 50 steps starting from y 0. Walk is still called but does nothing after
		// isHit is set.
		if(Control.pause == false)
		{
			if(enemyState == EnemyState.DEAD)
			{
				if(thisTransform.position.y <= -0.5f)
				{
					ObjectPool.instance.PoolObject(gameObject);

					if(shadow != null)
						shadow.active = false;
				}
				else
				{
					float fixY = thisTransform.position.y-0.01f;
					Vector3 newPos = thisTransform.position;
					newPos.y = fixY;
					thisTransform.position = newPos;
				}
			}
			Walk();
		}
	}
	
	public virtual void Update()
	{
		if(Control.pause == false)
		{
			DoState();
			MoveShadow();
			CheckKendoRange();
		}
		
		// Runs even while paused. The off-screen tracker is kept only while both the player and
		// this enemy are alive; otherwise it is destroyed.
		if( Control.life > 0 && hp > 0) // Moved to Update()
			UpdateTracker();
		else if(tracker)
			Destroy(tracker.gameObject);
	}
	
	/// <summary>
	/// Alternates WALK and IDLE every half second until the state becomes HIT.
	/// </summary>
	public virtual IEnumerator StateTest()
	{
		while(enemyState != EnemyState.HIT)
		{
			enemyState = EnemyState.WALK;
			yield return new WaitForSeconds(0.5f);

			enemyState = EnemyState.IDLE;
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Keeps the shadow on the ground at y 0.1 directly under the enemy.
	/// </summary>
	public virtual void MoveShadow()
	{
		if(shadow != null && shadowTransform != null)
				shadowTransform.position = new Vector3(thisTransform.position.x, 0.1f, thisTransform.position.z);
	}
	
	public virtual void OnHit(BallType hitType)
	{
		// The isHit guard stops all further damage once the enemy has died, including poison ticks
		// and repeat ball contacts.
		if(isHit == false)
		{
			// Damage depends on the ball type and the player's power level. The hit animation is
			// restarted from time 0, and walking is queued after it unless the death animation is
			// already playing.
			int hitDamage = Ball.BallDamage(hitType, UserData.Instance().GetPower());
			hp -= hitDamage;
			animate.CrossFade(animation_hit, 0.2f);
			if(animate.IsPlaying(animation_hit)) animate[animation_hit].time = 0;
			if(!animate.IsPlaying(animation_death)) animate.CrossFadeQueued(animation_walk, 0.3f, QueueMode.CompleteOthers);
			
			GameObject fx = ObjectPool.instance.GetObjectForType("FxStar", false, thisTransform.position+new Vector3(
			                                                                          0, 0.8f,
			                                                                          1), Quaternion.identity);
			
			// Kill path, taken once because isHit is set at its end.
			if(hp <= 0)
			{

				DestroyTracker();

				if(Control.handgunMode)
					Control.shotKillCount++;

				#region Achievements
				// Type-specific kill achievements; the five totals below count every kill
				// regardless of type.
				if(zombieType == ZombieType.ENEMYZOMBIE)
				{
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_100_NORMALS, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_500_NORMALS, 1);
				}
				else if(zombieType == ZombieType.ENEMYARMOR)
				{
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_100_ARMOURS, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_500_ARMOURS, 1);
				}
				else if(zombieType == ZombieType.ENEMYBOMB)
				{
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_100_BOMBS, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_500_BOMBS, 1);
				}
				else if(zombieType == ZombieType.ENEMYSPITTER)
				{
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_100_SPITTERS, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_500_SPITTERS, 1);
				}
				else if(zombieType == ZombieType.ENEMYREGENERATOR)
				{
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_100_REGENERATORS, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_500_REGENERATORS, 1);
				}
				else if(zombieType == ZombieType.ENEMYINVINCIBLE)
				{
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_100_IMMORTALS, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.KILL_500_IMMORTALS, 1);
				}
				
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ALL_100, 1);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ALL_500, 1);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ALL_1000, 1);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ALL_5000, 1);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ALL_10000, 1);
				#endregion

				// Shrinks the shadow to nothing over 14 seconds while the body stays visible.
				if(shadow != null)
					iTween.ScaleTo(shadow, new Hashtable {{"scale", Vector3.zero},{"time", 14f}});
				
				if(kendoSignObj != null)
					Destroy(kendoSignObj);
				
				ShowBlood();
				ShowEffect(hitType);
				
				if(Control.tutorialMode)
					TutorialManager.instance.OnKillZombies();
				
				if(!Control.tutorialMode)
					ObjectiveControl.Instance().CheckObjectiveKill((int)zombieType, (int)hitType);
				
				// Disabled so later balls pass through the corpse.
				gameObject.collider.enabled = false;
				
				
				if(Control.tutorialMode)
				{
					// In the tutorial a powerup box appears only during tutorial states 12 and 13.
					if(TutorialManager.instance.GetState() == 12 || TutorialManager.instance.GetState() == 13)
						ObjectPool.instance.GetObjectForType("PowerupBox", false, new Vector3(thisTransform.position.x, 1, thisTransform.position.z), Quaternion.identity);
				}
				else
				{
					// Drops happen only when the player killed the enemy and handgun mode is off.
					// The && short-circuits the chain: a 10% powerup box (with the default
					// powerupDropPercent), otherwise a 3-in-100 handgun box, and only if neither
					// drops, a collectible and a cross roll.
					if(!deathByAttack)
					{
						// [ADDED] Kendo Mode
						if(!Control.handgunMode && !CreatePowerup(100) && !CreateHandgun(100, 3)) // If not, create handgun
						{
							CreateCollectible();
							CreateCross(1000, Control.GetCrossDroprate());
						}
					}
				}
				
				// Releases all rigidbody constraints so physics can move the dying body.
				rigidbody.constraints = RigidbodyConstraints.None;
				
				if(!animate.IsPlaying(animation_death))
					animate.CrossFade(animation_death, 0.1f);
				
				enemyState = EnemyState.HIT;
				
				// Points use the combo before it increments. For example, with point 50 and combo
				// 3, tempPoint is 53, and a score multiplier of 1 adds 53 + 53 = 106. Dead-zone
				// kills and tutorial kills score nothing.
				if(!hitDeadZone && !Control.tutorialMode)
				{
					int tempPoint = point + Control.combo;
					Control.scoreChain++;
					Control.combo++;
					Control.score = (int)(Control.score + (tempPoint+(tempPoint*UserData.Instance().GetScoreMultiplier())));
					int coinAmount = 0;
					if(!deathByAttack)
						coinAmount = AddCoin();
					ObjectiveControl.Instance().CheckObjectiveScore(tempPoint);
					ObjectiveControl.Instance().CheckObjectiveCoin(coinAmount);
				}
				
				// A frozen enemy shatters instead of lingering. It spawns ice, counts itself out
				// of enemyInScene right away and deactivates, so the HIT countdown in DoState
				// never runs for it and never decrements enemyInScene a second time.
				if(freeze)
				{
					if(MainAudioSource.mainAudioSource.enabled)
					{
						MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[25];
						MainAudioSource.mainAudioSource.Play();
					}
					
					ObjectPool.instance.GetObjectForType("IceObj", false, thisTransform.position+new Vector3(
					                        0, 0.8f,
					                        0), Quaternion.identity);
					ObjectPool.instance.GetObjectForType("IceObj", false, thisTransform.position+new Vector3(
					                        0, 0.8f,
					                        -1), Quaternion.identity);
					ObjectPool.instance.GetObjectForType("IceObj", false, thisTransform.position+new Vector3(
					                        0, 0.8f,
					                        -0.5f), Quaternion.identity);
					
					ObjectPool.instance.GetObjectForType("IceObj_02", false, thisTransform.position+new Vector3(
					                        0, 0.8f,
					                        0), Quaternion.identity);
					ObjectPool.instance.GetObjectForType("IceObj_02", false, thisTransform.position+new Vector3(
					                        0, 0.8f,
					                        -1), Quaternion.identity);
					ObjectPool.instance.GetObjectForType("IceObj_02", false, thisTransform.position+new Vector3(
					                        0, 0.8f,
					                        -0.5f), Quaternion.identity);
					
					if(!Control.tutorialMode)
					{
						CannonSpawn.enemyInScene--;
						
						if(CannonSpawn.bossStage)
						{
							
							// A boss stage is won when no boss remains and no enemies are left in
							// the scene; a normal stage also needs CannonSpawn.monsterCount at 0
							// or below.
							if(!Control.bossExists && CannonSpawn.enemyInScene <= 0)
							{
								ShowResultScreen();
								Control.gameState = "WIN";
								
								if(isPunch)	// [Added] For achievement - "Make it impact!"
									VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.LIFE5OR6, 100);
								
								if(Control.state == GameState.BALL)
									ControlCannon.instance.ball.active = false;
							}
						}
						else
						{
							if(CannonSpawn.monsterCount <= 0 && CannonSpawn.enemyInScene <= 0 && !Control.bossExists)
							{
								ShowResultScreen();
								Control.gameState = "WIN";
								
								if(isPunch)	// [Added] For achievement - "Make it impact!"
									VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.LIFE5OR6, 100);
								
								if(Control.state == GameState.BALL)
									ControlCannon.instance.ball.active = false;
							}
						}
					}
					
					gameObject.SetActiveRecursively(false);
					if(shadow != null)
						shadow.active = false;
				}
				else
					DeathSound();
				
				// Set last so that OnHit calls made during this kill still pass the guard above.
				isHit = true;
				dead = true;
			}
		}
	}
	
	public virtual IEnumerator OnFreeze(Vector2 freezePackage)
	{
			// freezePackage.x is the duration in seconds and .y is the speed multiplier; a call on
			// an enemy that is already frozen does nothing.
			if(freeze == false)
			{
				freeze = true;
			
				freezePower = freezePackage.y;
				render.material = matt_ice;
				
				foreach(AnimationState ani in animate)
				{
					ani.speed = animationSpeed*freezePower;
				}
				
				// While frozen, WalkSpeed returns walkSpeed*freezePower and does not overwrite the
				// slowed animation speeds.
				yield return new WaitForSeconds(freezePackage.x);
				
				foreach(AnimationState ani in animate)
				{
					ani.speed = animationSpeed;
				}
				
				CreateIce(1);

				if(audio.enabled)
				{
					audio.clip = SoundBank.soundBank.sound[25];
					audio.Play();
				}
				
				render.material = matt_normal;
				freeze = false;
			}
	}

	/// <summary>
	/// Spawns four ice effects per unit of amount, at depth offsets 0 and -1.
	/// </summary>
	public virtual void CreateIce(int amount)
	{
		for(int i=0; i<amount; i++)
		{
			ObjectPool.instance.GetObjectForType("IceObj", false, thisTransform.position+new Vector3(
			                        0, 0.8f,
			                        0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false, thisTransform.position+new Vector3(
			                        0, 0.8f,
			                        -1), Quaternion.identity);
			
			ObjectPool.instance.GetObjectForType("IceObj_02", false, thisTransform.position+new Vector3(
			                        0, 0.8f,
			                        0), Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false, thisTransform.position+new Vector3(
			                        0, 0.8f,
			                        -1), Quaternion.identity);
		}
	}

	public virtual void OnPoison()
	{
		poison = true;
		// Started by name so that Init's StopCoroutine("Poison") can cancel it on respawn.
		StartCoroutine("Poison");
	}
	
	/// <summary>
	/// One ACID hit lands every 2 seconds until poisonDuration hits are done or hp reaches 0.
	/// </summary>
	public virtual IEnumerator Poison()
	{
		// hp is rechecked on each loop; poisonDuration 4 gives up to four ACID hits over 8
		// seconds. The poison flag is not cleared here.
		int duration = poisonDuration;
		while(duration > 0 && hp > 0)
		{
			yield return new WaitForSeconds(2);
			OnHit(BallType.ACID);
			duration--;
		}
	}
	
	public virtual void Walk()
	{
		// Moves only while alive, in WALK, and with the walk animation playing, so hit and attack
		// animations pause movement.
		if(isHit == false)
		{
			if(enemyState == EnemyState.WALK)
			{
				if(animate.IsPlaying(animation_walk))
				{
					// Enemies with |x| at or below 0.9 walk straight ahead. Those farther out also
					// step sideways toward the destination, unless frozen, scaled by the spell
					// time scale when it is not 1.
					if(thisTransform.position.x < -0.9f || thisTransform.position.x > 0.9f)
					{
						if(freeze == false)
						{
							if(SpellContainner.instance.timeScale == 1)
								thisTransform.Translate(destinationDirection.x, 0, 0, Space.World);
							else
								thisTransform.Translate(destinationDirection.x*SpellContainner.instance.timeScale, 0, 0, Space.World);
								
						}
					}
						
					// Forward motion goes through WalkSpeed, which handles freeze, slow time and
					// tutorial mode.
					thisTransform.Translate(new Vector3(0, 0, WalkSpeed()), Space.World);
				}
			}
		}
	}
	
	/// <summary>
	/// Turns the enemy to face ControlCannon.destination, zeroes its pitch and then its roll, steps
	/// once, and then waits a second before ending.
	/// </summary>
	public virtual IEnumerator CoDirection()
	{
		if(thisTransform.position.x < -0.9f || thisTransform.position.x > 0.9f)
		{
			Vector3 stepDirection = new Vector3();
			stepDirection = ControlCannon.destination - thisTransform.position;
			
			thisTransform.LookAt(ControlCannon.destination);
			thisTransform.eulerAngles = new Vector3(0,
			     		thisTransform.rotation.eulerAngles.y,
			        	thisTransform.rotation.eulerAngles.z);
			thisTransform.eulerAngles = new Vector3(thisTransform.rotation.eulerAngles.x,
			     		thisTransform.rotation.eulerAngles.y,
			        	0);

			stepDirection = stepDirection.normalized * Mathf.Abs(WalkSpeed());
			thisTransform.Translate(stepDirection.x, 0, 0, Space.World);
		}
		thisTransform.Translate(new Vector3(0, 0, WalkSpeed()), Space.World);
		
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Besides returning the per-step distance, this sets every AnimationState's speed on each
	/// call. Below time scale 1 animations run at animationSpeed*timeScale*1.5, so 2 at scale 0.5
	/// gives 1.5. In tutorial mode it returns 0, so enemies stand still.
	/// </summary>
	public virtual float WalkSpeed()
	{
		if(freeze == false)
		{
			float animSpeed = 0;
			
			if(SpellContainner.instance.timeScale < 1)
				animSpeed = animationSpeed*(SpellContainner.instance.timeScale*1.5f);
			else
				animSpeed = animationSpeed;
			
			currentAnimSpeed = animSpeed;
			foreach(AnimationState ani in animate)
			{
				ani.speed = currentAnimSpeed;
			}
			
			if(Control.tutorialMode == false)
				return walkSpeed*SpellContainner.instance.timeScale;
			else 
				return 0;
		}
		else
			return walkSpeed*freezePower;
	}

	public virtual void DoState()
	{
		switch(enemyState)
		{
			// Spawned enemies rise 0.05 per frame along local up until y reaches 0; from y -1 that
			// takes 20 frames. The first type-specific tutorial popup is then shown.
			case EnemyState.IDLE:
				thisTransform.Translate(0, 0.05f, 0);
				
				if(thisTransform.position.y >= 0)
				{
					enemyState = EnemyState.WALK;
					CheckShowTutorial();
				}
				break;
				
			case EnemyState.WALK:
				break;
				
			case EnemyState.PREATTACK:
				
				break;
				
			// Each frame counts toward the blow. When the attack animation ends, the enemy kills
			// itself with deathByAttack set, so the kill gives no drops or coins; if the player
			// has no life left, OnHit is skipped.
			case EnemyState.ATTACKPLAYER:

				HurtPlayer();

				if(!animate.IsPlaying(animation_attack))
				{
					hp = 0;
					DestroyTracker();
					deathByAttack = true;

					if(Control.life > 0)
						OnHit(BallType.NORMAL);
				}
				break;
				
			// Counts the corpse down. When the countdown ends, it leaves enemyInScene, checks for
			// a win and moves to DEAD, where FixedUpdate sinks it.
			case EnemyState.HIT:
				deadZ += 0.002f; // Deadzone
				deathDelayTemp -= 1;
				
				if(deathDelayTemp <= 0)
				{
					if(!Control.tutorialMode)
					{
						CannonSpawn.enemyInScene--;
					
						if(CannonSpawn.bossStage)
						{
							if(!Control.bossExists && CannonSpawn.enemyInScene <= 0)
							{
								DestroyTracker();
								ShowResultScreen();
								Control.gameState = "WIN";
							
								if(Control.state == GameState.BALL)
									ControlCannon.instance.ball.active = false;
							}
						}
						else
						{
							if(CannonSpawn.monsterCount <= 0 && CannonSpawn.enemyInScene <= 0 && !Control.bossExists)
							{
								ShowResultScreen();
								Control.gameState = "WIN";
								
								if(Control.state == GameState.BALL)
									ControlCannon.instance.ball.active = false;
							}
						}
					}

					enemyState = EnemyState.DEAD;
				}
				
				break;
				
			case EnemyState.DEAD:
				break;
				
		}
	}
	
	/// <summary>
	/// Each popup is shown once, guarded by its Control flag. The spitter popup is skipped in
	/// tutorial mode without setting its flag, so it can still appear later.
	/// </summary>
	public virtual void CheckShowTutorial()
	{
		if(zombieType == ZombieType.ENEMYARMOR && !Control.tutorialArmor)
		{
			Instantiate(Resources.Load("UI_Tutorial_Armour"));
			Control.tutorialArmor = true;
		}
		else if(zombieType == ZombieType.ENEMYBOMB && !Control.tutorialBomb)
		{
			Instantiate(Resources.Load("UI_Tutorial_Bomb"));
			Control.tutorialBomb = true;
		}
		else if(zombieType == ZombieType.ENEMYSPITTER && !Control.tutorialSpitter)
		{
			if(!Control.tutorialMode)
			{
				Instantiate(Resources.Load("UI_Tutorial_Spitter"));
				Control.tutorialSpitter = true;
			}
		}
		else if(zombieType == ZombieType.ENEMYREGENERATOR && !Control.tutorialRegenerator)
		{
			Instantiate(Resources.Load("UI_Tutorial_Regenerator"));
			Control.tutorialRegenerator = true;
		}
		else if(zombieType == ZombieType.ENEMYINVINCIBLE && !Control.tutorialInvincible)
		{
			Instantiate(Resources.Load("UI_Tutorial_Invincible"));
			Control.tutorialInvincible = true;
		}
		else if(zombieType == ZombieType.BOSS && !Control.tutorialBoss)
		{
			Instantiate(Resources.Load("UI_Tutorial_Boss01"));
			Control.tutorialBoss = true;
		}
		else if(zombieType == ZombieType.BIGBOSS && !Control.tutorialBigBoss)
		{
			Instantiate(Resources.Load("UI_Tutorial_Boss02"));
			Control.tutorialBigBoss = true;
		}
	}
	
	/// <summary>
	/// Runs when the pooled object is deactivated; it hides the shadow and removes any tracker.
	/// </summary>
	public virtual void OnDisable()
	{
		if(shadow != null)
			shadow.active = false;

		DestroyTracker();
	}

	public virtual void OnDestroy() 
	{
		// The tracker is destroyed here only when a shadow exists.
		if( shadow!= null)
		{
			Destroy( shadow);	
			DestroyTracker();
			shadow = null;
		}		
	}

	/// <summary>
	/// Entry point for an attack; the attack animation is not started over a death animation.
	/// </summary>
	public virtual void AttackPlayer()
	{
		enemyState = EnemyState.ATTACKPLAYER;
		if(!animate.IsPlaying(animation_death)) animate.CrossFade(animation_attack, 0.1f);
	}

	public virtual void HurtPlayer()
	{
		// With setHurtCount 20, the first 20 frames only count down, and the 21st applies the blow
		// and sets -10000. After that, the -30..0 range never matches again until Init resets the
		// counter.
		if(hurtCount > 0)
		{
			hurtCount--;
		}
		else if(hurtCount <= 0 && hurtCount >= -30)
		{
			hurtCount = -10000;
			Handheld.Vibrate();
			
			// Invulnerability skips only the life loss and the loss achievements; the vibration,
			// sound, combo reset and red flash still happen.
			if(!Control.isInvulnerable)
			{
				int currentLife = Control.life - damage;
				
				#region Achievement
				
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.LOSE_100_LIFE, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.LOSE_500_LIFE, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.LOSE_1000_LIFE, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.LOSE_2000_LIFE, damage);
				
				
				if(zombieType == ZombieType.ENEMYZOMBIE)
					FlurryBinding.logEvent("ON_LOSELIFE_NORMALZOMBIE", false);
				else if(zombieType == ZombieType.ENEMYARMOR)
					FlurryBinding.logEvent("ON_LOSELIFE_ARMOR", false);
				else if(zombieType == ZombieType.ENEMYBOMB)
					FlurryBinding.logEvent("ON_LOSELIFE_BOMB", false);
				else if(zombieType == ZombieType.ENEMYSPITTER)
					FlurryBinding.logEvent("ON_LOSELIFE_SPITTER", false);
				else if(zombieType == ZombieType.ENEMYREGENERATOR)
					FlurryBinding.logEvent("ON_LOSELIFE_GENERATOR", false);
				else if(zombieType == ZombieType.ENEMYINVINCIBLE)
					FlurryBinding.logEvent("ON_LOSELIFE_IMMORTAL", false);
				
				#endregion

				Control.isLoseLife = true;
				// When currentLife is negative, Mathf.Clamp returns the min check first, so life
				// floors at 0. For example, life 1 with damage 2 gives 0.
				Control.life = Mathf.Clamp(currentLife, 0, currentLife);
			}
			
			// Camera shake and the punch effect occur only if the player survives; isPunch feeds
			// the win achievement in OnHit.
			if(Control.life > 0)
			{
				MoveCam.instance.Shake(0.1f, 0.5f);
				if(!Control.handgunMode)
					ObjectPool.instance.GetObjectForType("FxPunch", false);
				
				isPunch = true;
			}

			Control.ResetCombo();
			// The integer overload excludes the upper bound, so rand is 0 or 1.
			int rand = Random.Range(0, 2);
			switch(rand)
			{
				case 0:
					audio.clip = SoundBank.soundBank.sound[(int)SoundBank.eSoundBank.ZOMBIE_1];
					break;
				case 1:
					audio.clip = SoundBank.soundBank.sound[(int)SoundBank.eSoundBank.ZOMBIE_8];
					break;
			}
			
			audio.Play();
			ObjectPool.instance.GetObjectForType("RedFlash", false);
			// Losing the last life during play opens the buy-life prompt.
			if(Control.life <= 0 && Control.gameState == "PLAY")
				BuyLifeNotification.Instance().OnAppear();
		}
	}
	
	public virtual void CreateCoin(int coin)
	{
		// Pays out in chunks. While at least five coins remain after the current one, it spawns
		// one full-size coin worth five and skips four. For coin 7 that gives one big coin and two
		// half-size coins, while exactly 5 gives five small ones.
		for(int i=1; i<=coin; i++)
		{

			int pointS = 0;
			GameObject newObj = null;

			if(coin-i >= 5)
			{
				newObj  = ObjectPool.instance.GetObjectForType("CoinObj", false, thisTransform.position+new Vector3(
						                        0, 0.5f,
						                        0), Quaternion.identity);
				if(newObj != null)
					newObj.gameObject.transform.localScale = new Vector3(1, 1, 1);
				i += 4;
			}
			else
			{
				newObj = ObjectPool.instance.GetObjectForType("CoinObj", false, thisTransform.position+new Vector3(
				                        0, 0.5f,
				                        0), Quaternion.identity);
				if(newObj != null)
					newObj.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}


			newObj = null;

		}
	}

	public virtual bool CreatePowerup(int chance)
	{
		// Rolls 0..chance-1; with chance 100 and powerupDropPercent 10, rolls 0 through 9 drop a
		// box, which is 10%.
		powerupChance = Random.Range(0, chance);
		
		if(powerupChance < powerupDropPercent)
		{
			ObjectPool.instance.GetObjectForType("PowerupBox", false, new Vector3(thisTransform.position.x, 1, thisTransform.position.z), Quaternion.identity);
			
			return true;
		}
		return false;
	}

	public virtual bool CreateHandgun(int chance, int pointPass) //[Added]Kendo Mode
	{
		// Called with (100, 3), so rolls 0 through 2 succeed, which is 3%.
		int rand = Random.Range(0, chance);

		if(rand < pointPass)
		{
			ObjectPool.instance.GetObjectForType("HandgunBox", false, 
			                                     new Vector3(thisTransform.position.x, 1, 
			            thisTransform.position.z), Quaternion.identity);
			
			return true;
		}
		
		return false;
	}
	
	public virtual bool CreateCross(int chance, int pointPass)
	{
		// Rolls 0..999 against Control.GetCrossDroprate(). The box is instantiated from Resources
		// rather than the pool, and a success resets the drop rate.
		int rand = Random.Range(0, chance);
		
		if(rand < pointPass)
		{
			Instantiate(Resources.Load("CrossBox"), new Vector3(thisTransform.position.x, 1, 
			            thisTransform.position.z), Quaternion.identity);
			Control.ResetCrossDroprate();
			return true;
		}
		
		return false;
	}
	
	public virtual bool CreateCollectible()
	{
		// Possible only while Control.collectibleCheck is false, and then with a chance of 4 in
		// 1000.
		if(Control.collectibleCheck == false)
		{
			int rand = Random.Range(0, 1000);
			if(rand < 4)
			{
				Instantiate(Resources.Load("CollectibleBox"), 
				            new Vector3(thisTransform.position.x, 0.025f, 
				            thisTransform.position.z), Quaternion.identity);
				return true;
			}	
		}
		return false;
	}
	
	public virtual void Init()
	{
		// Called for each spawn, including reuse from the pool, so every per-life flag is reset
		// here.
		kendoSign = false;
		deathByAttack = false;
		hitDeadZone = false;

		audio.mute = Control.mute;

		render.material = matt_normal;
		
		foreach(AnimationState aniState in animate)
		{
			aniState.speed = aniState.speed*20;
		}
		
		hurtCount = setHurtCount;
		if(!Control.tutorialMode)
		{
			// Outside the tutorial, hp and damage come from the current objective for this zombie
			// type.
			baseHp = (int)ObjectiveControl.Instance().GetZombiesHP(zombieType);
			hp = (int)ObjectiveControl.Instance().GetZombiesHP(zombieType);
			damage = (int)ObjectiveControl.Instance().GetZombiesATK(zombieType);
		}
		else
		{
			hp = 1;
		}
		
		ObjectPool.instance.GetObjectForType("FxSpawnSmoke", false, thisTransform.position+new Vector3(
		                0, 2.5f,
		                0.5f), Quaternion.identity);
		
		// Stops any poison left running from a previous life.
		StopCoroutine("Poison");
		
		isHit = false;
		
		deathDelayTemp = deathDelay;
		
		// The shadow is created from Resources by shadowName once and then reused on later spawns.
		if(shadow != null)
		{
			shadow.active = true;
		}
		else
		{
			shadow = (GameObject) Instantiate(Resources.Load(shadowName),
				thisTransform.position+new Vector3(0, 0.00025f, 0), Quaternion.identity);
			shadowTransform=shadow.transform;
		}
		
		enemyState = EnemyState.IDLE;
		// Balanced by exactly one decrement per life, either in OnHit's freeze path or at the end
		// of the HIT countdown.
		CannonSpawn.enemyInScene++;
		dead = false;
		freeze = false;
		poison = false;

		gameObject.collider.enabled = true;
		// Faces toward (0, 0, 116) and then clears the quaternion's x component before writing the
		// rotation back.
		thisTransform.LookAt(new Vector3(0, 0, 116), Vector3.up);
		
		Quaternion rotation = thisTransform.rotation;
		rotation.x = 0;
		thisTransform.rotation = rotation;
		
		deadZ = 0.1f;
		
		// The WalkSpeed call also sets every animation state to animationSpeed, or to its slowed
		// value, because freeze was just cleared.
		destinationDirection = ControlCannon.destination - thisTransform.position;
		destinationDirection = destinationDirection.normalized * Mathf.Abs(WalkSpeed());
	}
	
	public virtual void ShowBlood()
	{
		GameObject blood = ObjectPool.instance.GetObjectForType("FxBlood", false, thisTransform.position, Quaternion.identity);
		FxBlood fxBlood = (FxBlood)blood.GetComponent("FxBlood");
		// Picks one of two blood types at random, each with its own offset, before initializing
		// the effect.
		int rand = Random.Range(0, 2);
		if(rand == 0)
		{
			fxBlood.bloodType = 0;
			blood.transform.position = blood.transform.position+new Vector3(-0.9f, 1.9f, -0.1f);
		}
		else
		{
			fxBlood.bloodType = 1;
			blood.transform.position = blood.transform.position+new Vector3(0, 1f, -0.1f);
		}

		fxBlood.Init();
	}

	public virtual void ShowEffect(BallType hitType)
	{
		int effectType= 0;
		
		// NORMAL picks effect 0, 1 or 2 at random, CANNON gives 4 and THUNDER gives 5; any other
		// ball type keeps 0 and shows the Smack effect.
		switch(hitType)
		{
			case BallType.NORMAL:
				effectType = Random.Range(0, 3);
				break;
			case BallType.CANNON:
				effectType = 4;
				break;
			case BallType.THUNDER:
				effectType = 5;
				break;
		}
		
		GameObject effect = null;
		switch(effectType)
		{
			case 0: //Smack
				effect = ObjectPool.instance.GetObjectForType("FxSmack", false, thisTransform.position+new Vector3(
				                -0.2f, 
				                0.8f, 
				                0.08f), Quaternion.Euler(0, 180, 0));
				break;
				
			case 1: //Pow
				effect = ObjectPool.instance.GetObjectForType("FxPow", false, thisTransform.position+new Vector3(
					                -0.2f, 
					                0.8f, 
					                0.08f), Quaternion.Euler(0, 180, 0)); 
				break;
				
			case 2: //Woof
				effect = ObjectPool.instance.GetObjectForType("FxCrunch", false, thisTransform.position+new Vector3(
				                -0.2f, 
				                0.8f, 
				                0.08f), Quaternion.Euler(0, 180, 0));
				break;
				
			case 3: //Cool
				effect = ObjectPool.instance.GetObjectForType("FxCrunch", false, thisTransform.position+new Vector3(
						                -0.2f, 
						                0.8f, 
						                0.08f), Quaternion.Euler(0, 180, 0));
				break;
				
			case 4: //Phoom
				effect = ObjectPool.instance.GetObjectForType("FxPhoom", false, thisTransform.position+new Vector3(
						                -0.2f, 
						                0.8f, 
						                0.08f), Quaternion.Euler(0, 180, 0));
				break;
				
			case 5: //Wham
				effect = ObjectPool.instance.GetObjectForType("FxWham", false, thisTransform.position+new Vector3(
						                -0.2f, 
						                0.8f, 
						                0.08f), Quaternion.Euler(0, 180, 0));
				break;
			
			default:
				break;
		}
	}
	
	public virtual void CheckKendoRange()
	{
		// Once past z 112 in KENDO mode, this spawns one attack sign that follows this enemy, and
		// kendoSign blocks repeats until Init. In other modes it rechecks every frame.
		if(thisTransform.position.z > 112 && !kendoSign)
		{
			if(Control.state == GameState.KENDO)
			{
				kendoSignObj = (GameObject)Instantiate(Resources.Load("Kendo/KendoAttackableSign"));
				KendoSign newKendoSign = (KendoSign)kendoSignObj.GetComponent(typeof(KendoSign));
				newKendoSign.GetTarget(transform);
				kendoSign = true;
			}
		}
	}
	
	/// <summary>
	/// Raises the cross drop rate before showing the win screen.
	/// </summary>
	public virtual void ShowResultScreen()
	{
		// [Added] Increase cross droprate
		Control.IncreaseCrossDroprate();
		EndgameNotification.guiResult.OnAppear();
		EndgameNotification.guiResult.Activate("WIN");
	}
	
	public virtual int AddCoin(int _amount)
	{
		// HARD multiplies by 1.5 and rounds up, so 1 becomes 2 and 3 becomes 5; HELL doubles. The
		// coin-2X flag doubles again, so HELL with 2X turns 1 coin into 4.
		if(Control.gameMode == GameMode.HARD)
			_amount = Mathf.CeilToInt(_amount * 1.5f);
		else if(Control.gameMode == GameMode.HELL)
			_amount *= 2;
		if(UserData.Instance().IsCoin2X())
			_amount *= 2;
			
		Control.coinGet += _amount;
		CreateCoin(_amount);
		return _amount;
	}
	
	public virtual int AddCoin()
	{
		return AddCoin(coin);
	}
	
	public virtual void BallHitSound()
	{ 
		// Both arguments are ints, so the int overload returns 0 or 1, which is then stored in a
		// float.
		float random = Random.Range(0, 2);
		if(random == 0)
		{
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[10];
		}
		else
		{
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[5];
		}
		MainAudioSource.mainAudioSource.Play();
	}
	
	public virtual void DeathSound()
	{
		int rand = Random.Range(6, 10);	// 6, 7, 8, 9
		if(audio.enabled)
		{
			audio.clip = SoundBank.soundBank.sound[rand];
			audio.Play();
		}
	}
	#endregion
	
	#region NON-VERIFIED
	public virtual void UpdateTracker()
	{
		// The distance is taken before any clamping; the tracker is shown only within inRange,
		// which is 100 units.
		distanceRemainingSquare = (Camera.mainCamera.transform.position - thisTransform.position).magnitude;
		
		inCameraView = true;
		positionInCamera = Camera.mainCamera.WorldToViewportPoint(thisTransform.position);
		// Past the right edge, x is clamped to 1; past the left edge, x is set to -1, so the sign
		// marks the side. y is then clamped to 0..1.
		if(positionInCamera.x > 1)
		{
			positionInCamera.x = 1;
			inCameraView = false;
			trackerDirection = 1;
		}
		else if(positionInCamera.x < 0)
			{
				positionInCamera.x = -1;
				inCameraView = false;
				trackerDirection = -1;
			}
		if(positionInCamera.y > 1)
			positionInCamera.y = 1;
		else
			if(positionInCamera.y < 0)
				positionInCamera.y = 0;
		
		if(!inCameraView)
		{
			if(distanceRemainingSquare <= inRange )
			{
				// The first off-screen frame only creates the tracker at a parked position; from
				// the next frame on it is placed.
				if(!tracker)
				{
					GameObject trackerObject = (GameObject)Instantiate(Resources.Load("Tracker"), new Vector3(-50, -50, 30), Quaternion.identity);
					tracker = trackerObject.transform;
				}
				else
				{
						Vector3 trackerPosition = tracker.position;
						trackerPosition.x = positionInCamera.x*fixTrackerPos;
						tracker.position = trackerPosition;
						
						// For example, viewport y 0.5 and orthographic size 5 give (0.4)*2*5-0.8 =
						// 3.2.
						float fixPosY =(positionInCamera.y-0.1f)*2f*UICam.instance.cam.orthographicSize-0.8f;
						trackerPosition = tracker.position;
						trackerPosition.y = fixPosY;
						tracker.position = trackerPosition;
						
						float z = 29 + positionInCamera.y;
						trackerPosition = tracker.position;
						trackerPosition.z = z;
						tracker.position = trackerPosition;
						
						// Lower on screen means larger: viewport y 0.5 gives scale 1 and y 0 gives
						// 2. Left-side trackers are mirrored by negating x.
						float scaleX = Mathf.Abs(positionInCamera.y-1)*2;
						Vector3 localScale = tracker.localScale;
						localScale.x = scaleX;
						tracker.localScale = localScale;
						
						if(trackerDirection == -1)
						{
							float fixScaleX = tracker.localScale.x*-1;
							localScale = tracker.localScale;
							localScale.x = fixScaleX;
							tracker.localScale = localScale;
						}
						// if trackerDirection == 1, do nothing
						
						float scaleY = Mathf.Abs(positionInCamera.y-1)*2;
						localScale = tracker.localScale;
						localScale.y = scaleY;
						tracker.localScale = localScale;

				}
			}				
		}
		else
		{
			if(inCameraView == true)
				DestroyTracker();
		}
	}
	
	public virtual void DestroyTracker()
	{
		if(tracker)
			Destroy(tracker.gameObject);
	}

	public virtual void Interface()
	{
		// Three screen cases are handled; when both checks are true, fixTrackerPos keeps its
		// serialized value.
		if(InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
			fixTrackerPos = 2.11f;
		else if(!InterfaceCtrl.IsIPadScreen() && InterfaceCtrl.IsIPhone5Screen())
			fixTrackerPos = 2.15f;
		else if(!InterfaceCtrl.IsIPadScreen() && !InterfaceCtrl.IsIPhone5Screen())
			fixTrackerPos = 1.88f;
		
	}

	#endregion
}
