/*
 * Plays an expanding, fading, spinning area effect that removes non-boss enemies it touches. Start
 * picks the radius, then a scale tween and a fade tween run over the same time. When the scale
 * tween completes it calls Delete, which destroys the object.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BuyBallFx : MonoBehaviour 
{
	public float time = 1.0f;
	public float rotateSpeed = 10.0f;

	public MeshRenderer meshRenderer;
	protected GameObject obj;
	public float baseRadius;

	protected float finalRadius;
	public float baseDuration = 2.0f;

	public bool activateSpell = false;
	public float activateSpellRadius = 12;

	private Transform thisTransform;


	public void Awake ()
	{
		Color color = meshRenderer.material.color;
		color.r = 1;
		meshRenderer.material.color = color;

		thisTransform = transform;

	}

	public void Start ()
	{
		// The radius is the ice ball's area upgrade plus baseRadius, so an upgrade of 3 and a
		// baseRadius of 2 grow the effect to scale 5.
		finalRadius = 1 * UserData.Instance().GetBallData(BallType.ICE, BALLUPGRADETYPEKEY.AREA) + baseRadius;
		
		if(activateSpell) finalRadius = activateSpellRadius;
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(finalRadius, finalRadius, finalRadius), "time", time, "oncomplete", "Delete"));

		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0.0f, "time", time));
	}

	public void FixedUpdate ()
	{
		// The rotation is per physics step, so the spin rate follows the fixed timestep rather
		// than the frame rate.
		thisTransform.Rotate(0, rotateSpeed, 0);
	}

	public void Delete ()
	{
		GameObject.Destroy(this.gameObject);
	}

	public void OnTriggerEnter (Collider hit)
	{
		if(hit.tag == "Enemy")
		{
			Enemy target = (Enemy)hit.gameObject.GetComponent(typeof(Enemy));
			// Boss and big boss enemies are ignored and keep their health.
			if(target.zombieType == Enemy.ZombieType.BOSS || target.zombieType == Enemy.ZombieType.BIGBOSS) return;
			
			target.hp = target.hp - 9999;
			target.OnHit(BallType.NORMAL);
		}
	}
}
