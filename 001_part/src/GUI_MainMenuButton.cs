/*
 * Main-menu button that opens a sub-menu. With useITween it activates activeObject, positions the
 * credit item for the CREDIT menu, and has iTween slide moveObject to y 1 over moveTime seconds.
 * Otherwise, a tap whose start lies above 80 pixels sets moveDown. Update then moves moveObject up
 * by moveSpeed each frame, clamped to 0..1, until it reaches y 1.
 */
using System.Collections;
using UnityEngine;

  [System.Serializable]
public class GUI_MainMenuButton : GUI_Button
{
        public float moveTime=2;
        public UnityEngine.Transform creditItem;
        public UnityEngine.Transform moveObject;
        public float moveSpeed=0.02f;
        /// <summary>
        /// Set by a non-iTween tap and cleared by Update once moveObject reaches y 1; while it is
        /// set, further non-iTween taps are ignored.
        /// </summary>
        private bool moveDown;
        public MenuType menuType=MenuType.BALLUPGRADE;
        public UnityEngine.GameObject activeObject;
        public bool useITween;
        public override void Start()
        {
                base.Start();
                // The base class swaps textures only on focus changes, so the idle texture is set
                // here at start.
                guiTexture.texture=idleTexture;
        }

        public override void OnTouch()
        {
                if(useITween)
                {
                        if(activeObject!=null)
                        {
                                activeObject.SetActiveRecursively(true);
                                InitUnderMenu(menuType);
                        }
                        else
                        {
                                Debug.Log("Warning!! null reference exception in GUI_MainmenuButton.");
                        }
                        iTween.MoveTo(moveObject.gameObject,new Hashtable { {"y", 1}, {"time", moveTime} });
                }
                else if((!moveDown)&&(touchPos.y>80))
                {
                        Debug.Log("touch pos >> "+touchPos);
                        moveDown=true;
                        // InitUnderMenu runs here and again inside the null check; it only sets
                        // creditItem's y, so repeating it has the same result.
                        InitUnderMenu(menuType);
                        if(activeObject!=null)
                        {
                                activeObject.SetActiveRecursively(true);
                                InitUnderMenu(menuType);
                        }
                        else
                        {
                                Debug.Log("Warning!! null reference exception in GUI_MainmenuButton.");
                        }
                }
        }

        public virtual void InitUnderMenu(MenuType type)
        {
                switch(type)
                {
                        case MenuType.CREDIT:
                                UnityEngine.Vector3 v=creditItem.position;
                                // Only CREDIT is handled; other menu types leave every position
                                // unchanged.
                                v.y=-1.2f;
                                creditItem.position=v;
                                break;
                }
        }

        public override void Update()
        {
                base.Update();
                if(moveDown)
                {
                        // Example for an unrotated moveObject with moveSpeed 0.02 starting at y 0:
                        // about 50 frames reach 1, the clamp stops any overshoot, and the next
                        // frame clears moveDown.
                        if(moveObject.position.y<1)
                        {
                                moveObject.Translate(0,moveSpeed,0);
                                float yCap=Mathf.Clamp(moveObject.position.y,0,1);
                                UnityEngine.Vector3 v=moveObject.position;
                                v.y=yCap;
                                moveObject.position=v;
                        }
                        else
                        {
                                moveDown=false;
                        }
                }
        }
}
