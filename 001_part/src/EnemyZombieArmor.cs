/*
 * A shielded walker that alternates on timers between a slower guarded walk and an unguarded walk,
 * and loses the shield for good on a lucky block or when it dies. Update counts dt down, and
 * ShieldCheck flips useShield, the walk animation and shieldSpeed. WalkSpeed multiplies
 * shieldSpeed into both movement and animation speed. OnCollisionEnter routes balls by object
 * name, and Init rescales the break chance and both timers from the zombie type's power.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyZombieArmor : Enemy {
	
	public string animation_walkNoShield;
	
	public bool hasShield;
	public bool useShield;
	public ZombieHelmet shield;
	public float shieldSpeed;
	public Renderer shieldRenderrer;
	public float shieldBreakChance;
	public float walkTime;
	public float shieldTime;
	
	protected float dt;
	
	public EnemyZombieArmor ()
	{	
		hasShield = true;
		useShield = true;
		shieldSpeed = 1f;
		shieldBreakChance = 4;
		walkTime = 3;
		shieldTime = 3;
	}
	
	public override void Start ()
	{
		base.Start();
		hasShield = true;
		useShield = true;
	}
	
	public override void OnCollisionEnter (Collision col)
	{		
		if( col.gameObject.tag == "Ball" && !isHit ){
			var ball = (Ball) col.gameObject.GetComponent(typeof(Ball));
			// Cannon balls skip every shield check and always count as a cannon hit.
			if(col.gameObject.name == "Ball_Cannon(Clone)"){
				OnHit(BallType.CANNON);
			}else{
				if(hasShield){
					if(useShield){
						audio.clip = SoundBank.soundBank.sound[ (int) SoundBank.eSoundBank.TENTACLE_PROTECT ];
						audio.Play();
						Instantiate(Resources.Load("FxBlock"), col.gameObject.transform.position + new Vector3(-0.2f, 0.2f, 2.08f), Quaternion.Euler(0, 180, 0));
						// chance is 0 to 9, so the shield breaks with probability
						// shieldBreakChance in 10; power 1 gives 3 in 10.
						int chance = Random.Range(0,10);
						if( chance < shieldBreakChance) ShieldBreak();
					}else{
						BallHitSound();
						if(col.gameObject.name != "MiniBall(Clone)") OnHit(ball.ballType);
						else OnHit(BallType.NORMAL);
					}
				}else{
					if(col.gameObject.name != "MiniBall(Clone)") OnHit(ball.ballType);
					else OnHit(BallType.NORMAL);
					BallHitSound();
				}
			}
		}
	}
	
	public override void OnHit (BallType hitType)
	{
		base.OnHit(hitType);
		// A killing hit also drops the helmet so it does not stay on the dead body.
		if(hp <= 0 && hasShield) ShieldBreak();
	}
	
	public override void OnDestroy ()
	{
		Destroy(shield);
	}
	
	public override void OnDisable ()
	{
		base.OnDisable();
		if( shield != null ) shield.gameObject.active = false;
	}
	
	public virtual void ShieldCheck ()
	{
		
		// Outside the walk state dt stays below zero, so this is retried every frame until the
		// enemy walks.
		if( hasShield && enemyState == EnemyState.WALK ){
			if( useShield ){
				useShield = false;
				shieldSpeed = 1f;
				animation_walk = "walk";
				animate.CrossFade(animation_walk, 0.5f);
				dt = walkTime;
			}else{
				useShield = true;
				animation_walk = "walk_shield";
				animate.CrossFade(animation_walk, 0.5f);
				shieldSpeed = 0.75f;
				dt = shieldTime;
			}
		}
	}
	
	public override void Update ()
	{
		base.Update();
		if( !freeze ){
			dt -= Time.deltaTime;
			if( dt < 0 ) ShieldCheck();
		}
	}
	
	public override IEnumerator OnFreeze (Vector2 freezePackage)
	{
		if( !freeze ){
			freeze = true;
			freezePower = freezePackage.y;
			var duration = freezePackage.x;
			render.material = matt_ice;
			shieldRenderrer.material = matt_ice;
			foreach( AnimationState ani in animate ){
				ani.speed = animationSpeed * freezePower;
				Debug.LogWarning("speed" + ani.speed);
			}
			yield return new WaitForSeconds(duration);
			foreach( AnimationState ani in animate ){
				ani.speed = animationSpeed;
				Debug.LogWarning("speed" + ani.speed);
			}
			CreateIce(1);
			render.material = matt_normal;
			shieldRenderrer.material = matt_normal;
			freeze = false;
		}
	}
	
	public virtual void ShieldBreak ()
	{
		hasShield = false;
		useShield = false;
		shieldSpeed = 1f;
		if(!isHit){
			animation_walk = "walk";
			animate.CrossFade(animation_walk, 0.5f);
		}
		if( shield != null && shield.gameObject.active ){
			shield.BreakHelmet();
			StartCoroutine(shield.DestroyHelmet(2f));
		}
	}

	public override float WalkSpeed ()
	{
		float walk;
		if(!freeze){
			// Under a slow-down the animation gets an extra 1.5 factor: timeScale 0.5 with the
			// shield up gives animationSpeed times 0.5625.
			var animSpeed = (SpellContainner.instance.timeScale < 1f) ? animationSpeed * (SpellContainner.instance.timeScale * 1.5f * shieldSpeed) : animationSpeed * shieldSpeed;
			foreach( AnimationState ani in animate ){
				ani.speed = animSpeed;
			}
			walk = walkSpeed * SpellContainner.instance.timeScale * shieldSpeed;
		}else{
			// While frozen, freezePower replaces the time scale, and the animation speeds set by
			// OnFreeze are left alone.
			walk = walkSpeed * freezePower * shieldSpeed;
		}
		return walk;
	}
	
	public override void Init ()
	{
		base.Init();
		shieldRenderrer.material = matt_normal;
		hasShield = true;
		useShield = true;
		animation_walk = "walk_shield";
		shield.gameObject.active = true;
		shield.Init();
		float power = System.Convert.ToSingle(ObjectiveControl.Instance().GetZombiesPower(zombieType));
		// Higher power makes the shield sturdier and raised longer: power 2 gives a 2 in 10 break
		// chance, 2 s unguarded and 4 s guarded.
		shieldBreakChance = 4-power;
		walkTime = 3-(power*0.5f);
		shieldTime = 3+(power*0.5f);
	}	
}
