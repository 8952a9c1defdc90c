/*
 * An area freeze. On Start it computes a radius from the ice ball's AREA upgrade plus baseRadius
 * and finds every collider tagged Enemy within that sphere. It then starts each enemy's OnFreeze
 * coroutine and destroys itself.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class IceForce : MonoBehaviour
{
    public float baseRadius = 0.5f;
    public float baseDuration = 2f;
    public float basePower = 0.8f;
    protected float radius;
    protected float duration;
    protected float power;

    public virtual void Start()
    {
        // For example, an AREA value of 2 gives a radius of 2 + 0.5 = 2.5.
        radius = (1f * UserData.Instance().GetBallData(BallType.ICE, BALLUPGRADETYPEKEY.AREA)) + baseRadius;
        power = GetPower(UserData.Instance().GetPower());
        // x carries baseDuration and y the speed factor from GetPower; basePower is not used here.
        Vector2 freezePackage = new Vector2(baseDuration, power);
        Vector3 pos = transform.position;
        // Every enemy within the radius is frozen for baseDuration at the upgrade's speed factor.
        foreach (Collider hit in Physics.OverlapSphere(pos, radius))
        {
            if (hit && hit.tag == "Enemy")
            {
                Enemy enemy = (Enemy)hit.gameObject.GetComponent(typeof(Enemy));
                // The coroutine is started on the enemy, so it keeps running after this object is
                // destroyed below.
                enemy.StartCoroutine(enemy.OnFreeze(freezePackage));
            }
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Maps levels 0 to 5 to 0.8, 0.7, 0.6, 0.4, 0.2 and 0; any other value yields 0. The
    /// comparison goes through Boo runtime equality because the level arrives as object.
    /// </summary>
    public virtual float GetPower(object level)
    {
        float result = default(float);
        if (RuntimeServices.EqualityOperator(level, 0))
            result = 0.8f;
        else if (RuntimeServices.EqualityOperator(level, 1))
            result = 0.7f;
        else if (RuntimeServices.EqualityOperator(level, 2))
            result = 0.6f;
        else if (RuntimeServices.EqualityOperator(level, 3))
            result = 0.4f;
        else if (RuntimeServices.EqualityOperator(level, 4))
            result = 0.2f;
        else if (RuntimeServices.EqualityOperator(level, 5)) result = 0f;

        return result;
    }

    public virtual void Main()
    {
    }
}
