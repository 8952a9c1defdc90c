/*
 * Play button that reads touches itself. A single touch that begins and ends on its GUITexture
 * spawns the fade prefab and passes it goToScene, and the Fade component then handles the scene
 * change.
 */
using UnityEngine;

  [System.Serializable]
public class GUIMain_playBtn : UnityEngine.MonoBehaviour
{
        protected UnityEngine.GameObject gui;
        protected bool touchHit;
        public string goToScene="ModeCannon";
        public GameObject fadeOut;
        public virtual void OnTouch()
        {
                Debug.Log("ClickMainButton");
                // The fade object goes at the viewport centre (0.5, 0.5) with z 1000, so it draws
                // in front of GUI elements with lower z.
                GameObject obj=(GameObject)Object.Instantiate(fadeOut,new Vector3(0.5f,0.5f,1000),Quaternion.identity);
                Fade controller=(Fade)obj.gameObject.GetComponent(typeof(Fade));
                controller.SetGoToScene(goToScene);
        }

        public virtual void Update()
        {
                if(Input.touchCount==1)
                {
                        Touch t=Input.touches[0];
                        if(t.phase==TouchPhase.Began)
                        {
                                if(guiTexture.HitTest(t.position))
                                {
                                        touchHit=true;
                                }
                        }
                        else if(t.phase==TouchPhase.Ended)
                        {
                                // A tap counts only if the touch began on the button and also ends
                                // on it; sliding off before lifting cancels it.
                                if((touchHit)&&(guiTexture.HitTest(t.position)))
                                {
                                        OnTouch();
                                }
                                touchHit=false;
                        }
                }
        }
}
