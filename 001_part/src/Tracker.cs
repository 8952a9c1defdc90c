using UnityEngine;

/// <summary>
/// Empty component.
/// </summary>
public class Tracker : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
		
	}
}
