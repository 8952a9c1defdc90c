/*
 * A harpoon projectile. It destroys itself after 2.5 s or on touching GroundCube, and on hitting
 * an active enemy it applies an ICE hit.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Harpoon : MonoBehaviour
{
    private bool isHit;
    private bool comboCheck;

    public virtual void Start()
    {
        StartCoroutine(Delete(2.5f));
    }

    public virtual IEnumerator Delete(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        Destroy(gameObject);
    }

    public virtual void OnCollisionEnter(Collision col)
    {
        Enemy enemy = null;
        if (col.gameObject.tag == "Enemy")
        {
            // isHit limits the harpoon to one enemy hit; later enemy collisions are ignored while
            // it keeps flying.
            if (!isHit)
            {
                isHit = true;
                comboCheck = true;
                if (col.gameObject.active)
                {
                    enemy = (Enemy)col.gameObject.GetComponent(typeof(Enemy));
                    // A disabled Enemy component takes no hit, yet isHit is already set, so the
                    // harpoon's single hit is still used up.
                    if (enemy.enabled)
                        enemy.OnHit(BallType.ICE);
                }
            }
        }
        else if (col.gameObject.name == "GroundCube")
        {
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
