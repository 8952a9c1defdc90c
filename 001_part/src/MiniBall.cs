/*
 * Destroys its own object on its first collision with anything.
 */
using UnityEngine;

[System.Serializable]
public class MiniBall : MonoBehaviour {
	public void OnCollisionEnter(Collision col){
		Destroy(gameObject);
	}
}
