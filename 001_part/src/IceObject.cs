/*
 * A pooled ice debris chunk. Each time it is enabled, Init randomizes its spin, sideways drift and
 * upward speed. While unpaused, FixedUpdate moves it ballistically, and it returns itself to
 * ObjectPool once it falls to y 0.6 or touches GroundCube.
 */
using UnityEngine;

[System.Serializable]
public class IceObject : MonoBehaviour
{
    public float yVelocity = 1f;
    public float gravity = 0.1f;
    public float friction = 0.5f;
    public float spinSpeed = 5f;
    protected float randX;
    protected float randY;
    protected float randZ;
    public GameObject shadow;

    public virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
        Init();
    }

    public virtual void OnDisable()
    {
        // Clears the position on disable so a reused chunk does not carry its old spot.
        transform.position = Vector3.zero;
    }

    public virtual void OnDestroy()
    {
        // The shadow object is destroyed along with this chunk.
        Destroy(shadow);
        shadow = null;
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "GroundCube")
        {
            ObjectPool.instance.PoolObject(gameObject);
        }
    }

    public virtual void Init()
    {
        // Overwrites the inspector values on every enable so pooled chunks restart with the same
        // physics.
        yVelocity = 0.1f;
        gravity = 0.005f;
        friction = 0.8f;
        randX = Random.Range(-0.12f, 0.08f);
        randZ = Random.Range(-0.1f, 0.1f);
        randY = Random.Range(1f, 5f);
        transform.eulerAngles = new Vector3(randX * 10, randY * 10, randZ * 10);
        yVelocity = Random.Range(0.05f, 0.2f);
    }

    public virtual void FixedUpdate()
    {
        if (!Control.pause)
        {
            // Each fixed step moves by randX and randZ sideways and yVelocity upward, then lowers
            // yVelocity by gravity, clamped to the range -1 to 1. For example, starting at 0.1 the
            // chunk stops rising after 20 steps.
            transform.Rotate(randX * 5, randX, randZ * 10, Space.World);
            transform.Translate(randX, yVelocity, randZ, Space.World);
            yVelocity -= gravity;
            yVelocity = Mathf.Clamp(yVelocity, -1f, 1f);
            if (transform.position.y <= 0.6f)
            {
                ObjectPool.instance.PoolObject(gameObject);
            }
        }
    }

    public virtual void MoveShadow()
    {
        // Places the shadow directly under the chunk at height 0.05.
        if (shadow != null)
        {
            shadow.transform.position = transform.position;
            Vector3 position = shadow.transform.position;
            position.y = 0.05f;
            shadow.transform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
