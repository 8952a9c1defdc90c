/*
 * Renames its object to the class name and keeps it alive across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class Prime31Manager : MonoBehaviour 
{
	public virtual void Awake () 
	{
		this.gameObject.name = this.GetType().ToString();
		DontDestroyOnLoad( this );
	}
}
