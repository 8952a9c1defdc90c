using UnityEngine;

[System.Serializable]
public class UtilityReady : MonoBehaviour {
	
	VALVIVEXSprite sprite;
	VALVIVEXSequence sequence;
	
	public virtual void Awake(){
		Init();	
	}
	
	public virtual void OnEnable(){
	
	}
	
	/// <summary>
	/// Runs once from Awake, not on re-enable. After the two VALVIVEXScaleTo steps, VALVIVEXDestroy removes
	/// the object.
	/// </summary>
	public virtual void Init () {
		sprite = (VALVIVEXSprite)gameObject.GetComponent(typeof(VALVIVEXSprite));
		sequence = new VALVIVEXSequence(new VALVIVEXFiniteTimeAction[]{ new VALVIVEXScaleTo(0.45f, 0.0065f), new VALVIVEXScaleTo(0.45f, 0.005f), new VALVIVEXDestroy(0f) });
		sprite.runAction(sequence);
	}

}
