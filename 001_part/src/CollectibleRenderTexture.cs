/*
 * Forwards the tween completion callbacks that arrive on this object to
 * CollectibleMenuNotification.instance.
 */
using UnityEngine;

public class CollectibleRenderTexture:MonoBehaviour{

	public virtual void AfterDisappear(){
		CollectibleMenuNotification.instance.AfterDisappear();
	}

	public virtual void AfterAppear(){
		CollectibleMenuNotification.instance.AfterAppear();
	}
}
