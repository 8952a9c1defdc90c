/*
 * Three Enemy subclasses, each changing how a ball collision is handled. EnemyInvincible takes
 * damage only from thunder balls or from balls whose color matches its own, and otherwise plays a
 * block sound, effect and flinch. EnemyRegenerator starts a five-second revival when a ball other
 * than acid or ice leaves it alive, and the revival restores full hp if it is still alive at the
 * end. EnemySpitter counts down physics steps while walking, then charges through three warning
 * objects before spawning a pooled poison spit; a ball hit, a kill or a freeze cancels the charge.
 * Each Init calls the base reset first and then resets its own state.
 */
using System;
using UnityEngine;
using System.Collections;

// Enemy Scripts 

/////////////////////////////////////////////////////////////////////////////////////////////////////////////
//base enemy works for regular enemy and python enemy (python spit enemy)
///////////////////////////////////////////////////////////////////////////////////

[System.Serializable]
public class EnemyInvincible : Enemy
{
	public override void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Ball" && !isHit)
		{
			Ball ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
			// Balls named "MiniBall(Clone)" do nothing to this enemy, neither damage nor block
			// feedback.
			if(col.gameObject.name != "MiniBall(Clone)")
			{	
				if(ball.ballType == BallType.THUNDER)
				{					
					OnHit(BallType.THUNDER);
				}
				else
				{	
					// Colors are compared by their ToString names, so any two values whose names
					// match count as the same color.
					if(ball.ballColor.ToString() == zombieColor.ToString())
					{
						OnHit(BallType.NORMAL);	
					}		
					// isHit is read again after the possible OnHit call, so the block feedback
					// plays only when that call left it false, such as on a color mismatch.
					if(!isHit)			
					{
						audio.clip = SoundBank.soundBank.sound[(int)SoundBank.eSoundBank.TENTACLE_PROTECT];
						audio.Play();	
						Instantiate(Resources.Load("FxBlock"), thisTransform.position + new Vector3(0f, 0.8f, 2.08f), Quaternion.Euler(0f, 180f, 0f));
						animate.CrossFade(animation_hit,0.1f);
						// CompleteOthers makes the walk animation start only once the hit
						// animation has finished.
						animate.CrossFadeQueued(animation_walk, 0.2f,QueueMode.CompleteOthers);
					}
				}
			}
		}
	}
	public override void Init()
	{
		base.Init();
	}
}
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
//enemy reanimation
///////////////////////////////////////////////////////////////////////////////////

[System.Serializable]
public class EnemyRegenerator : Enemy
{
	public string animation_regen;
	public string animation_getup;
	/// <summary>
	/// isRegen is true while OnReanimate runs. It keeps a second revival from starting and makes
	/// every later hit cross-fade to the hit animation.
	/// </summary>
	public bool isRegen = false;

	public override void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "Ball" && !isHit)
		{
			if(col.gameObject.name != "MiniBall(Clone)")
			{					
				Ball ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
				// Acid and ice balls only apply their hit, with no death animation and no revival.
				if(ball.ballType == BallType.ACID)
				{					
					OnHit(ball.ballType);
				}
				else if(ball.ballType == BallType.ICE)
				{					
					OnHit(ball.ballType);
				}
				else
				{
					OnHit(ball.ballType);	
					// hp is read after OnHit has applied the damage, so the death animation plays
					// only when this hit brought hp to zero or below.
					if(hp <= 0)
					{
						animate.CrossFade(animation_death,0.1f);
					}
					else if(!isRegen)
					{
						Debug.Log("event regenrate");
						isRegen = true;
						StartCoroutine("OnReanimate");	
					}
				}
			}
			else
			{
				// Mini balls deal a normal hit without starting a revival.
				OnHit(BallType.NORMAL);
			}
		}
	}
	public override void OnHit(BallType ballType)
	{
		// The hit sound plays for every hit, including acid, ice and mini balls.
		BallHitSound();
		base.OnHit(ballType);
		if(isRegen)animate.CrossFade(animation_hit, 1.0f);
	}
	/// <summary>
	/// After five seconds, if hp is still above zero it is reset to baseHp. For example, a 10 hp
	/// enemy knocked down to 2 returns to 10. If the enemy dies during the wait, isRegen stays
	/// true.
	/// </summary>
	public virtual IEnumerator OnReanimate()
	{
		animate.CrossFade(animation_hit, 1.0f);
		yield return new WaitForSeconds(5.0f);
		if(hp > 0)
		{
			hp = baseHp;
			animate.CrossFade(animation_getup, 1.0f);
			yield return new WaitForSeconds(1.0f);
			animate.CrossFade(animation_walk, 0.1f);
			isRegen = false;
			Debug.Log(" regenrate");
		}
	}
	public override void Init()
	{
		base.Init();
		// Clearing isRegen lets a reinitialised enemy revive again.
		isRegen = false;
	}
}
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
//this one is enemy spit venom
///////////////////////////////////////////////////////////////////////////////////

