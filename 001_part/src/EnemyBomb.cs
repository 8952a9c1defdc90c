/*
 * Runs a bomb enemy that explodes when it dies. Once hp reaches zero it bumps the bomb
 * achievements, spawns a BlastForce flagged as an enemy bomb with an explosion effect, plays the
 * blast sound, updates the spawn counters and may declare a win. Reaching the player sends it down
 * the same kill path through AttackPlayer, which then takes damage from the shared Control life.
 * Freezing has no effect on it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnemyBomb : Enemy
{
	public override void OnHit(BallType hitType)
	{
		// Whatever ball type arrives, the base handler is given CANNON, and the explosion below
		// runs only if that leaves hp at zero or less.
		base.OnHit(BallType.CANNON);
		if (hp <= 0)
		{
			if (zombieType == Enemy.ZombieType.ENEMYBOMB)
			{
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOMB_EXPLOSIVE1, 1);
				VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOMB_EXPLOSIVE2, 1);
			}
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOMB_EXPLOSION1, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOMB_EXPLOSION2, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOMB_EXPLOSION3, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOMB_EXPLOSION4, 1);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_BOMB_EXPLOSION5, 1);
			// The blast is spawned at the bomb's position and marked as an enemy bomb; the effect
			// after it uses the bomb's x and z but a fixed height of 0.85.
			GameObject blastObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BlastForce"), transform.position, transform.rotation);
			BlastForce blastForce = (BlastForce)blastObject.GetComponent("BlastForce");
			blastForce.enemyBomb = true;
			blastObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Fx/FxBomb2"), new Vector3(transform.position.x, 0.85f, transform.position.z), Quaternion.identity);
			if (MainAudioSource.mainAudioSource != null)
			{
				MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[11];
				MainAudioSource.mainAudioSource.Play();
			}
			// Only normal enemies are counted in CannonSpawn.enemyInScene, so only they are
			// removed from it here.
			if (isNormal)
			{
				CannonSpawn.enemyInScene--;
			}
			// On a boss stage a win needs only the boss gone and the scene empty, while other
			// stages also need monsterCount used up; only the second branch checks for
			// GameState.BALL before hiding the ball.
			if (CannonSpawn.bossStage)
			{
				if (!Control.bossExists && CannonSpawn.enemyInScene <= 0)
				{
					EndgameNotification.guiResult.OnAppear();
					EndgameNotification.guiResult.Activate("WIN");
					Control.gameState = "WIN";
					ControlCannon.instance.ball.active = false;
				}
			}
			else if (CannonSpawn.monsterCount <= 0 && CannonSpawn.enemyInScene <= 0 && !Control.bossExists)
			{
				EndgameNotification.guiResult.OnAppear();
				EndgameNotification.guiResult.Activate("WIN");
				Control.gameState = "WIN";
				if (Control.state == GameState.BALL)
				{
					ControlCannon.instance.ball.active = false;
				}
			}
			this.gameObject.SetActiveRecursively(false);
			if (shadow != null)
			{
				shadow.active = false;
			}
		}
	}

	public override IEnumerator OnFreeze(Vector2 freezePackage)
	{
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public override void AttackPlayer()
	{
		// Zeroing hp first forces OnHit down its kill path, so the explosion, counter update and
		// win check all happen before the player's life is reduced below.
		hp = 0;
		OnHit(BallType.NORMAL);
		Handheld.Vibrate();
		if (!Control.isInvulnerable)
		{
			int currentLife = Control.life - damage;
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER1, damage);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER2, damage);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER3, damage);
			VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.BOMBOUT_FIRST_SUFFER4, damage);
			FlurryBinding.logEvent("ON_LOSELIFE_BOMB", false);
			Control.isLoseLife = true;
			// Clamp keeps life from going below zero: life 2 and damage 3 give -1, which becomes
			// 0.
			Control.life = Mathf.Clamp(currentLife, 0, currentLife);
		}
		if (gameObject.audio.enabled)
		{
			gameObject.audio.clip = SoundBank.soundBank.sound[11];
			gameObject.audio.Play();
		}
		ObjectPool.instance.GetObjectForType("RedFlash", false);
		// The buy-life prompt appears only when life is gone while gameState is still PLAY, so not
		// when OnHit above has already set WIN.
		if (Control.life <= 0 && !(Control.gameState != "PLAY"))
		{
			BuyLifeNotification.Instance().OnAppear();
		}
		animate.CrossFade(animation_death, 0.1f);
		UnityEngine.Object.Instantiate(Resources.Load("Fx/FxBomb2"), new Vector3(transform.position.x, 0.85f, transform.position.z), Quaternion.identity);
	}
}
