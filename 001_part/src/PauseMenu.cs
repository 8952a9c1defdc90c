/*
 * Animates the pause overlay through a string state machine that advances once per Update. Init
 * resets the header, backdrop and three buttons and enters MOVEIN, which grows the backdrop while
 * lowering the header. NORMAL then scales the buttons in one after another. MoveOut starts
 * MOVEOUT, which shrinks the buttons in staggered order. MOVEOUT2 then shrinks the backdrop and
 * raises the header, clears Control.pause, restores timeScale 1 and deactivates the menu.
 */
using UnityEngine;

  [System.Serializable]
public class PauseMenu : UnityEngine.MonoBehaviour
{
        /// <summary>
        /// Update handles MOVEIN, NORMAL, MOVEOUT and MOVEOUT2; for any other string it does
        /// nothing.
        /// </summary>
        public string state="NORMAL";
        public VALVIVEXSprite pauseBack;
        public GameObject pauseHeader;
        public GameObject resumeBtn;
        public GameObject restartBtn;
        public GameObject menuBtn;
        private int count;
        public virtual void Update()
        {
                // Every step is a fixed amount per frame with no Time.deltaTime, so the animation
                // runs at the same pace whatever Time.timeScale is.
                switch(state)
                {
                        case "MOVEIN":

                                // Example from Init: the backdrop grows by 0.0005 per frame from
                                // 0, so about 11 frames reach 0.0055, while the header drops 0.25
                                // per frame in world space. The else branch then snaps the scale
                                // and sets the header's local y to 2.
                                if(pauseBack.scaleX<0.0055f)
                                {
                                        pauseBack.scaleX+=0.0005f;
                                        pauseBack.scaleY+=0.0005f;
                                        float newYm=pauseHeader.transform.position.y-0.25f;
                                        UnityEngine.Vector3 v=pauseHeader.transform.position;
                                        v.y=newYm;
                                        pauseHeader.transform.position=v;
                                }
                                else
                                {
                                        pauseBack.scaleX=0.0055f;
                                        pauseBack.scaleY=0.0055f;
                                        float newY=2;
                                        UnityEngine.Vector3 v=pauseHeader.transform.localPosition;
                                        v.y=newY;
                                        pauseHeader.transform.localPosition=v;
                                        state="NORMAL";
                                }
                                break;
                        
                        // count is still 0 from Init here, so resume scales from the first NORMAL
                        // frame, restart from the sixth and menu from the eleventh; count keeps
                        // rising while the menu stays open.
                        case "NORMAL":

                                count++;
                                // ScaleIn adds 0.3 while x is below 0.9, so from 0.0001 a button
                                // takes three calls (0.3001, 0.6001, 0.9001) and then stops.
                                ScaleIn(resumeBtn);
                                if(count>5)
                                {
                                        ScaleIn(restartBtn);
                                }
                                if(count>10)
                                {
                                        ScaleIn(menuBtn);
                                }
                                break;
                        
                        // MoveOut resets count, so resume shrinks from the first frame, restart
                        // from the second and menu from the third.
                        case "MOVEOUT":
                                count++;
                                ScaleOut(resumeBtn);
                                if(count>1)
                                {
                                        ScaleOut(restartBtn);
                                }
                                if(count>2)
                                {
                                        ScaleOut(menuBtn);
                                }
                                // On the fifth frame the menu button has had three ScaleOut calls,
                                // exactly enough to take about 0.9 down to the 0.0001 floor, so
                                // all buttons are hidden before MOVEOUT2.
                                if(count>4)
                                {
                                        state="MOVEOUT2";
                                }
                                break;
                        
                        case "MOVEOUT2":

                                if(pauseBack.scaleX>0)
                                {
                                        pauseBack.scaleX-=0.0005f;
                                        pauseBack.scaleY-=0.0005f;
                                        float newY=pauseHeader.transform.position.y+0.25f;
                                        UnityEngine.Vector3 v=pauseHeader.transform.position;
                                        v.y=newY;
                                        pauseHeader.transform.position=v;
                                }
                                else
                                {
                                        pauseBack.scaleX=0;
                                        pauseBack.scaleY=0;
                                        float newY=5;
                                        UnityEngine.Vector3 v=pauseHeader.transform.localPosition;
                                        v.y=newY;
                                        pauseHeader.transform.localPosition=v;
                                        count=0;
                                        // Unpausing happens only here, after the close animation
                                        // has finished.
                                        Control.pause=false;
                                        Time.timeScale=1;
                                        // If the menu is reactivated without Init, state is still
                                        // MOVEOUT2 and the backdrop is at 0, so the next Update
                                        // hides it again.
                                        gameObject.SetActiveRecursively(false);
                                }
                                break;
                }
        }

        public virtual void MoveIn()
        {
                state="MOVEIN";
        }

        public virtual void MoveOut()
        {
                state="MOVEOUT";
                count=0;
        }

        /// <summary>
        /// Puts everything in its hidden start state (header at world y 5, backdrop scale 0,
        /// buttons at 0.0001) and then begins MOVEIN.
        /// </summary>
        public virtual void Init()
        {
                float newY=5;
                UnityEngine.Vector3 v=pauseHeader.transform.position;
                v.y=newY;
                pauseHeader.transform.position=v;
                pauseBack.scaleX=0;
                pauseBack.scaleY=0;
                ResetScale(restartBtn);
                ResetScale(resumeBtn);
                ResetScale(menuBtn);
                state="MOVEIN";
                count=0;
        }

        public virtual void ScaleIn(GameObject sp)
        {
                if(sp.transform.localScale.x<0.9f)
                {
                        float newX=sp.transform.localScale.x+0.3f;
                        UnityEngine.Vector3 v=sp.transform.localScale;
                        v.x=newX;
                        sp.transform.localScale=v;
                        float newY=sp.transform.localScale.y+0.3f;
                        v=sp.transform.localScale;
                        v.y=newY;
                        sp.transform.localScale=v;
                        Debug.Log("scale in");
                }
        }

        public virtual void ScaleOut(GameObject sp)
        {
                if(sp.transform.localScale.x>0)
                {
                        float newX=sp.transform.localScale.x-0.3f;
                        UnityEngine.Vector3 v=sp.transform.localScale;
                        v.x=newX;
                        sp.transform.localScale=v;
                        // Each axis is clamped into 0.0001..1 after the subtraction. Because that
                        // floor is above 0, the guard stays true, and later calls keep landing on
                        // 0.0001.
                        newX=Mathf.Clamp(sp.transform.localScale.x,0.0001f,1);
                        v=sp.transform.localScale;
                        v.x=newX;
                        sp.transform.localScale=v;
                        float newY=sp.transform.localScale.y-0.3f;
                        v=sp.transform.localScale;
                        v.y=newY;
                        sp.transform.localScale=v;
                        newY=Mathf.Clamp(sp.transform.localScale.y,0.0001f,1);
                        v=sp.transform.localScale;
                        v.y=newY;
                        sp.transform.localScale=v;
                }
        }

        public virtual void ResetScale(GameObject sp)
        {
                float newX=0.0001f;
                UnityEngine.Vector3 v=sp.transform.localScale;
                v.x=newX;
                sp.transform.localScale=v;
                float newY=0.0001f;
                v=sp.transform.localScale;
                v.y=newY;
                sp.transform.localScale=v;
        }
}