[System.Serializable]
public class EnemySpitter : Enemy
{
	/// <summary>
	/// spitTime is the reload value of the countdown and spitCount is the current countdown, both
	/// in FixedUpdate steps. With a 0.02 s fixed step, 600 steps is 12 seconds.
	/// </summary>
	public int spitTime = 600;
	public int spitCount = 600;
	/// <summary>
	/// Seconds between each warning stage, so a full charge lasts three times this value, which is
	/// 3 s at the default of 1.
	/// </summary>
	public float spitCharge = 1;
	public GameObject warn01;	
	public GameObject warn02;
	public GameObject warn03;
	/// <summary>
	/// True from the start of PrepareAttack until a spit, hit, kill or freeze clears it. While it
	/// is true, FixedUpdate neither walks nor counts down.
	/// </summary>
	protected bool prepareAttack = false;

	public override void FixedUpdate()
	{
		if(!Control.pause)
		{
			if(enemyState == EnemyState.DEAD)
			{
				// A dead spitter sinks by 0.01 per step until it falls below -0.5, then goes back
				// to the pool. Starting from y = 0 this takes about 50 steps.
				if(this.thisTransform.position.y > -0.5f)
				{
					Vector3 pos = this.thisTransform.position;
					pos.y = pos.y-0.01f;
					this.thisTransform.position = pos;
				}
				else
				{
					ObjectPool.instance.PoolObject(this.gameObject);
					if(this.shadow != null) this.shadow.active = false;
				}
			}
			
			if(enemyState != EnemyState.HIT && enemyState != EnemyState.DEAD && prepareAttack == false)
			{	
				// While frozen, the countdown is paused along with walking.
				if(!freeze)
				{				
					spitCount --;			
					Walk();
				}
							
				if(spitCount <= 0)
				{
					// The countdown is reloaded before the charge starts, so the next attack comes
					// spitTime steps after this one.
					spitCount = spitTime;
					
					animate.CrossFade(animation_attack,0.1f);
					animate.CrossFadeQueued(animation_walk, 0.2f,QueueMode.CompleteOthers);
					StartCoroutine("PrepareAttack");
				}
			}
		}
	}
	public override void OnCollisionEnter(Collision col)
	{	
		if(col.gameObject.tag == "Ball" && !isHit)
		{
			// Base collision handling runs first, and then any ball contact stops the charge and
			// hides all three warnings.
			base.OnCollisionEnter(col);
			
			if(prepareAttack == true)
			{
				prepareAttack = false;
				
				StopCoroutine("PrepareAttack");
				warn01.active = false;	
				warn02.active = false;
				warn03.active = false;
			}
			else
			{
				prepareAttack = false;
				
				StopCoroutine("PrepareAttack");
				warn01.active = false;	
				warn02.active = false;
				warn03.active = false;	
			}
		}
	}
	public override void OnHit(BallType hitType)
	{
		base.OnHit(hitType);
		if(hp <= 0)
		{	
			#region ENEMY_SPITTER_ACHIEVEMENT_CONTROLS
			// These two achievements count only kills of the ENEMYSPITTER zombie type. The five
			// below count every kill made through this class.
			if( zombieType == Enemy.ZombieType.ENEMYSPITTER )
			{
				VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eBlitzExpertEasy, 1 );
				VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eBlitzExpertNormal, 1 );
			}
			#endregion
			
