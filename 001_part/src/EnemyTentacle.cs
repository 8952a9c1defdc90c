/*
 * A stationary enemy that strikes on a timer instead of walking, so Walk and OnFreeze do nothing.
 * Update counts frames down and starts PrepareAttack. That coroutine raises prepareAttack, which
 * keeps Vibrate shaking the body, and after three seconds Attack lands only if the flag is still
 * set. A ball hit clears the flag. A strike that lands lowers the shared Control life, resets the
 * combo and plays a sound and a red flash.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyTentacle : Enemy {
	
	public bool prepareAttack;
	public int attackTime;
	
	protected int attackCount;
	public Transform startPos;
	
	public EnemyTentacle ()
	{
		attackTime = 300;
	}
	
	public override void Awake ()
	{
		base.Awake();
		isNormal = false;
	}
		
	public virtual void OnEnable ()
	{
		Init();
	}
	
	public override void Init ()
	{
		hp = 1;
		hurtCount = setHurtCount;
		isHit = false;
		deathDelayTemp = deathDelay;
		if( shadow != null){
			shadow.active = true;
		}else{
			shadow = (GameObject) Instantiate(Resources.Load(shadowName), transform.position, Quaternion.identity);
		}
		enemyState = EnemyState.IDLE;
		dead = false;
		gameObject.collider.enabled = true;
		// The random offset desyncs the idle animation and also lengthens the first countdown:
		// ranTime 1.5 gives 300 + 15 = 315 frames.
		float ranTime = Random.Range(0f,2f);
		animate["idle"].time = ranTime;
		attackCount = attackTime;
		attackCount = (int)(attackCount + ranTime*10);
		ObjectPool.instance.GetObjectForType("FxSpawnSmoke", false, thisTransform.position + new Vector3(0,0.2f,0.5f), Quaternion.identity);
	}
	
	public override void Update ()
	{
		base.Update();
		if( !isHit && !Control.pause ){
			// Counts frames, not seconds, and stops while hit or paused; the counter restarts at
			// once, so the next countdown runs alongside the three-second wind-up.
			attackCount--;
			if( attackCount <= 0 ){
				StartCoroutine(PrepareAttack());
				attackCount = attackTime;
			}
		}
	}
	
	public override void Walk ()
	{
	}
	
	public override IEnumerator OnFreeze (Vector2 freezePackage)
	{
		yield break;
	}
	
	public override void OnCollisionEnter (Collision col)
	{		
		if( col.gameObject.tag == "Ball" && !isHit ){
			Ball ball = (Ball) col.gameObject.GetComponent(typeof(Ball));
			if( !prepareAttack ){
				OnHit(BallType.NORMAL);
			}else{
				// Clearing the flag during the wind-up stops Vibrate and makes the pending Attack
				// do nothing.
				prepareAttack = false;
				OnHit(BallType.NORMAL);
			}	
		}
	}
	
	public virtual IEnumerator PrepareAttack ()
	{
		prepareAttack = true;
		StartCoroutine(Vibrate());
		yield return new WaitForSeconds(3);
		StartCoroutine(Attack());
	}
	
	public virtual IEnumerator Vibrate ()
	{
		// Each pass shifts left and then back, and the flag is only tested at the top, so the body
		// ends where it started.
		while( prepareAttack ){
			transform.Translate(-0.1f, 0, 0);
			yield return new WaitForSeconds(0.05f);
			transform.Translate(0.1f, 0, 0);
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	public virtual IEnumerator Attack ()
	{
		if(!isHit && prepareAttack == true){
			enemyState = EnemyState.WALK;
			prepareAttack = false;
			animate.CrossFade(animation_attack, 0.1f);
			yield return new WaitForSeconds(0.6f);
			animate.CrossFadeQueued(animation_walk, 0.2f, QueueMode.CompleteOthers);
			Handheld.Vibrate();
			if( !Control.isInvulnerable ) {
				if(Control.life > 0) MoveCam.instance.Shake(0.1f,0.5f);
				int currentLife = Control.life - damage;
				
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_824x500, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_2, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_3, damage);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_4, damage);
				
				Control.isLoseLife = true;
				// Keeps life from going below zero: life 1 and damage 2 give currentLife -1, which
				// is stored as 0.
				Control.life = Mathf.Clamp(currentLife, 0, currentLife);
			}
			Control.ResetCombo();
			// Integer Range excludes the upper bound, so rand is 0 or 1 and picks one of two
			// sounds.
			int rand = Random.Range(0,2);
			switch(rand)
			{
				case 0:
					audio.clip = SoundBank.soundBank.sound[ (int) SoundBank.eSoundBank.ZOMBIE_1 ];
					break;
				
				case 1:
					audio.clip = SoundBank.soundBank.sound[ (int) SoundBank.eSoundBank.ZOMBIE_8];
					break;
			}
			audio.Play();
			ObjectPool.instance.GetObjectForType("RedFlash", false);
			if( Control.life <= 0 && Control.gameState == "PLAY" )
				BuyLifeNotification.Instance().OnAppear();
		}
	}
		
	public override void DeathSound ()
	{
	}
}
