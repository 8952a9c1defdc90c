/*
 * Turns a GUIText pixel offset given as fractions of SceneManager's resolution into pixels, then
 * picks a font by screen width.
 */
using UnityEngine;

  [System.Serializable]
public class GuiTextResize : UnityEngine.MonoBehaviour
{
        private UnityEngine.Vector2 defaultPos;
        private UnityEngine.GUIText gui;
        public UnityEngine.Font fontIphone;
        public UnityEngine.Font fontIphone4;
        public UnityEngine.Font fontIpad;
        public virtual void Start()
        {
                gui=gameObject.guiText;
                float windowW=SceneManager.resolutionX;
                float windowH=SceneManager.resolutionY;
                defaultPos=gui.pixelOffset;
                // For example, an offset of (0.5, 0.1) at 640 by 960 becomes (320, 96) pixels.
                defaultPos.x=windowW*gui.pixelOffset.x;
                defaultPos.y=windowH*gui.pixelOffset.y;
                gui.pixelOffset=defaultPos;
                // Integer division: widths 320 to 639 select fontIphone, 640 to 767 fontIphone4
                // and 768 to 1535 fontIpad; any other width keeps the current font.
                if((Screen.width/320)==1)
                {
                        // The font is set through the guiText property, which is the same GUIText
                        // cached in gui.
                        guiText.font=fontIphone;
                }
                else if((Screen.width/640)==1&&Screen.width<768)
                {
                        guiText.font=fontIphone4;
                }
                else if((Screen.width/768)==1)
                {
                        guiText.font=fontIpad;
                }
        }
}
