/*
 * Sets up and moves a civilian the player must avoid hitting. Init resets a pooled instance to one
 * hit point, faces it toward (0,0,116) and counts it in CannonSpawn.enemyInScene. Walk advances it
 * on each call, and in dodgeball mode, once it is at or past x 10, lowers that count and returns
 * it to the pool. OnHit takes damage from the player's life, adds it to four achievements and
 * resets the combo.
 */
using UnityEngine;

public class Civilian:Enemy {
   
	public override void Init(){
		kendoSign=false;
		deathByAttack=false;		
		hitDeadZone=false;
		
		this.audio.mute=Control.mute;
		render.material=matt_normal;

		foreach(AnimationState state in animate){
			state.speed *= 20;
		}
			
		hurtCount=setHurtCount;
		        
        this.baseHp=1;

		this.hp=1;
      
		ObjectPool.instance.GetObjectForType("FxSpawnSmoke", false, thisTransform.position + Vector3.up*2.5f + new Vector3(0,0,0.5f), Quaternion.identity);
		StopCoroutine("Poison");
		
		isHit=false;
		deathDelayTemp=deathDelay;
		
		if(shadow!=null)shadow.active=true;
		else{
			shadow=Instantiate( Resources.Load(shadowName), thisTransform.position + new Vector3(0,0.00025f,0), Quaternion.identity ) as GameObject;
			shadowTransform=shadow.transform;
		}
		
		enemyState=EnemyState.IDLE;
		CannonSpawn.enemyInScene++;
		
		dead=false;
		freeze=false;
		poison=false;
		
		this.gameObject.collider.enabled=true;
		thisTransform.LookAt(new Vector3(0,0,116), Vector3.up);
		Quaternion rotation=thisTransform.rotation;
		// Zeroes the x component of the rotation quaternion itself, not an Euler angle, before
		// writing it back.
		rotation.x=0;
		thisTransform.rotation=rotation;
		
		deadZ=0.1f;
		destinationDirection = ControlCannon.destination-thisTransform.position;
		// Keeps the direction toward ControlCannon.destination but sets its length to
		// |WalkSpeed()|, so Walk can use its x as the sideways step for each call.
		destinationDirection = destinationDirection.normalized*Mathf.Abs(this.WalkSpeed());
	}
	
	public override void Walk(){
		
		if(!isHit && enemyState==EnemyState.WALK && animate.IsPlaying(animation_walk) ){ 
		    if(Control.state==GameState.DODGEBALL){
				if(thisTransform.position.x<10){
					if(!freeze) thisTransform.Translate( this.WalkSpeed(), 0, 0, Space.World);
			    }
			    else{
				   CannonSpawn.enemyInScene--;
				   ObjectPool.instance.PoolObject(this.gameObject);
			    }
		    }
		    else{
		    	// Sideways steps stop once x is within -0.9..0.9. For example, at x 2 it still
		    	// steps, while at x 0.5 only the forward move below runs.
		    	if( !(thisTransform.position.x>=-0.9f && thisTransform.position.x<=0.9f)){
		    		if(!freeze) thisTransform.Translate(destinationDirection.x,0,0, Space.World);
				}
				// The forward z move is applied even while frozen.
				thisTransform.Translate(new Vector3(0,0,this.WalkSpeed()), Space.World);
		    }
	    }
	}
 
	public override void OnHit( BallType hitType ){
		base.OnHit(hitType);
		
		Control.life-=damage;

		VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ACH_HURT_CIVILIAN_1,damage);
		VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ACH_HURT_CIVILIAN_2,damage);
		VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ACH_HURT_CIVILIAN_3,damage);
		VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.ACH_HURT_CIVILIAN_4,damage);
		
		Control.isLoseLife=false;

        Control.life=Mathf.Clamp(Control.life, 0,999);

		Control.ResetCombo();
		
		ObjectPool.instance.GetObjectForType("RedFlash",false);
		
		if(Control.life<=0 && Control.gameState=="PLAY")
			BuyLifeNotification.Instance().OnAppear();
	}

}
