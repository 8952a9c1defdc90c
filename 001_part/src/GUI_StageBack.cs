/*
 * Back button that runs the base scene change and also destroys the BGMPlayer object if one
 * exists.
 */
using UnityEngine;

  [System.Serializable]
public class GUI_StageBack : GUI_Button
{
        public override void OnTouch()
        {
                base.OnTouch();
                UnityEngine.GameObject bgm=GameObject.Find("BGMPlayer");
                if(bgm!=null)
                {
                        Destroy(bgm);
                }
        }
}
