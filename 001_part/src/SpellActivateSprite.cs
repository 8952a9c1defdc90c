/*
 * Makes the sprite fully transparent on Awake by zeroing its alpha.
 */
using UnityEngine;

[System.Serializable]
public class SpellActivateSprite : MonoBehaviour {
	public VALVIVEXSprite valvivexSprite;
	
	public void Awake() {
		valvivexSprite.color.a=0;
	}
}//class
