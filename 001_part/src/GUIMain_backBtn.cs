/*
 * Back button for a two-level menu. At level 0, when no move is in progress, it has iTween slide
 * moveObject back to y 0 over one second, and half a second later it hides the store, credit and
 * ball-upgrade groups. At level 1 it slides frameGroup back to x 0 and drops to level 0. It then
 * sets moving for one second, so a quick second tap cannot start the level-0 close straight away.
 */
using System.Collections;
using UnityEngine;

  [System.Serializable]
public class GUIMain_backBtn : GUI_Button
{
        public UnityEngine.Transform moveObject;
        public float moveSpeed=0.02f;
        private bool move;
        public UnityEngine.GameObject grpStore;
        public UnityEngine.GameObject grpCredit;
        public UnityEngine.GameObject grpBallUpgrade;
        public UnityEngine.GameObject frameGroup;
        /// <summary>
        /// Set from outside this class; OnTouch only reads it and lowers it from 1 to 0.
        /// </summary>
        public int level;
        public bool moving;
        public override void OnTouch()
        {
                if((level==0)&&(!moving))
                {
                        iTween.MoveTo(moveObject.gameObject, new Hashtable { {"y", 0}, {"time", 1} });
                        // The groups are hidden after 0.5 s, while the one-second slide is still
                        // under way.
                        StartCoroutine(ResetMenu(0.5f));
                }
                else if(level==1)
                {
                        iTween.MoveTo(frameGroup.gameObject, new Hashtable { {"x", 0}, {"time", 1} });
                        level=0;
                        StartCoroutine(MoveCheck());
                }
        }

        public virtual IEnumerator MoveCheck()
        {
                moving=true;
                yield return new UnityEngine.WaitForSeconds(1);
                moving=false;
        }

        public virtual IEnumerator ResetMenu(float time)
        {
                yield return new UnityEngine.WaitForSeconds(time);
                grpStore.SetActiveRecursively(false);
                grpCredit.SetActiveRecursively(false);
                grpBallUpgrade.SetActiveRecursively(false);
        }

        public override void Update()
        {
                base.Update();
        }
}
