/*
 * Runs a boss enemy that walks between a back and a front line, steps sideways, charges an attack
 * and blocks balls with its guard. Walk counts calls into Footwork, which moves the boss with
 * iTween, while Update counts down attackCount on the front line and starts PrepareAttack. After
 * 0.5 s PrepareAttack calls Attack, which starts Hurt to damage the player 0.6 s later. A ball hit
 * during either wait clears prepareAttack and cancels the damage. Its health is shown on a spawned
 * BossHp gauge, and death or disabling clears Control.bossExists and may declare a win.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnemyBoss_01 : Enemy
{
	public GameObject bossBall;

	public bool haveBall;

	public bool prepareAttack;

	/// <summary>
	/// Counted in Update calls rather than seconds, and reset after each countdown whether or not
	/// an attack was started.
	/// </summary>
	public int attackTime = 300;

	protected int attackCount;

	public string animation_charge;

	public string animation_intro;

	public string animation_walk_unguard;

	public GameObject warn01;

	public GameObject warn02;

	public GameObject warn03;

	public BossHp hpGauge;

	public bool footwork;

	/// <summary>
	/// Number of Walk calls between Footwork calls; walkTemp is the live countdown.
	/// </summary>
	protected int walkCount = 30;

	protected int walkTemp = 1;

	/// <summary>
	/// Sideways x offset; Footwork keeps it at -2, 0 or 2.
	/// </summary>
	public int walkPos;

	public float backLinePos = 100f;

	public float frontLinePos = 110f;

	/// <summary>
	/// 0 means the boss is at backLinePos and 1 at frontLinePos; the attack countdown runs only at
	/// 1.
	/// </summary>
	public int linePos;

	public override void Awake()
	{
		base.Awake();
		// In EnemyBomb's kill path isNormal gates the CannonSpawn.enemyInScene decrement; it is
		// cleared here for the boss.
		isNormal = false;
		walkTemp = walkCount;
	}

	public override void Start()
	{
		base.Start();
		GameObject gaugeObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BossHp"));
		hpGauge = (BossHp)gaugeObject.GetComponent(typeof(BossHp));
		animate.CrossFade(animation_intro, 0.1f);
		animate.CrossFadeQueued(animation_walk, 0.2f, QueueMode.CompleteOthers);
		MoveCam.instance.Shake(0.2f, 2f);
		warn01.active = false;
		warn02.active = false;
		warn03.active = false;
		attackCount = attackTime;
		// Starting in IDLE makes OnCollisionEnter ignore balls and keeps Update and Walk from
		// counting until the state becomes WALK.
		enemyState = Enemy.EnemyState.IDLE;
		audio.clip = SoundBank.soundBank.sound[43];
		audio.Play();
		UnityEngine.Object.Instantiate(Resources.Load("FxBossSmoke"), new Vector3(thisTransform.position.x, 0.5f, thisTransform.position.z + 1f), Quaternion.identity);
	}

	public override void Update()
	{
		base.Update();
		if (!isHit && enemyState == Enemy.EnemyState.WALK && linePos == 1 && (animate.IsPlaying(animation_walk) || animate.IsPlaying(animation_walk_unguard)))
		{
			attackCount--;
			if (attackCount <= 0)
			{
				// While footwork is still set from the last move no attack starts, but the
				// countdown restarts anyway.
				if (!footwork)
				{
					StartCoroutine(PrepareAttack());
				}
				attackCount = attackTime;
			}
		}
	}

	public override void Walk()
	{
		if (!isHit && enemyState == Enemy.EnemyState.WALK && (animate.IsPlaying(animation_walk) || animate.IsPlaying(animation_walk_unguard)))
		{
			walkTemp--;
			if (walkTemp <= 0)
			{
				// With walkCount 30 this fires on every 30th Walk call, and because Footwork
				// alternates between moving and only clearing its flag, the boss moves every 60
				// calls.
				Footwork();
				walkTemp = walkCount;
			}
		}
	}

	public virtual void SetGuard(bool queue)
	{
		// A roll of 0 from 0..4, a 1-in-5 chance, picks the unguarded walk, which OnCollisionEnter
		// lets balls through.
		int roll = UnityEngine.Random.Range(0, 5);
		// Queued mode waits for the current clip, such as the attack, to finish, and is skipped
		// while the death clip plays.
		if (queue && !animate.IsPlaying(animation_death))
		{
			if (roll == 0)
			{
				animate.CrossFadeQueued(animation_walk_unguard, 0.2f, QueueMode.CompleteOthers);
			}
			else
			{
				animate.CrossFadeQueued(animation_walk, 0.2f, QueueMode.CompleteOthers);
			}
		}
		else if (roll == 0)
		{
			if (!animate.IsPlaying(animation_walk_unguard))
			{
				animate.CrossFade(animation_walk_unguard, 0.2f);
			}
		}
		else if (!animate.IsPlaying(animation_walk))
		{
			animate.CrossFade(animation_walk, 0.2f);
		}
	}

	public virtual void Footwork()
	{
		// Each move sets footwork and the next call only clears it, so moves alternate with
		// pauses.
		if (!footwork)
		{
			SetGuard(false);
			// Roll 2, a 1-in-3 chance, switches line; rolls 0 and 1 step from the centre to x -2
			// or 2, or return to 0 if already aside.
			int roll = UnityEngine.Random.Range(0, 3);
			if (roll == 2)
			{
				if (linePos == 0)
				{
					// Moving to the front line names PrepareAttack as the tween's completion
					// callback.
					iTween.MoveTo(gameObject, new Hash { { "z", frontLinePos }, { "time", 0.5f }, { "oncomplete", "PrepareAttack" } });
					linePos = 1;
				}
				else
				{
					iTween.MoveTo(gameObject, new Hash { { "z", backLinePos }, { "time", 0.5f } });
					linePos = 0;
				}
			}
			else if (walkPos == 0)
			{
				if (roll == 0)
				{
					walkPos -= 2;
				}
				else
				{
					walkPos += 2;
				}
				iTween.MoveTo(gameObject, new Hash { { "x", walkPos }, { "time", 1f } });
			}
			else
			{
				iTween.MoveTo(gameObject, new Hash { { "x", 0 }, { "time", 1f } });
				walkPos = 0;
			}
			footwork = true;
		}
		else
		{
			footwork = false;
		}
	}

	public override void OnCollisionEnter(Collision col)
	{
		// Balls are ignored while the boss is already hit, during the hit animation, or in IDLE.
		if (col.gameObject.tag != "Ball" || isHit || animate.IsPlaying(animation_hit) || enemyState == Enemy.EnemyState.IDLE)
		{
			return;
		}
		Ball ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
		if (!prepareAttack)
		{
			ball = (Ball)col.gameObject.GetComponent(typeof(Ball));
			// While the guarded walk plays, the ball is blocked with a sound and effect and does
			// no damage; any other clip, such as the unguarded walk, lets the hit land.
			if (!animate.IsPlaying(animation_walk))
			{
				OnHit(BallType.NORMAL);
				BallHitSound();
			}
			else
			{
				gameObject.audio.clip = SoundBank.soundBank.sound[(int)SoundBank.eSoundBank.TENTACLE_PROTECT];
				gameObject.audio.Play();
				UnityEngine.Object.Instantiate(Resources.Load("FxBlock"), col.gameObject.transform.position + new Vector3(-0.2f, 0.8f, 2.08f), Quaternion.Euler(0f, 180f, 0f));
			}
		}
		else
		{
			// A hit during the charge cancels it: the warnings are hidden, the state goes back to
			// WALK, and prepareAttack is cleared so neither Attack nor Hurt deals damage.
			warn01.active = false;
			warn02.active = false;
			warn03.active = false;
			StopCoroutine("PrepareAttack");
			prepareAttack = false;
			enemyState = Enemy.EnemyState.WALK;
			OnHit(BallType.NORMAL);
			BallHitSound();
		}
	}

	public virtual IEnumerator Hurt()
	{
		yield return new WaitForSeconds(0.6f);
		// Attack leaves prepareAttack set, so this check fails only if a hit cleared it during the
		// 0.6 s wait.
		if (prepareAttack)
		{
			Handheld.Vibrate();
			if (!Control.isInvulnerable)
			{
				int currentLife = Control.life - damage;
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER1, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER2, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER3, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER4, damage);
				Control.isLoseLife = true;
				Control.life = Mathf.Clamp(currentLife, 0, currentLife);
				if (Control.life > 0)
				{
					MoveCam.instance.Shake(0.5f, 0.3f);
				}
			}
			// Set even when the player is invulnerable; OnDisable reads it to award an
			// achievement.
			isPunch = true;
			Control.ResetCombo();
			int rand = UnityEngine.Random.Range(0, 2);
			switch (rand)
			{
			case 0:
				gameObject.audio.clip = SoundBank.soundBank.sound[(int)SoundBank.eSoundBank.ZOMBIE_1];
				break;
			case 1:
				gameObject.audio.clip = SoundBank.soundBank.sound[(int)SoundBank.eSoundBank.ZOMBIE_8];
				break;
			}
			gameObject.audio.Play();
			ObjectPool.instance.GetObjectForType("RedFlash", false);
			prepareAttack = false;
			if (Control.life <= 0 && !(Control.gameState != "PLAY"))
			{
				BuyLifeNotification.Instance().OnAppear();
			}
		}
	}

	public override void OnHit(BallType hitType)
	{
		// THUNDER skips the base damage and the gauge update, but the death check and sounds below
		// still run on the current hp.
		if (hitType != BallType.THUNDER)
		{
			base.OnHit(hitType);
			StartCoroutine(hpGauge.Move());
			hpGauge.UpdateHp(hp, baseHp);
			if (!isHit && prepareAttack)
			{
				warn01.active = false;
				warn02.active = false;
				warn03.active = false;
				StopCoroutine("PrepareAttack");
				prepareAttack = false;
				state = "WALK";
			}
		}
		if (hp <= 0)
		{
			gameObject.audio.clip = SoundBank.soundBank.sound[44];
			gameObject.audio.Play();
			Control.bossExists = false;
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOSSOUT1, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOSSOUT2, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOSSOUT3, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOSSOUT4, 1);
			Debug.Log("Boss enemy in scene ++");
			// bossExists was cleared just above, so the win depends only on the two spawn
			// counters.
			if (CannonSpawn.monsterCount <= 0 && CannonSpawn.enemyInScene <= 0 && !Control.bossExists)
			{
				EndgameNotification.guiResult.OnAppear();
				EndgameNotification.guiResult.Activate("WIN");
				Control.gameState = "WIN";
			}
		}
		else
		{
			gameObject.audio.clip = SoundBank.soundBank.sound[45];
			gameObject.audio.Play();
		}
	}

	public virtual IEnumerator PrepareAttack()
	{
		prepareAttack = true;
		state = "PREATTACK";
		if (!animate.IsPlaying(animation_death))
		{
			animate.CrossFade(animation_charge, 0.1f);
		}
		// The charge lasts 0.5 s; a hit during that time clears prepareAttack, so Attack does not run.
		yield return new WaitForSeconds(0.5f);
		if (!isHit && prepareAttack)
		{
			Attack();
		}
	}

	public override void OnPoison()
	{
	}

	public override IEnumerator OnFreeze(Vector2 freezePackage)
	{
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual void Attack()
	{
		gameObject.audio.clip = SoundBank.soundBank.sound[46];
		gameObject.audio.Play();
		state = "WALK";
		if (!animate.IsPlaying(animation_death))
		{
			animate.CrossFade(animation_attack, 0.1f);
		}
		// Queues a walk clip to follow the attack animation once it finishes.
		SetGuard(true);
		haveBall = false;
		warn01.active = false;
		warn02.active = false;
		warn03.active = false;
		hurtCount = setHurtCount;
		StartCoroutine(Hurt());
	}

	public override void OnDisable()
	{
		Debug.Log("boss disable");
		base.OnDisable();
		Control.bossExists = false;
		// Disabling counts as the boss leaving: bossExists is cleared, the same win check runs,
		// and the object is then destroyed, so it is not reused.
		if (CannonSpawn.monsterCount <= 0 && CannonSpawn.enemyInScene <= 0 && !Control.bossExists)
		{
			EndgameNotification.guiResult.OnAppear();
			EndgameNotification.guiResult.Activate("WIN");
			Control.gameState = "WIN";
			if (isPunch)
			{
				VALVIVEXGameCenter.Instance().setAchievement(ACHIEVEMENTS.BOMBOUT_PLUSUP1, 100f);
			}
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void OnEnable()
	{
		// Init runs on every enable, so haveBall starts false each time the boss is enabled.
		Init();
	}

	public override void Init()
	{
		base.Init();
		haveBall = false;
		Debug.Log("BossHp" + hp);
	}
}
