/*
 * Fades a mesh renderer's material alpha in or out a little each frame. When the object is enabled
 * with mRender set, the alpha is zeroed and a fade-in towards 0.6 starts. FadeIn and FadeOut only
 * record the start alpha, the target and the rate in shared fields, and Update then steps the
 * alpha through ManualFade until the target is reached. Disabling stops any fade, so each
 * re-enable starts again from zero.
 */
using UnityEngine;

[System.Serializable]
public class BGMultiply : MonoBehaviour
{
    FADE fadeType;
    
    public MeshRenderer mRender;

    public bool move = false;
    public bool scale = true;
    bool fading = true;
    
    /// <summary>
    /// speed is a rate in alpha per second, not a duration: with speed 1, a fade from 0 to 0.6
    /// takes about 0.6 seconds.
    /// </summary>
    protected float from, to, speed;
    bool init = false;

    public BGMultiply(){
    }
	
    //-------------------------------------------------------
    public new void Awake()
    {
    }
    
    public new void Update()
    {
        if (mRender)
            // manual fade only works with mesh renderers
            ManualFade();
    }

    public new void OnEnable()
    {
        // Without a renderer there is nothing to fade, and Update skips ManualFade for the same
        // reason.
        if (mRender != null)
        {
            Init();
            init = true;
        }
    }

    public new void OnDisable()
    {
        init = false;
        fading = false;
    }
    #region FADE IN / FADE OUT
    
    public virtual void FadeIn()
    {
        FadeIn(0f, 0.6f, 1f);

    }

    public virtual void FadeIn( float _from, float _to, float _time )
    {
        fading = true;
        fadeType = FADE.IN;
        Color c = mRender.material.color;
        c.a = _from;
        mRender.material.color = c;
        to = _to;
        speed = _time;

              
    }
    
    public virtual void FadeInComplete (){}

    public virtual void Init()
    {

        Color c = mRender.material.color;
        c.a = 0;
        mRender.material.color = c;

        FadeIn(0f, 0.6f, 1f);
    }


    public virtual void FadeOut()
    {
        // Starts from the current alpha, so a fade-out begun partway through a fade-in does not
        // jump.
        FadeOut(mRender.material.color.a, 1f);
    }

    public virtual void FadeOut( float _from, float _time )
    {
        fading = true;
        fadeType = FADE.OUT;
        Color c = mRender.material.color;
        c.a = _from;
        mRender.material.color = c;
        to = 0;
        speed = _time;

    }
    public virtual void FadeOutComplete ()
    {
        gameObject.active = false;
    }

    private void Fade(float input)  // common fade method
    {
        Color c = gameObject.renderer.material.color;
        c.a = input;
        gameObject.renderer.material.color = c;
    }
    
    
    public virtual void ManualFade() // MeshRenerer's (BG) fade
    {
           if (fading)
            {

                // The target is checked before each step, so the last step can carry the alpha
                // past to; fading then stops on the following frame.
                if(fadeType == FADE.IN)
                    if (mRender.material.color.a < to)
                        if ( Time.timeScale > 0)
                            {
                                Color c1 = mRender.material.color;
                                c1.a = mRender.material.color.a + Time.deltaTime * speed;
                                mRender.material.color = c1;
                            }
                        else
                            {
                                // With timeScale at 0, deltaTime adds nothing, so a fixed step of
                                // speed × 0.06 per frame is used instead; at speed 1 the alpha
                                // goes from 0 to 0.6 in ten frames.
                                Color c2 = mRender.material.color;
                                c2.a = mRender.material.color.a + speed * 0.06f;
                                mRender.material.color = c2;
                            }
                    else
                        fading = false;
                else if( fadeType == FADE.OUT )
                    if (mRender.material.color.a > to)
                        if( Time.timeScale > 0 )
                            {
                                Color c3 = mRender.material.color;
                                c3.a = mRender.material.color.a - Time.deltaTime * speed;
                                mRender.material.color = c3;
                            }
                        else
                            {
                                Color c4 = mRender.material.color;
                                c4.a = mRender.material.color.a - speed * 0.06f;
                                mRender.material.color = c4;
                            }
                    else
                        fading = false;
            }

    }
    #endregion
}
