/*
 * A pooled projectile that flies in fixed steps toward a point in front of the player and resolves
 * once it passes that point's z. Without Control.useShield it vibrates the device and, unless the
 * player is invulnerable, costs one life. With the shield it counts as a block for the tutorial or
 * for achievements. Either way it shows the poison screen effect and returns itself to the pool.
 */
using UnityEngine;

[System.Serializable]
public class PoisonSpit : MonoBehaviour {
	
	protected Vector3 target;
	public float speed;
	public Transform thisTransform;
	
	public Vector3 direction;
	public string type;
		
	public PoisonSpit ()
	{
		target = new Vector3(0f,0.2f, 116f);
		speed = 0.01f;
	}
	
	public virtual void OnEnable ()
	{
		thisTransform = transform;
		// Direction is fixed when the object is enabled, so a pooled spit must be placed before
		// activation; its length equals speed, the distance moved each physics step.
		direction = target - thisTransform.position;
		direction = direction.normalized * speed;
	}
	
	public virtual void FixedUpdate ()
	{
		if(type == "BALL")
			thisTransform.Rotate(0,5,0);
		thisTransform.Translate(direction, Space.World);
		// Resolves on the first step beyond the target z; pooling the object stops any further
		// steps.
		if( thisTransform.localPosition.z > target.z ){
			if(!Control.useShield) {
				Handheld.Vibrate();
				if( !Control.isInvulnerable ){
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_824x500, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_2, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_3, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_4, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_5, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_GOT_HIT_6, 1);
					FlurryBinding.logEvent("ON_LOSELIFE_SPITTER", false);
					Control.isLoseLife = true;
					Control.life--;
				}
				ObjectPool.instance.GetObjectForType("RedFlash", false);
				if( Control.life <= 0 && Control.gameState == "PLAY"  )
				BuyLifeNotification.Instance().OnAppear();
				// In the tutorial, state 26 is told whether the spit was blocked.
				if(Control.tutorialMode)
				if(TutorialManager.instance.GetState() == 26)
				{
					TutorialManager.instance.CantDefSpit();
				}
			}else{
				if(Control.tutorialMode)
				{
					if(TutorialManager.instance.GetState() == 26)
					{
						TutorialManager.instance.OnDefSpit();
					}
				}else{
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_24_POISON_ATTACK_BLOCKED_824x500, 1);
					VALVIVEXGameCenter.Instance().increaseAchievement(ACHIEVEMENTS.VALVIVEX_ACHV_25_POISON_ATTACK_BLOCKED, 1);
				}
			}
			
			GameObject fx = Instantiate(Resources.Load("FxPoisonScreen")) as GameObject;
			var screen = fx.GetComponent(typeof(FxPoisonScreen)) as FxPoisonScreen;
			screen.attackType = type;
			screen.SpitShow();
			fx = null;
			screen = null;
			ObjectPool.instance.PoolObject(gameObject);
		}
	}
		
	public virtual void OnDestroy (){
		thisTransform = null;
	}
}
