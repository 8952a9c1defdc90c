/*
 * Turns a GUITexture's pixel inset, authored as fractions, into pixels once at start, using
 * SceneManager's resolution.
 */
using UnityEngine;

  [System.Serializable]
public class GuiResize : UnityEngine.MonoBehaviour
{
        public bool lockScaleRatio=true;
        private UnityEngine.Rect defaultRect;
        private UnityEngine.GUITexture gui;
        public virtual void Start()
        {
                gui=gameObject.guiTexture;
                float windowW=SceneManager.resolutionX;
                float windowH=SceneManager.resolutionY;
                defaultRect=gui.pixelInset;
                defaultRect.width*=windowW;
                // With lockScaleRatio the height is scaled by the width too, which keeps the
                // aspect ratio; for example, an inset of 0.1 by 0.1 at width 960 becomes 96 by 96
                // pixels.
                if(lockScaleRatio)
                {
                        defaultRect.height*=windowW;
                }
                else
                {
                        defaultRect.height*=windowH;
                }
                defaultRect.y=windowH*gui.pixelInset.y;
                defaultRect.x=windowW*gui.pixelInset.x;
                gui.pixelInset=defaultRect;
        }
}
