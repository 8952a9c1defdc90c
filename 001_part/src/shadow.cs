/*
 * Grows to startScale over 2 s on each enable. On disable it is moved to y -50 and shrunk to zero,
 * so the next enable grows it from nothing.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Shadow : MonoBehaviour
{
	public float startScale = 2;
	
	public virtual void  OnEnable()
	{
	    iTween.ScaleTo(gameObject, new Hashtable{
	    {"scale", Vector3.one*startScale},
	    {"time", 2f}
	    });
	}
	
	public virtual void  OnDisable()
	{
		Vector3 position = transform.position;
		position.y = -50;
		transform.position = position;
		transform.localScale = Vector3.zero;
	}
	
	public virtual void  Main()
	{
	}
}
