/*
 * Shows a collectible pickup banner. Init spawns a line flash, fills the sprite and name from
 * DecorateManager for the given id, then tweens the object to y 0. iTween's oncomplete callbacks
 * chain the phases: on arrival it waits 0.5 s, tweens up to y 5, and then destroys itself.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class GotCollectible : MonoBehaviour
{
    public VALVIVEXSprite sprite;
    public fgSpriteTextMesh text;
    public int id;

    public virtual void Start()
    {
    }

    public virtual void Init(int _id)
    {
        Instantiate(Resources.Load("LineFlash"));
        ChangeSprite(_id);
        ChangeText(_id);
        MoveIn();
    }

    public virtual void MoveIn()
    {
        Hashtable hashtable = new Boo.Lang.Hash();
        hashtable.Add("y", 0);
        hashtable.Add("time", 0.5f);
        // iTween calls this method by name on this object when the tween ends, so renaming
        // OnMoveInComplete breaks the chain.
        hashtable.Add("oncomplete", "OnMoveInComplete");
        iTween.MoveTo(gameObject, hashtable);
    }

    public virtual void OnMoveInComplete()
    {
        StartCoroutine(MoveOut(0.5f));
    }

    public virtual IEnumerator MoveOut(float _time)
    {
        yield return new WaitForSeconds(_time);

        Hashtable hashtable = new Boo.Lang.Hash();
        hashtable.Add("y", 5);
        hashtable.Add("time", 0.5f);
        hashtable.Add("oncomplete", "OnMoveOutComplete");
        iTween.MoveTo(gameObject, hashtable);
    }

    public virtual void OnMoveOutComplete()
    {
        Destroy(gameObject);
    }

    public virtual void ChangeSprite(int _id)
    {
        sprite.displayFrame(DecorateManager.instance.GetCollectibleSprite(_id));
    }

    public virtual void ChangeText(int _id)
    {
        object collectibleName = DecorateManager.instance.GetCollectibleName(_id);
        // The name comes back as object, and any non-string value is converted through the Boo
        // runtime before the cast.
        if (!(collectibleName is string))
            collectibleName = Boo.Lang.Runtime.RuntimeServices.Coerce(collectibleName, typeof(string));

        text.Text = (string)collectibleName;
    }

    public virtual void Main()
    {
    }
}
