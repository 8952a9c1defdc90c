/*
 * Final boss that sits behind three pooled tentacles and registers itself in a static field. When
 * all three tentacles are inactive, its weak point shows for ten seconds and the tentacles are
 * then spawned again; damage applies only while the weak point is shown, and other ball hits get
 * block feedback. While walking and not hit, Update counts down attackTime frames, then runs a
 * 4.5-second charge with three warnings that ends in a pooled poison spit. When hp reaches zero or
 * the boss is disabled, it clears the boss flag and shows the win screen if no monsters remain.
 */
using UnityEngine;
using System.Collections;

// Enemy Scripts 

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
//enemy ninja ffinal boss
///////////////////////////////////////////////////////////////////////////////////

[System.Serializable]
public class EnemyBoss_02 : Enemy
{
	/// <summary>
	/// Set in Awake and cleared in OnDisable and OnDestroy.
	/// </summary>
	static public EnemyBoss_02 enemyBoss_02;
	public GameObject tentacle01;
	public GameObject tentacle02;
	public GameObject tentacle03;
	
	/// <summary>
	/// True only during ShowWeakness. It decides whether OnHit applies damage and whether a
	/// collision is blocked.
	/// </summary>
	public bool showWeakPoint;
	public bool prepareAttack;
	/// <summary>
	/// Counted in Update calls, so this is frames, not seconds; 300 is about 5 s at 60 fps.
	/// </summary>
	public int attackTime = 300;
	public BossHp hpGauge;
	
	protected int attackCount;
	public GameObject warn01;	
	public GameObject warn02;
	public GameObject warn03;
	public bool isDead;

	static public int tentacleCheck = 3;
	
	public override void Awake()
	{
		base.Awake();
		isNormal = false;
		enemyBoss_02 = this;
		warn01.active = false;
		warn02.active = false;
		warn03.active = false;
	}
	/// <summary>
	/// Sets up the HP gauge, a camera shake, a full attack countdown, the IDLE state in which
	/// collisions are ignored, the tentacles, the entry sound, and smoke at ground height one unit
	/// ahead.
	/// </summary>
	public override void Start()
	{
		base.Start();
		GameObject gaugeObject = (GameObject)Instantiate(Resources.Load("BossHp"));
		hpGauge = (BossHp)gaugeObject.GetComponent(typeof(BossHp));
		MoveCam.instance.Shake(0.4f,3.5f);

		attackCount = attackTime;
		enemyState = EnemyState.IDLE;
		
		CreateTentacle();
		
		audio.clip = SoundBank.soundBank.sound[47];
		audio.Play();	
		
		Instantiate(Resources.Load("FxBossSmoke"), new Vector3(thisTransform.position.x, 0.5f, thisTransform.position.z + 1), Quaternion.identity);
	}
	/// <summary>
	/// The outer two tentacles sit at x ±2.5, z 104, and a different pooled type sits in the middle
	/// at z 107. Each call replaces the previous references.
	/// </summary>
	public virtual void CreateTentacle()
	{
		tentacle01 = ObjectPool.instance.GetObjectForType("EnemyTentacle",false,new Vector3(-2.5f, 0f, 104f), Quaternion.Euler(0f, 180f, 0f));
		tentacle02 = ObjectPool.instance.GetObjectForType("EnemyTentacle_02",false,new Vector3(0.5f, 0f, 107f), Quaternion.Euler(0f, 180f, 0f));
		tentacle03 = ObjectPool.instance.GetObjectForType("EnemyTentacle",false,new Vector3(2.5f, 0f, 104f), Quaternion.Euler(0f, 180f, 0f));
	}
	
