/*
 * A brief shot effect. On start it scales to half size over 0.1 s with an ease-in, and it destroys
 * itself once iTween reports the scale finished.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GunShot : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
        Hashtable hashtable = new Boo.Lang.Hash();
        hashtable.Add("x", 0.5f);
        hashtable.Add("y", 0.5f);
        hashtable.Add("time", 0.1f);
        hashtable.Add("easetype", "easeInSine");
        // Called by name, so OnEffectComplete must keep this name.
        hashtable.Add("oncomplete", "OnEffectComplete");
        iTween.ScaleTo(gameObject, hashtable);
    }

    public virtual void OnEffectComplete()
    {
        Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
