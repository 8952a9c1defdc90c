/*
 * A moving thunder emitter. Init flattens the given direction, scales it to speed, starts spawning
 * FxThunder effects every 0.2 s at its position, and destroys the object after time seconds. Init
 * must be run with StartCoroutine for its timed destroy to happen.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class KendoThunder : MonoBehaviour
{
    public float speed = 2f;
    public Vector3 dir;
    public Transform thisTransform;
    public float time = 1.5f;

    public virtual void Awake()
    {
        thisTransform = transform;
    }

    public virtual void Update()
    {
        // Moves by dir every frame in local space, with no deltaTime scaling.
        thisTransform.Translate(dir);
    }

    public virtual IEnumerator Init(Vector3 direction)
    {
        // Zeroing y before normalizing keeps motion horizontal; for example, (3, 4, 0) becomes (2,
        // 0, 0) at speed 2.
        direction.y = 0;
        dir = direction.normalized * speed;
        StartCoroutine(CreateThunder());
        yield return new WaitForSeconds(time);

        Destroy(gameObject);
    }

    public virtual IEnumerator CreateThunder()
    {
        // The loop ends when the object is destroyed, since its coroutines stop with it.
        while (gameObject != null)
        {
            Debug.Log("Create thunder");
            GameObject thunder =
                (GameObject)Instantiate(Resources.Load("FxThunder"),
                    thisTransform.position + new Vector3(0, 1.2f, 0), Quaternion.identity);
            Quaternion rotation = thunder.transform.rotation;
            Vector3 eulerAngles = rotation.eulerAngles;
            // Each effect is spawned 1.2 units up and turned to face 180 degrees about y.
            eulerAngles.y = 180;
            rotation.eulerAngles = eulerAngles;
            thunder.transform.rotation = rotation;
            yield return new WaitForSeconds(0.2f);
        }
    }

    public virtual void Main()
    {
    }
}
