/*
 * Checks once whether a spot is free: allClear turns false if any Enemy-tagged collider with a
 * rigidbody lies within the radius. Destroy takes effect after the frame, so allClear must be read
 * in that same frame.
 */
using UnityEngine;

[System.Serializable]
public class SpawnCheck : MonoBehaviour
{
	public bool allClear = true;
	public float radius = 2.0f;

	public virtual void Start () 
	{
		allClear = true;
		var position = transform.position;
		Collider[] colliders = Physics.OverlapSphere(position, radius);
		
		foreach(Collider hit in colliders)
		{
			if(!hit)
				continue;
			if(hit.rigidbody)
			{
				if(hit.tag == "Enemy") allClear = false;
			}
		}
		
		Destroy(this.gameObject);
	}
}