	public override void Update()
	{
		base.Update();
		if(!isDead)
		{
			// ShowWeakness sets showWeakPoint before its first yield, so the coroutine starts only
			// once even though Update keeps checking every frame.
			if(!tentacle01.active && !tentacle02.active && !tentacle03.active && !showWeakPoint && hp > 0)
			{
				StartCoroutine(ShowWeakness());
			}
			
			if(!isHit && enemyState == EnemyState.WALK)
			{
				attackCount --;
				if(attackCount <= 0)
				{
					StartCoroutine(PrepareAttack());
					// The countdown stops during a charge because PrepareAttack switches the state
					// to PREATTACK until Attack sets it back to WALK.
					attackCount = attackTime;	
				}
			}
		}
	}
	/// <summary>
	/// The boss stays in place, and poison has no effect on it.
	/// </summary>
	public override void Walk(){}
	public override void OnPoison(){}
	public override void OnHit(BallType hitType)
	{
		// Damage, hiding the warnings and the gauge update happen only while the weak point is
		// shown. The death check below is separate from it.
		if(showWeakPoint == true)
		{
			warn01.active = false;
			warn02.active = false;
			warn03.active = false;
			
			base.OnHit(hitType);
			StartCoroutine(hpGauge.Move());
			hpGauge.UpdateHp(hp, baseHp);
		}
		if(hp <= 0)
		{	
			audio.clip = SoundBank.soundBank.sound[48];
			audio.Play();
			
			// Sends a cannon hit to every Enemy-tagged collider within 100 units.
			Blast(thisTransform.position, 100);			
			Control.bossExists = false;	
			isDead = true;
		
			#region TESTBED_ERROR_2013-01-15
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eBossBlitzEasy, 1 );
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eBossBlitzNormal, 1 );
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eBossBlitzHard, 1 );
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eBossBlitzLegendary, 1 );	
			#endregion
			
			Debug.Log("Boss enemy in scene ++");	
			
			//LEVEL END SCENARIO
			if( (CannonSpawn.monsterCount <= 0) &&
				(CannonSpawn.enemyInScene <= 0) &&
				(!Control.bossExists) )
			{				
				EndgameNotification.guiResult.OnAppear();
				EndgameNotification.guiResult.Activate("WIN");
				Control.gameState = "WIN";		
			}
		}
		else
		{
			audio.clip = SoundBank.soundBank.sound[49];
			audio.Play();
		}
	}
	
	public override void OnCollisionEnter(Collision col)
	{	
		if(col.gameObject.tag == "Ball" && !isHit && enemyState != EnemyState.IDLE) {
			Ball ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
			// A ball during a charge always cancels it; whether it deals damage still depends on
			// the weak point inside OnHit.
			if(!prepareAttack) {
				ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
				if(showWeakPoint == true)
				{	
					OnHit(BallType.NORMAL);	
					BallHitSound();
				}
				else
				{
					audio.clip = SoundBank.soundBank.sound[(int)SoundBank.eSoundBank.TENTACLE_PROTECT];
					audio.Play();	
					// The block effect appears at the ball's position, unlike the invincible
					// enemy, which uses its own position.
					Instantiate(Resources.Load("FxBlock"), col.gameObject.transform.position + new Vector3(-0.2f, 0.2f, 2.08f), Quaternion.Euler(0f, 180f, 0f));
				}
			}
			else
			{
				prepareAttack = false;
				OnHit(BallType.NORMAL);	
				BallHitSound();
			}
		}
	}
	
	/// <summary>
	/// Three stages of 1.5 s each. The PREATTACK state pauses the countdown in Update.
	/// </summary>
	public virtual IEnumerator PrepareAttack()
	{
		prepareAttack = true;
		enemyState = EnemyState.PREATTACK;
		
		warn01.active = true;
		yield return new WaitForSeconds(1.5f);
		warn02.active = true;
		yield return new WaitForSeconds(1.5f);
		warn03.active = true;
		yield return new WaitForSeconds(1.5f);
		 
		 
		StartCoroutine(Attack());
	}
	public virtual IEnumerator Attack()
	{
		// A charge that a ball or the weak point cancelled also ends here, so the countdown runs again.
		if(enemyState == EnemyState.PREATTACK) enemyState = EnemyState.WALK;
		// The spit fires only if no hit, ball or weak point cancelled the charge, and it is
		// spawned one second after the attack animation starts.
		if(!isHit && prepareAttack == true && !isDead)
		{
			enemyState = EnemyState.WALK;	
			prepareAttack = false;
			
			if(audio.enabled)
			{
				audio.clip = SoundBank.soundBank.sound[51];
				audio.Play();
			}
			
			animate.CrossFade(animation_attack,0.1f);
			animate.CrossFadeQueued(animation_walk, 0.2f,QueueMode.CompleteOthers);
			warn01.active = false;
			warn02.active = false;
			warn03.active = false;
			yield return new WaitForSeconds(1f);
			ObjectPool.instance.GetObjectForType( "FxPoisonSpit", false, thisTransform.position + new Vector3(0f, 0.85f, 0f), Quaternion.identity);
		}
	}	
	/// <summary>
	/// Hiding the warnings and clearing prepareAttack makes the pending Attack skip its spit. After
	/// ten seconds, tentacles return only if the boss is not dead.
	/// </summary>
	public virtual IEnumerator ShowWeakness()
	{
		warn01.active = false;
		warn02.active = false;
		warn03.active = false;
		
		prepareAttack = false;
		Debug.Log("Boss Show Weakness");
		showWeakPoint = true;
		animate.CrossFade(animation_hit, 0.1f);
		yield return new WaitForSeconds(10); 
		if(!isDead && this.gameObject != null)
		{
			showWeakPoint = false;	
			Debug.Log("BossBack to normal");	
			animate.CrossFade(animation_walk, 0.1f);		
			CreateTentacle();
		}
	}
	/// <summary>
	/// Disabling is treated like death: the boss flag is cleared, the boss is marked dead, the
	/// static reference is cleared, the win check runs, and the gauge and the boss object are
	/// destroyed.
	/// </summary>
	public override void OnDisable()
	{
		base.OnDisable();
		Control.bossExists = false;	
		isDead = true;
		enemyBoss_02 = null;
		if( (CannonSpawn.monsterCount <= 0) &&
			(CannonSpawn.enemyInScene <= 0) &&
			(!Control.bossExists) )
		{				
			EndgameNotification.guiResult.OnAppear();
			EndgameNotification.guiResult.Activate("WIN");
			Control.gameState = "WIN";
		}
		
		Destroy(hpGauge);
		Destroy(this.gameObject);
	} 
	public virtual void OnEnable()
	{
		Init();
	}	
	
	/// <summary>
	/// The boss is immune to freezing because the coroutine ends at once.
	/// </summary>
	public override IEnumerator OnFreeze(Vector2 freezePackage) 
	{ 
		yield break;
	}
	
	public override void OnDestroy()
	{
		enemyBoss_02 = null;	
		tentacle01 = null;
		tentacle02 = null;
		tentacle03 = null;
	}
	
	public virtual void Blast(object _pos, object _radius)
	{
		// _pos is unboxed to a Vector3, and _radius goes through Convert.ToSingle, so the int 100
		// passed by OnHit works.
		Collider[] hitColliders = Physics.OverlapSphere((Vector3)_pos, System.Convert.ToSingle(_radius));
		Collider hit;
		for(int i = 0 ; i < hitColliders.Length ; i++) 
		{
			// Entries that are null or destroyed are skipped.
			if(!hitColliders[i]) continue;
			if(hitColliders[i].tag == "Enemy")
			{
				Enemy enemy = (Enemy)hitColliders[i].gameObject.GetComponent(typeof(Enemy));
				enemy.OnHit(BallType.CANNON);
			}
		}
	}
}
