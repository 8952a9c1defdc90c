/*
 * Handles a launched ball hitting something. Any contact with an Enemy-tagged object marks the
 * ball as hit and plays a hit sound. While the ball is still moving, the contact also spawns the
 * effect for its ballType. The ball then destroys itself. It relies on the inherited fields isHit,
 * state, hitDelay, ballType, thisTransform and bounceSpeed, and on the shared MainAudioSource and
 * SoundBank objects.
 */
using System;
using UnityEngine;

[Serializable]
public class Bow : Ball
{
	
	public virtual void  OnCollisionEnter(Collision col)
	{
		// After the first hit, later collisions are ignored unless this is a PUSH ball, which
		// keeps reacting.
		if(isHit && this.ballType!=BallType.PUSH)
		    return;
		
		if (col.gameObject.tag == "Enemy")
		{
			isHit = true;
			// With integer bounds, Random.Range leaves out the maximum, so rand is 0 or 1, and
			// each value picks one of two clips.
			float rand = UnityEngine.Random.Range(0, 2);

			if(rand==0)MainAudioSource.mainAudioSource.clip=SoundBank.soundBank.sound[10];
			else
			MainAudioSource.mainAudioSource.clip=SoundBank.soundBank.sound[5];
			MainAudioSource.mainAudioSource.Play();
		}
		
		if (this.hitDelay <= 1 && this.state == State.MOVE && col.gameObject.tag != "powerUp")
		{
				switch(ballType)
				{
				case BallType.CANNON:
					UnityEngine.Object.Instantiate (Resources.Load("LineFlash"));
					
					GameObject blastClone=UnityEngine.Object.Instantiate(Resources.Load("BlastForce"), thisTransform.position, thisTransform.rotation) as GameObject;
					
					GameObject bomb=UnityEngine.Object.Instantiate(Resources.Load("Fx/FxBomb2"), new Vector3(thisTransform.position.x,0.45f,thisTransform.position.z), Quaternion.identity) as GameObject;
					Vector3 bombAngles = bomb.transform.eulerAngles;
					bombAngles.y = 180;
					bomb.transform.eulerAngles = bombAngles;
					
					MainAudioSource.mainAudioSource.clip=SoundBank.soundBank.sound[11];
					MainAudioSource.mainAudioSource.Play();
					
					// Shake strength grows with the CANNON AREA upgrade: level 2 gives 0.1*2+0.15
					// = 0.35, shaken with 0.5 as the second argument.
					var cannonshake= 0.1f * +UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.AREA) + 0.15f;
					MoveCam.instance.Shake(cannonshake,0.5f);
					break;
					
				case BallType.ICE:

					UnityEngine.Object.Instantiate (Resources.Load("IceFx") , thisTransform.position , thisTransform.rotation);
					MainAudioSource.mainAudioSource.clip=SoundBank.soundBank.sound[26];
					MainAudioSource.mainAudioSource.Play();
					
					break;
					
				case BallType.PUSH:
					int index = 0;
					var enemies=GameObject.FindGameObjectsWithTag("Enemy");
	                for (index = 0; index < enemies.Length; index++)
		            {
		                if(enemies[index].name!="EnemyHuman(Clone)" && enemies[index].name!="EnemyHumanKid(Clone)")
		                {
		                var enemy = (Enemy)  enemies[index].GetComponent(typeof(Enemy));
						if(enemy.dead!=true)
						{
							// Velocity is overwritten for each living enemy, so the last
							// qualifying enemy in the array sets the final direction, from the
							// ball toward that enemy. The speed is 20 + 10 per PUSH AREA level, so
							// level 1 gives 30.
							var expulse = enemies[index].transform.position - thisTransform.position;
							expulse.Normalize();
							this.rigidbody.mass = 20;
							bounceSpeed = (UserData.Instance().GetBallData(BallType.PUSH, BALLUPGRADETYPEKEY.AREA))*10;
							expulse = expulse*(20+bounceSpeed);
							this.rigidbody.velocity = Vector3.zero;
							this.rigidbody.velocity = expulse;
						}
		                }
		            }
	                break;
	                    
				case BallType.THUNDER:
					UnityEngine.Object.Instantiate (Resources.Load("ThunderSpell"), thisTransform.position, thisTransform.rotation);
					break;
					
				case BallType.ACID:

					MainAudioSource.mainAudioSource.clip=SoundBank.soundBank.sound[27];
					MainAudioSource.mainAudioSource.Play();
					UnityEngine.Object.Instantiate(Resources.Load("AcidField"), new Vector3(thisTransform.position.x, 0.0001f, thisTransform.position.z-0.5f), Quaternion.identity);
					break;
				}
				state = State.HIT;
		}
		
		// This runs for every collision that gets past the first guard, including one that skipped
		// the effect block.
		UnityEngine.Object.Destroy(gameObject);
	}
}
