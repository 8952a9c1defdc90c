/*
 * Plays a one-shot sprite animation of twelve frames and removes the object when it finishes.
 * Start builds the frame list from the shared frame cache and runs it on this object's sprite.
 * Update polls the action for completion each frame.
 */
using UnityEngine;
using System.Collections;

public class BossBorn : MonoBehaviour {
	public VALVIVEXAnimate animate;
	
	public void Start () {
		VALVIVEXSprite spriteSprite = gameObject.GetComponent(typeof(VALVIVEXSprite)) as VALVIVEXSprite;

		//Create animation frames
		ArrayList walkAnimFrames = new ArrayList();
		VALVIVEXSpriteFrameCache frameCache = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache();
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born00.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born01.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born02.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born03.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born04.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born05.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born06.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born07.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born08.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born09.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born10.png"));
		walkAnimFrames.Add(frameCache.getSpriteFrame("boss_born11.png"));
		
		// Twelve frames at 0.12 seconds each run for about 1.44 seconds.
		VALVIVEXAnimation animation = new VALVIVEXAnimation(walkAnimFrames,0.12f);

		//Play animation
		animate = new VALVIVEXAnimate(animation);
		spriteSprite.runAction(animate);	
	}
	
	/// <summary>
	/// Update relies on Start having created animate; it polls it every frame until it reports
	/// done.
	/// </summary>
	public void Update () {
		if(animate.isDone())
		{
			Destroy(gameObject);
		}
	}
}
