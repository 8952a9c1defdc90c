/*
 * Recoil recovery callbacks for the weapon hand. Each one rotates the hand's z back to 0 with an
 * ease-out. The default recoil takes 0.1 s, rocket and harpoon take 0.6 s, and boomerang takes 0.4
 * s.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Hand : MonoBehaviour
{
    public virtual void RecoilComplete()
    {
        Hashtable hashtable = new Boo.Lang.Hash();
        hashtable.Add("z", 0);
        hashtable.Add("time", 0.1f);
        hashtable.Add("easetype", "easeOutSine");
        iTween.RotateTo(gameObject, hashtable);
    }

    public virtual void RPGRecoilComplete()
    {
        // Shows the rocket icon in the bullet UI again once the RPG recoil ends, as the hand
        // starts returning.
        UI_bullet.instance.rocket.gameObject.SetActive(true);

        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add("z", 0);
        hash.Add("time", 0.6f);
        hash.Add("easetype", "easeOutSine");
        iTween.RotateTo(gameObject, hash);
    }

    public virtual void HarpoonRecoilComplete()
    {
        // Same as the rocket case, but re-shows the arrow icon after a harpoon shot.
        UI_bullet.instance.arrow.gameObject.SetActive(true);

        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add("z", 0);
        hash.Add("time", 0.6f);
        hash.Add("easetype", "easeOutSine");
        iTween.RotateTo(gameObject, hash);
    }

    public virtual void BoomerangRecoilComplete()
    {
        Hashtable hashtable = new Boo.Lang.Hash();
        hashtable.Add("z", 0);
        hashtable.Add("time", 0.4f);
        hashtable.Add("easetype", "easeOutSine");
        iTween.RotateTo(gameObject, hashtable);
    }

    public virtual void Main()
    {
    }
}
