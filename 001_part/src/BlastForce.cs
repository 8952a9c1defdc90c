/*
 * Makes a one-frame explosion. Start calls OnHit(CANNON) on every Enemy-tagged collider inside a
 * sphere, then destroys the object. An enemy bomb uses the fixed enemyBombRadius; otherwise the
 * radius is 0.5 × cannon AREA level + baseRadius.
 */
using UnityEngine;
using System;
using Boo.Lang;
[System.Serializable]
public class BlastForce : MonoBehaviour 
{
	public float baseRadius;
	protected float radius;
	public float power;
	public float blownUpPower;
	public bool enemyBomb;
    public float enemyBombRadius;

	public BlastForce()
	{
		baseRadius = 1f;
		power = 10;
		blownUpPower = 5;
        enemyBombRadius = 3f;
	}

	public void Start () 
	{
		var position = transform.position;

        //if enemy bomb
        //else bomb from player
        if (enemyBomb)
            radius = enemyBombRadius;
        else
		    radius = 0.5f * UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.AREA) + baseRadius;
		// For example, cannon AREA level 2 with the default baseRadius of 1 gives a radius of 2.
		Collider[] colliders = Physics.OverlapSphere(position, radius);
		
		foreach(Collider hit in colliders)
		{
			if(!hit)
				continue;
			
			if(hit.tag == "Enemy")
			{	
				Enemy enemy = (Enemy)hit.gameObject.GetComponent(typeof(Enemy));
				enemy.OnHit(BallType.CANNON);
			}
		}
		
		Destroy(this.gameObject);
	}
}
