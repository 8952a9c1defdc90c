/*
 * A marker that stays 1.2 units above a target transform each frame. It destroys itself once the
 * target's object is inactive, or when Delete is called.
 */
using UnityEngine;

[System.Serializable]
public class KendoSign : MonoBehaviour
{
    public VALVIVEXSprite sprite;
    public Transform target;
    private Transform thisTransform;

    public virtual void Awake()
    {
        thisTransform = transform;
    }

    public virtual void Update()
    {
        if (target != null)
        {
            // Position is still updated this frame, since Destroy takes effect at the end of the
            // frame.
            if (!target.gameObject.active)
                Destroy(gameObject);

            thisTransform.position = target.position + new Vector3(0, 1.2f, 0);
        }
    }

    public virtual void GetTarget(Transform pos)
    {
        target = pos;
    }

    public virtual void Delete()
    {
        Debug.Log("destroySign");
        Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
