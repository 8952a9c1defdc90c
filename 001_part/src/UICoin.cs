/*
 * A short-lived coin effect that picks a small random drift each time it is enabled, gives itself
 * an upward velocity and shrinks to 0.3 scale over two seconds, then destroys itself when that
 * tween finishes. FixedUpdate is skipped while Control.pause is set; otherwise it spins the coin,
 * moves it and subtracts gravity from the velocity each step, and destroys the coin once it drops
 * below y -5.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UICoin : MonoBehaviour
{
    public float yVelocity=1;
    public float gravity=0.1f;
    public float friction=0.5f;
    public float spinSpeed=5;
    protected float randX;
    protected float randY;

    public bool delete;
	// Use this for initialization
    public virtual void Start()
    {
    }

    /// <summary>
    /// Coroutine that destroys the coin two seconds after it is started.
    /// </summary>
    public virtual IEnumerator DestroyTime()
    {
        yield return new WaitForSeconds(2);
        GameObject.Destroy(gameObject);
    }

    //each time enable, this function will call
    public virtual void OnEnable()
    {
        Init();
    }

    //override
    public virtual void Init()
    {
        // These values replace the inspector defaults on every enable.
        yVelocity = 0.1f;
        gravity = 0.005f;
        friction = 0.7f;
        spinSpeed = 4;
        randX = Random.Range(-0.05f, 0.05f);
        randY = Random.Range(-0.05f, 0.05f);
        // ignoretimescale lets the shrink and its OnDisappear callback run on unscaled time.
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", new Vector3(0.3f, 0.3f, 0.3f) }, { "time", 2.0f }, { "ignoretimescale", true }, { "oncomplete", "OnDisappear" } });
    }

    public virtual void FixedUpdate()
    {
        if (!Control.pause)
        {
            transform.Rotate(0, 5, 0, Space.World);
            // Example: yVelocity starts at 0.1 and loses 0.005 per step, so the coin rises for 20
            // steps (about 1.05 units in total) before it falls.
            transform.Translate(randX, yVelocity + randY, 0, Space.World);

            yVelocity -= gravity;

            // Falling below y -5 ends the coin before the shrink tween does.
            if (transform.position.y >= -5)
            {
            }
            else OnDisappear();
        }
    }
    public virtual void OnDisappear()
    {
        GameObject.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
