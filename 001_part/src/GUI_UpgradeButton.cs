/*
 * Upgrade button with three handlers. Only CannonRadius changes state: it raises level by one, up
 * to 5, and shows it in txtLevel as "level/5". The other two handlers only log.
 */
using UnityEngine;

  [System.Serializable]
public class GUI_UpgradeButton : VALVIVEXButton
{
        public int upgradeId;
        public UnityEngine.TextMesh txtLevel;
        public int level=1;
        public virtual void CannonRadius()
        {
                Debug.Log("hit radius button");
                if(level<5)
                {
                        level++;
                        txtLevel.text=level+"/5";
                }
        }

        public virtual void CannonPower()
        {
                Debug.Log("hit ppower btn");
        }

        public virtual void CannonDuration()
        {
                Debug.Log("hit duration button");
        }
}
