/*
 * An expanding ice sphere. It grows to a radius set by the ICE AREA upgrade while fading out,
 * spins every physics step, and freezes enemies that enter its trigger. It destroys itself when
 * the scale tween ends.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class IceFx : MonoBehaviour
{
	public float time = 1;
	public float rotateSpeed = 10;
	public MeshRenderer meshRenderer;
	protected GameObject obj;
	public float baseRadius;
	protected float finalRadius;
	public float baseDuration = 2;
	public bool activateSpell;
	public float activateSpellRadius = 12;
	private Transform thisTransform;

	public virtual void  Awake()
	{
		// Reading material gives this renderer its own copy, so setting red to 1 leaves other
		// objects that share the material unchanged.
		Color color = meshRenderer.material.color;
		color.r = 1;
		meshRenderer.material.color = color;
		thisTransform = transform;
	}

	public virtual void  Start()
	{
		// The radius is the AREA level plus baseRadius, so level 3 with a baseRadius of 2 gives 5;
		// activateSpell replaces it with activateSpellRadius.
		finalRadius = UserData.Instance().GetBallData(BallType.ICE, BALLUPGRADETYPEKEY.AREA) * 1 + baseRadius;
		if(activateSpell)
			finalRadius = activateSpellRadius;

		iTween.ScaleTo(gameObject, new Hashtable{
	    {"scale", new Vector3(finalRadius, finalRadius, finalRadius)},
	    {"time", time},
	    {"oncomplete", "Delete"}
		});
		
		iTween.FadeTo(gameObject, new Hashtable{
	    {"alpha", 0f},
	    {"time", time},
		});
	}
	
	public virtual void  FixedUpdate()
	{
		thisTransform.Rotate(0, rotateSpeed, 0);
	}
	
	public virtual void  Delete()
	{
	    UnityEngine.Object.Destroy(gameObject);
	}
	
	public virtual void  OnTriggerEnter(Collider hit)
	{
		if (hit.tag == "Enemy")
		{
	        Enemy enemy = (Enemy) hit.gameObject.GetComponent(typeof(Enemy));
	        // Every enemy entering the trigger is frozen for baseDuration; the second component is
	        // always zero here. It runs on the enemy, since this sphere is gone before the freeze ends.
	        enemy.StartCoroutine(enemy.OnFreeze(new Vector2(baseDuration, 0)));
		}
	}
	
	public virtual void  Main()
	{
	}
}
