/*
 * Button that opens the Skill scene. It reads a single touch itself each frame unless
 * Control.pause is set. While a finger is over it, it shows the pressed texture and sets touchHit;
 * when the finger is off it, it shows the normal texture and clears the flag. A touch that ends
 * over it loads the scene.
 */
using UnityEngine;

  [System.Serializable]
public class GUI_SkillTreeBtn : UnityEngine.MonoBehaviour
{
        private bool touchHit;
        public UnityEngine.Texture2D buttonTexture;
        public UnityEngine.Texture2D buttonPressTexture;
        public virtual void Update()
        {
                if(!Control.pause)
                {
                        ButtonTouch();
                }
        }

        public virtual void ButtonTouch()
        {
                if(Input.touchCount==1)
                {
                        Touch t=Input.touches[0];
                        // Press state is recomputed every frame from the current position, so
                        // touchHit means the finger is over the button now, not that the touch
                        // began there.
                        if(guiTexture.HitTest(t.position))
                        {
                                ButtonPress();
                        }
                        else
                        {
                                ButtonRelease();
                        }
                        if(t.phase==TouchPhase.Began)
                        {
                                if(guiTexture.HitTest(t.position))
                                {
                                        ButtonPress();
                                }
                        }
                        else if(t.phase==TouchPhase.Ended)
                        {
                                // touchHit was just set from this same position, so in effect this
                                // only requires the touch to end over the button.
                                if(touchHit)
                                {
                                        if(guiTexture.HitTest(t.position))
                                        {
                                                OnTap();
                                        }
                                }
                                // Released after the check, so the texture returns to normal when
                                // the finger lifts.
                                ButtonRelease();
                        }
                }
        }

        public virtual void OnTap()
        {
                Application.LoadLevelAsync("Skill");
        }

        public virtual void ButtonPress()
        {
                touchHit=true;
                guiTexture.texture=buttonPressTexture;
        }

        public virtual void ButtonRelease()
        {
                touchHit=false;
                guiTexture.texture=buttonTexture;
        }
}
