/*
 * Drives a vertically scrolling store list. Touches that begin on the borderCheck collider drag
 * obj up and down, a quick release leaves it sliding at a decaying speed, and once obj leaves the
 * range minY to maxY it eases back inside. The coin and cash totals are kept here as static fields
 * that the money bar reads. Update runs ScrollTouch first, then either the bounce-back or the
 * slide, with bounce-back taking priority.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public static int coin = 1564564;
	public static int cash = 40;
    public Camera cam;
    public GameObject borderCheck;
    public GameObject obj;
    protected RaycastHit hit;
    protected bool fingerMove = false;
    protected float scrollVelocity;
    public float dragForce = 1.0f;
    public float slidePower = 1.0f;
    public float slideFriction = 0.001f;
    public bool isOverrideSlideVelocity;
    public float overrideSlideVelocity = 10.0f;
    public float swipeCheck = 0.5f;
    public float hSwipeCheck = 1.0f;
    protected bool slideScroll;
    public float hSlideSpeed = 0.05f;
    public int hPosition;
    public int hPositionMin;
    public int hPostionMax = 3;
    public float hItemSize = 1.0f;
    protected float hScrollVelocity;
    protected bool hSlideScroll;
    protected bool hSlideBack;
    public float minY = -10.0f;
    public float maxY = 10.0f;
    protected bool yBump;
    protected float vslide;
    protected float hslide;
    protected bool lockY;
    protected bool allowTouch;
    public int itemRow;
    public void Start()
	{ 
	// The upper bound grows with the row count: 5 rows give maxY = 1.5, while minY keeps its
	// inspector value.
	maxY=0.3f*itemRow;
	
	}
    

    public void Update(){
    ScrollTouch();
        if(yBump)
            YBump();
        else if(slideScroll)
            SlideScroll();
       
    }


    public void SlideScroll()
	{  
		// The speed moves toward zero by slideFriction each frame. A speed of 0.01 with friction
		// 0.001 stops after about 10 frames, and the slide then ends.
		if(scrollVelocity < 0){
			obj.gameObject.transform.Translate(new Vector3(0,scrollVelocity,0));
            scrollVelocity+=slideFriction;        
            if(scrollVelocity>=0){
                scrollVelocity=0;
                slideScroll=false;
                Debug.Log("finish down scroll");
            }

		}else if(scrollVelocity > 0){
			obj.gameObject.transform.Translate(new Vector3(0,scrollVelocity,0));
            scrollVelocity-=slideFriction;
            if(scrollVelocity<=0){
                scrollVelocity=0;
                slideScroll=false;
                Debug.Log("finish up scroll");
            }
        }
        
        // Leaving the range during a slide stops the slide and hands control to YBump.
        if(obj.gameObject.transform.position.y>maxY ||obj.gameObject.transform.position.y<minY)
        {
            
            Debug.Log("Bump");
            yBump=true;
            slideScroll=false;
            
        }
	}
    /// <summary>
    /// Moves obj 0.05 per frame back toward the bound it crossed, and ends the bump once obj is
    /// inside. For example, y = 1.62 with maxY 1.5 takes three frames: 1.57, 1.52, 1.47.
    /// </summary>
    public void YBump()
    {
         if(obj.gameObject.transform.position.y>maxY){
            obj.gameObject.transform.Translate(new Vector3(0,-0.05f,0));
            if(obj.gameObject.transform.position.y<maxY)
                yBump=false;    
         
         }else if(obj.gameObject.transform.position.y<minY)
         {
             obj.gameObject.transform.Translate(new Vector3(0,0.05f,0));
            if(obj.gameObject.transform.position.y>minY)
                yBump=false;
              
         
         }
        
        
    }
    public void CheckYBump()
    {
         if(obj.gameObject.transform.position.y>maxY ||obj.gameObject.transform.position.y<minY)
        {
            
            Debug.Log("Bump");
            yBump=true;
            slideScroll=false;
            
        }
        
        
    }
    public void ScrollTouch(){ 

        if(Input.touchCount > 0){ 

            for(int i  = 0 ; i < Input.touchCount;i++){

                    Touch touch =Input.GetTouch(i);
                    if(touch.phase==TouchPhase.Began ){
                           
                        // A touch only counts as a scroll when it begins on borderCheck, tested
                        // with a camera ray of up to 2500 units. Starting such a touch halts any
                        // running slide.
                        if(borderCheck.collider.Raycast(cam.ScreenPointToRay(touch.position),out hit,2500)){
                                allowTouch=true;
                                if(allowTouch){ 
                                    if(slideScroll){
                                        slideScroll=false;
                                        scrollVelocity=0;
                                    }
                            lockY=false;
                                }
                                
                        
                        }
                    }else if(touch.phase==TouchPhase.Moved){
                              if(allowTouch){ 
                                fingerMove=true;  
                                 // The drag follows the finger's vertical change scaled by
                                 // dragForce. The same change scaled by slidePower becomes the
                                 // speed that a release carries on with.
                                 float gap = touch.deltaPosition.y * dragForce;
                            
                                 obj.gameObject.transform.Translate (new Vector3(0,gap, 0));
                                 scrollVelocity = touch.deltaPosition.y*slidePower;
                                 
                                 vslide=touch.deltaPosition.y;
                              }
                     
                    }else if(touch.phase==TouchPhase.Ended){
                        // On release the bounds are checked first, so a list already out of range
                        // bounces back instead of sliding. Otherwise a last vertical delta above
                        // swipeCheck starts the slide.
                        if(!lockY){
                            CheckYBump();
                        if(Mathf.Abs(vslide)>swipeCheck&& !yBump)
                        slideScroll=true;
                    }
                        lockY=false;
                     fingerMove=false;
                     allowTouch=false;
                    }else if(touch.phase==TouchPhase.Canceled){
                        if(!lockY){
                            CheckYBump();
                        if(Mathf.Abs(vslide)>swipeCheck&& !yBump)
                        slideScroll=true;
                    }
                        lockY=false;
                     fingerMove=false;
                     allowTouch=false;
                    
                    }
            
            
            }



        }
     
     

    }





}
