/*
 * Applies the fixed power force once, on Start, to every Enemy-tagged rigidbody within radius of
 * this object, then destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class PushForce : MonoBehaviour {

	public float radius = 5.0f;
	public Vector3 power = new Vector3(0, 30, 200);

	

	public void Start () {
		
		Vector3 explosionPos = transform.position;
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		foreach (Collider hit in colliders) {
			if (!hit)
				continue;

			if (hit.rigidbody && hit.tag == "Enemy")
				hit.rigidbody.AddForce(power);
        }//foreach
		Destroy(gameObject);
	}
}