			#region ENEMY_SPIT_ACHIEVEMENT_CONTROLS
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eSkirmishVirtuosoEasy, 1 );
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eSkirmishVirtuosoNormal, 1 );
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eSkirmishVirtuosoHard, 1 );
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eSkirmishVirtuosoApoc, 1 );
			VALVIVEXGameCenter.Instance().increaseAchievement( ACHIEVEMENTS.eSkirmishVirtuosoLegend, 1 );
			#endregion
			
			//cleanup
			StopCoroutine("PrepareAttack");
			
			warn01.active = false;	
			warn02.active = false;
			warn03.active = false;
		}
	}
	public virtual IEnumerator PrepareAttack()
	{
		prepareAttack = true;		
		
		animate.CrossFade(animation_prepareAttack,0.1f);

		// Each warning appears only if the enemy is not frozen at that moment, and the spit starts
		// only if it is unfrozen when the charge ends.
		if(!freeze)warn01.active = true;
		yield return new WaitForSeconds(spitCharge);
		if(!freeze)warn02.active = true;
		yield return new WaitForSeconds(spitCharge);
		if(!freeze)warn03.active = true;
		yield return new WaitForSeconds(spitCharge);
		 
		// Spit is started from an IEnumerator rather than by name, so
		// StopCoroutine("PrepareAttack") does not stop a spit that has already begun.
		if(!freeze)StartCoroutine(Spit());
	}
	
	/// <summary>
	/// Repeated freezes while already frozen are ignored. A new freeze cancels the charge, scales
	/// animation speed by freezePackage.y for three seconds, then restores the speed, creates ice,
	/// plays a sound and restores the normal material.
	/// </summary>
	public override IEnumerator OnFreeze(Vector2 freezePackage) 
	{ 
		if(!freeze)
		{
			prepareAttack = false;			
			warn01.active = false;	
			warn02.active = false;
			warn03.active = false;	
		}
		
		if(!freeze)
		{
			freeze = true;
			freezePower = freezePackage.y;
			render.material = matt_ice;
			
			foreach (AnimationState ani in this.animate) 
			{
				// For example, animationSpeed 1 and freezePower 0.3 give a speed of 0.3.
				ani.speed = this.animationSpeed * this.freezePower;
				Debug.LogWarning("speed" + ani.speed);
			}
			yield return new WaitForSeconds(3.0f);	
			foreach(AnimationState ani in this.animate)
			{
				ani.speed = this.animationSpeed;
				Debug.LogWarning("speed" + ani.speed);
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
	public virtual IEnumerator Spit()
	{
		// The spit goes ahead only if the charge is still active. The flag and warnings are
		// cleared at once, the sound plays after 0.2 s and the pooled spit appears 0.2 s later
		// above the enemy.
		if(!isHit && prepareAttack == true)
		{
			prepareAttack = false;
			warn01.active = false;	
			warn02.active = false;
			warn03.active = false;
			yield return new WaitForSeconds(0.2f);
			if(audio.enabled)
			{
				audio.clip = SoundBank.soundBank.sound[51];
				audio.Play();
			}
			yield return new WaitForSeconds(0.2f);
			ObjectPool.instance.GetObjectForType("FxPoisonSpit", false, thisTransform.position + new Vector3(0f, 0.85f, 0f), Quaternion.identity);
			animate.CrossFade(animation_attack,0.1f);
			animate.CrossFadeQueued(animation_walk, 0.2f,QueueMode.CompleteOthers);
		}
	}
	/// <summary>
	/// Poison has no effect on this enemy.
	/// </summary>
	public override void OnPoison(){}
	public override void HurtPlayer()
	{
		base.HurtPlayer();
		// After the base handling, a spit effect is spawned while hurtCount is between -30 and 0
		// inclusive.
		if(hurtCount <= 0 && hurtCount >= -30)
		{
			ObjectPool.instance.GetObjectForType("FxPoisonSpit", false, thisTransform.position + new Vector3(0f, 0.85f, 0f), Quaternion.identity);
		}
	}
	public override void Init()
	{
		base.Init();
		warn01.active = false;
		warn02.active = false;
		warn03.active = false;
		// Warnings start hidden, the countdown starts full and no charge is active.
		spitCount = spitTime;
		prepareAttack = false;
	}
}
