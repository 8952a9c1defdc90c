/*
 * Holds inspector resize settings, and its Awake does nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class VALVIVEXResize : MonoBehaviour 
{
	public ConvertTo convertTo;
	public int direction;
		
	public bool scale;
	
	public bool lockScale;

	
	public void Awake ()
	{
	}
}
