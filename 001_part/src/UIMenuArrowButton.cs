/*
 * Toggle arrow that has iTween slide moveGroup over one second between x 0.53 (OUT) and x -1.7
 * (IN). It swaps its own sprite frames between the hide and show artwork. The multiply object is
 * active only in the OUT state.
 */
using System.Collections;
using UnityEngine;

  [System.Serializable]
public class UIMenuArrowButton : VALVIVEXButton
{
        public UnityEngine.GameObject moveGroup;
        public string state="IN";
        public UnityEngine.GameObject multiply;
        public VALVIVEXMenuItem cgmm;
        public VALVIVEXSprite valvivexSprite;
        public override void Start()
        {
                base.Start();
                ChangePic();
        }

        public override void OnHit()
        {
                if(state=="IN")
                {
                        iTween.MoveTo(moveGroup,new Hashtable { {"x", 0.53f}, {"time", 1} });
                        // SwitchMultiply runs before state changes, so here it still sees IN and
                        // shows multiply as the group moves out; the else branch hides it.
                        SwitchMultiply();
                        state="OUT";
                        cgmm.normalSprite.displayFrame("menu_hide_0000.png");
                        cgmm.selectedSprite.displayFrame("menu_hide_0001.png");
                        valvivexSprite.displayFrame("menu_hide_0001.png");
                }
                else
                {
                        iTween.MoveTo(moveGroup,new Hashtable { {"x", -1.7f}, {"time", 1} });
                        SwitchMultiply();
                        state="IN";
                        cgmm.normalSprite.displayFrame("menu_show_0000.png");
                        cgmm.selectedSprite.displayFrame("menu_show_0001.png");
                        valvivexSprite.displayFrame("menu_show_0001.png");
                }
        }

        public virtual void SwitchMultiply()
        {
                if(state=="IN")
                {
                        multiply.active=true;
                }
                else
                {
                        multiply.active=false;
                }
        }
}
