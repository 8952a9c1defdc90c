/*
 * Base touch button for legacy GUITexture elements, driven from Update whenever exactly one touch
 * is down. On each such frame it shows focus or idle depending on whether the finger is over the
 * texture. A touch that begins on the button records a hit and arms the tap, and a large per-frame
 * move disarms it. In HOLD mode, stationary frames call OnHold. On release, TOUCH mode calls
 * OnTouch if the finger is still over the button, and then OnRelease runs. Subclasses override
 * these hooks; the default OnTouch loads goToScene, either directly or through a Fade prefab.
 */
using UnityEngine;

  [System.Serializable]
public class GUI_Button : UnityEngine.MonoBehaviour
{
        public object onTouch;
        protected UnityEngine.GameObject gui;
        protected bool touchHit;
        /// <summary>
        /// Screen position where the touch began on the button; GUI_MainMenuButton reads its y.
        /// </summary>
        protected UnityEngine.Vector2 touchPos;
        protected bool isTap;
        /// <summary>
        /// Cleared when the finger moves more than tapRange in a single frame; the default OnTouch
        /// changes scene only while it is still set.
        /// </summary>
        private bool checkTap;
        public bool goToSceneWhenTap=true;
        /// <summary>
        /// Compared against one frame's deltaPosition in pixels, not the total distance from
        /// touchPos, so a slow drag can keep the tap armed.
        /// </summary>
        public float tapRange=0.2f;
        public string goToScene="ModeCannon";
        public bool fadeOutWhenGoToScene;
        public GameObject fadeOut;
        public bool toggleTextureActionMode;
        public bool scaleWhenFocusMode=true;
        public Texture2D idleTexture;
        public Texture2D focusTexture;
        public bool addGUIResizeComponent;
        /// <summary>
        /// TOUCH fires OnTouch on release; HOLD fires OnHold on stationary frames, and Update then
        /// never calls OnTouch.
        /// </summary>
        public enum Action { TOUCH, HOLD }
        public Action action=Action.TOUCH;
        public virtual void Start()
        {
                if(addGUIResizeComponent)
                {
                        gameObject.AddComponent(typeof(GuiResize));
                }
        }

        public virtual void OnTouch()
        {
                // checkTap is true only after a Began on the button with no large move since, so a
                // drag that ends on the button does not change scene.
                if(goToSceneWhenTap&&checkTap)
                {
                        if(fadeOutWhenGoToScene)
                        {
                                GameObject obj=(GameObject)Object.Instantiate(fadeOut);
                                Fade controller=(Fade)obj.GetComponent(typeof(Fade));
                                controller.SetGoToScene(goToScene);
                        }
                        else
                        {
                                // Without fadeOutWhenGoToScene the scene starts loading
                                // asynchronously at once, with no transition.
                                Application.LoadLevelAsync(goToScene);
                        }
                }
        }

        public virtual void OnHold()
        {
        }

        public virtual void OnRelease()
        {
        }

        /// <summary>
        /// Focus either swaps in focusTexture or, when texture toggling is off and
        /// scaleWhenFocusMode is on, sets x and y scale to 0.01. For a GUITexture this adds 1% of
        /// the screen size to its pixel-inset size.
        /// </summary>
        public virtual void OnFocus()
        {
                UnityEngine.Vector3 v;
                if(toggleTextureActionMode)
                {
                        guiTexture.texture=focusTexture;
                }
                else if(scaleWhenFocusMode)
                {
                        v=gameObject.transform.localScale;
                        v.x=0.01f;
                        gameObject.transform.localScale=v;
                        v=gameObject.transform.localScale;
                        v.y=0.01f;
                        gameObject.transform.localScale=v;
                }
        }

        /// <summary>
        /// Reverses OnFocus: the idle texture comes back, or x and y scale return to 0 so the size
        /// comes from the pixel inset alone.
        /// </summary>
        public virtual void LostFocus()
        {
                UnityEngine.Vector3 v;
                if(toggleTextureActionMode)
                {
                        guiTexture.texture=idleTexture;
                }
                else if(scaleWhenFocusMode)
                {
                        v=gameObject.transform.localScale;
                        v.x=0;
                        gameObject.transform.localScale=v;
                        v=gameObject.transform.localScale;
                        v.y=0;
                        gameObject.transform.localScale=v;
                }
        }

        public virtual void Update()
        {
                // With zero or several touches nothing here runs, so focus and hit state stay as
                // they were.
                if(Input.touchCount==1)
                {
                        Touch t=Input.touches[0];
                        // Focus follows the finger on every frame, even when the touch did not
                        // begin on this button.
                        if(guiTexture.HitTest(t.position))
                        {
                                OnFocus();
                        }
                        else
                        {
                                LostFocus();
                        }
                        UnityEngine.Vector3 scale;
                        if(t.phase==TouchPhase.Began)
                        {
                                if(guiTexture.HitTest(t.position))
                                {
                                        touchHit=true;
                                        touchPos=t.position;
                                        checkTap=true;
                                }
                        }
                        else if(t.phase==TouchPhase.Moved)
                        {
                                // deltaPosition is the movement since the previous frame, so the
                                // threshold applies per frame.
                                if(t.deltaPosition.magnitude>tapRange)
                                {
                                        checkTap=false;
                                }
                        }
                        else if(t.phase==TouchPhase.Stationary)
                        {
                                // Stationary frames repeat, so OnHold runs once per frame while
                                // the finger stays still.
                                if(action==Action.HOLD)
                                {
                                        if(touchHit)
                                        {
                                                OnHold();
                                        }
                                }
                        }
                        else if(t.phase==TouchPhase.Ended)
                        {
                                if(action==Action.TOUCH)
                                {
                                        if((touchHit)&&(guiTexture.HitTest(t.position)))
                                        {
                                                OnTouch();
                                        }
                                }
                                // OnRelease runs in either action mode whenever the touch began on
                                // the button, even if it ends elsewhere.
                                if(touchHit)
                                {
                                        OnRelease();
                                }
                                // OnFocus may have just run above on this Ended frame, so the
                                // focus scale is undone here; a toggled texture keeps whatever the
                                // focus check set.
                                if(scaleWhenFocusMode)
                                {
                                        scale=gameObject.transform.localScale;
                                        scale.x=0;
                                        gameObject.transform.localScale=scale;
                                        scale=gameObject.transform.localScale;
                                        scale.y=0;
                                        gameObject.transform.localScale=scale;
                                }
                                touchHit=false;
                        }
                }
        }
}
