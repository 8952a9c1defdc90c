/*
 * A helmet that rides kinematically on its parent until BreakHelmet detaches it, turns on gravity
 * and collision, and throws it with a random force. DestroyHelmet hides it after a delay, and Init
 * re-attaches it when the enemy is reused.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZombieHelmet : MonoBehaviour {
		
	public float mass;
	public Vector3 sPosition;
	public Vector3 sRotation;
	
	public Transform parent;
	
	public ZombieHelmet ()
	{
		mass = 1f;
	}
	
	public virtual IEnumerator DestroyHelmet (float time)
	{
		yield return new WaitForSeconds(time);
		if(gameObject != null)
		gameObject.active = false;
	}
	
	public virtual void Awake ()
	{
		collider.enabled = false;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		rigidbody.mass = mass;
	}
	
	public virtual void Init ()
	{
		collider.enabled = false;
		rigidbody.isKinematic = true;
		rigidbody.useGravity = false;
		rigidbody.mass = mass;
		transform.position = parent.position;
		transform.rotation = parent.rotation;
		gameObject.transform.parent = parent;
	}
	
	public virtual void BreakHelmet ()
	{
		gameObject.transform.parent = null;
		collider.enabled = true;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		// Integer ranges exclude the upper bound, so x runs from -100 to 99, y from 0 to 199 and z
		// from -100 to 199; y is never negative.
		var x = Random.Range(-100,100);
		var y = Random.Range(0,200);
		var z = Random.Range(-100,200);
		rigidbody.AddForce(x,y,z);
	}
}
