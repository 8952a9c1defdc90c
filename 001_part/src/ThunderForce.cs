/*
 * Damages nearby enemies once: it gathers colliders in a radius, waits half a second, then gives a
 * thunder hit to each remaining live enemy.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public partial class ThunderForce : MonoBehaviour
{
	public float baseRadius = 1.0f;
	protected float radius;
	
	//start function
	public virtual IEnumerator Start () 
	{
		// Adds 0.1 per thunder area level, so level 3 with baseRadius 1 gives 1.3.
		radius = 0.1f*UserData.Instance().GetBallData(BallType.THUNDER, BALLUPGRADETYPEKEY.AREA)+baseRadius;
		Vector3 explosionPos = transform.position;
		
		Collider[] colliders = 	Physics.OverlapSphere(explosionPos, radius);
		
		yield return new WaitForSeconds(0.5f);
		
		for (int i = 0; i < colliders.Length; i++) 
		{
			// Colliders found before the wait may since be destroyed, and the bool test skips
			// those.
			if(!colliders[i])
				continue;
			
			if(colliders[i].rigidbody && colliders[i].tag == "Enemy" && colliders[i].gameObject.active) 
			{
				Enemy enemyCol = (Enemy) colliders[i].gameObject.GetComponent(typeof(Enemy));
				if(!enemyCol.dead)
					enemyCol.OnHit(BallType.THUNDER);
			}
		}
	}
}
