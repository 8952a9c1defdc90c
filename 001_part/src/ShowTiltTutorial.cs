/*
 * The object destroys itself in Start, so it never lasts past its first frame.
 */
using UnityEngine;

[System.Serializable]
public class ShowTiltTutorial : MonoBehaviour
{
	public virtual void Start()
	{
		TiltTutorial();
	}
	
	public virtual void OnApplicationExit()
	{
		Destroy(this.gameObject);
	}
	
	public virtual void TiltTutorial()
	{
		Destroy(this.gameObject);
	}
}
