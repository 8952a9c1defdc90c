/*
 * Makes a sprite act as a button that posts named notifications through
 * VALVIVEXNotificationCenter, one on press and one on release. Each frame while active, it
 * raycasts the mouse or a touch against a collider and swaps the normal and selected sprites to
 * show hover or press. Once any touch is seen, touch handling replaces the mouse for every item.
 * Static fields in VALVIVEXMenu let only one finger hold any item at a time.
 */
using UnityEngine;

public class VALVIVEXMenuItem : MonoBehaviour {
	
	public int		menuTag		= -1;
	public string	onClickNotification;
	public string	onReleaseNotification;
	public VALVIVEXSprite normalSprite;
	public VALVIVEXSprite selectedSprite;
	public Camera cam;
	public string camName;
	/// <summary>
	/// When left empty, this is filled in Start or OnEnable with a 1 by 1 trigger box on the normal
	/// sprite's object, so the sprite's transform scale stretches it to the frame's size.
	/// </summary>
	[HideInInspector]
	public BoxCollider collider;
	public bool useGameObjectCollider;
	
	public bool		buttonActive	= true;

	/// <summary>
	/// Mouse hover state: true while the pointer was over the collider in the last check.
	/// </summary>
	private bool	selecting;
	/// <summary>
	/// True while this item tracks the finger stored in touchedFingerId.
	/// </summary>
	private bool	touched;
	private int		touchedFingerId = -1;
	private Collider useCollider;

	// Use this for initialization
	void Start () {
		if(!buttonActive){
			DeactivateButton(); 
		}
		
		// A camera with the given name that is found later in the list overrides the Cam_gui
		// fallback set on earlier misses.
		if(camName != string.Empty){
			foreach(Camera cam in Camera.allCameras){
				if(cam.name == camName){
					this.cam = cam;
					break;
				}
				this.cam = GameObject.Find("Cam_gui").GetComponent<Camera>();
			}			
		}else{
			this.cam = GameObject.Find("Cam_gui").GetComponent<Camera>();
		}
		if(normalSprite != null && collider == null){
			if(Application.isPlaying){
				collider			= normalSprite.gameObject.AddComponent("BoxCollider") as BoxCollider;
				collider.size		= new Vector3(1f, 1f, 0);
				collider.isTrigger	= true;
			}
			normalSprite.visible	= true;
		}
		if(selectedSprite != null){
			selectedSprite.visible = false;
		}
		selecting = false;
	}
	
	/// <summary>
	/// The null check stops a second box from being added when the item is enabled again.
	/// </summary>
	void OnEnable(){
		if(normalSprite != null && collider == null){
			collider			= normalSprite.gameObject.AddComponent("BoxCollider") as BoxCollider;
			collider.size		= new Vector3(1f, 1f, 0);
			collider.isTrigger	= true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(buttonActive){
			TouchEvent();
		}
	}
		
	private void TouchEvent(){
		if(normalSprite != null && normalSprite.collider != null){
			// touchEnabled is static, so the first frame with any touch switches all items from
			// mouse to touch handling.
			if(!VALVIVEXMenu.touchEnabled &&(Input.touchCount> 0)){
				VALVIVEXMenu.touchEnabled	= true;
			}
			if(VALVIVEXMenu.touchEnabled){
				if(!touched){
					// Only Began touches can start tracking, and the loop stops at the first one
					// that lands on this item.
					foreach(Touch tch in Input.touches){
						if(tch.phase == TouchPhase.Began){
							if(onTouchBegan(tch)){
								touched  = true;
								touchedFingerId = tch.fingerId;
								break;// one finger only
							}
						}
					}
				}else{
					// Only the tracked finger is examined; Ended and Canceled both free this item
					// for a new touch.
					foreach(Touch tch in Input.touches){
						if(touchedFingerId == tch.fingerId){
							if(tch.phase == TouchPhase.Moved){
								onTouchMoved(tch);
							}
							if(tch.phase == TouchPhase.Ended){
								onTouchEnded(tch);
								touched			= false;
								touchedFingerId = -1;
							}
							if(tch.phase == TouchPhase.Canceled){
								onTouchCanceled(tch);
								touched			= false;
								touchedFingerId = -1;
							}
							break;
						}
					}
				}
			}else{
				// selecting still holds last frame's hover here, so a mouse-up posts the release
				// only if the pointer was over the item before this frame's raycast.
				if(selecting && Input.GetMouseButtonUp(0)){
					notifyOnRelease();
				}
				useCollider = GetCollider();
				RaycastHit hitResult;
				if(useCollider.Raycast (cam.ScreenPointToRay(Input.mousePosition), out hitResult, 2500.0f)) {
					// on
					if(!selecting){
						selecting = true;
						if(selectedSprite != null){
							normalSprite.visible = false;
							selectedSprite.visible = true;							
						}
					}
					
					// The click is posted on mouse-down only while the pointer is over the
					// collider in that same frame.
					if(Input.GetMouseButtonDown(0)){
						notifyOnClick();
					}
				} else if(selecting){
					// out
					selecting = false;
					if(selectedSprite != null){
						normalSprite.visible = true;
						selectedSprite.visible = false;							
					}
				}
			}
		}
	}
	
	private bool onTouchBegan(Touch touch){
		// While any item, this one included, holds a finger, a new touch is ignored even if it
		// hits.
		if(VALVIVEXMenu.touchFingerId != -1)return false; // prevent multi-touch
		useCollider = GetCollider();
		RaycastHit hitResult;
		if(useCollider.Raycast (cam.ScreenPointToRay(touch.position), out hitResult, 2500.0f)) {
			if(selectedSprite != null){
				normalSprite.visible = false;
				selectedSprite.visible = true;							
			}
			// These statics mark the hold until onTouchEnded, onTouchCanceled or setOnBackButt
			// resets them; the click is posted at touch-down.
			VALVIVEXMenu.selectingMenuItem	= this;
			VALVIVEXMenu.touchFingerId		= touch.fingerId;
			notifyOnClick();
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Sliding off unhighlights and clears selectingMenuItem, and sliding back on restores both,
	/// while the finger stays owned the whole time.
	/// </summary>
	private void onTouchMoved(Touch touch){
		useCollider = GetCollider();
		RaycastHit hitResult;
		if(useCollider.Raycast (cam.ScreenPointToRay(touch.position), out hitResult, 2500.0f)) {
			if(selectedSprite != null){
				normalSprite.visible = false;
				selectedSprite.visible = true;							
			}
			VALVIVEXMenu.selectingMenuItem	= this;
		}else{
			if(selectedSprite != null){
				normalSprite.visible = true;
				selectedSprite.visible = false;							
			}
			VALVIVEXMenu.selectingMenuItem	= null;
		}	
	}
	/// <summary>
	/// The release is posted only if the finger lifts over the collider; the shared hold is cleared
	/// either way.
	/// </summary>
	private void onTouchEnded(Touch touch){
		useCollider = GetCollider();
		RaycastHit hitResult;
		if(useCollider.Raycast (cam.ScreenPointToRay(touch.position), out hitResult, 2500.0f)) {
			notifyOnRelease();
		}
		if(selectedSprite != null){
			normalSprite.visible = true;
			selectedSprite.visible = false;							
		}
		VALVIVEXMenu.touchFingerId		= -1;
		VALVIVEXMenu.selectingMenuItem	= null;
	}
	
	/// <summary>
	/// Unlike the Ended case, a cancelled touch posts the release wherever the finger is.
	/// </summary>
	private void onTouchCanceled(Touch touch){
		if(selectedSprite != null){
			normalSprite.visible = true;
			selectedSprite.visible = false;							
		}
		notifyOnRelease();
		VALVIVEXMenu.touchFingerId		= -1;
		VALVIVEXMenu.selectingMenuItem	= null;
	}
	/// <summary>
	/// A null or empty name posts nothing; the item itself travels as the sender.
	/// </summary>
	private void notifyOnClick(){
		if(onClickNotification != null && onClickNotification.Length > 0){
			VALVIVEXNotificationCenter.sharedNotificationCenter().postNotification(onClickNotification,this);
		}
	}
	
	public void notifyOnRelease(){
		if(onReleaseNotification != null && onReleaseNotification.Length > 0){
			VALVIVEXNotificationCenter.sharedNotificationCenter().postNotification(onReleaseNotification,this);
		}
	}
	
	void OnDestroy(){
	}
	
	/// <summary>
	/// Alpha is written into the sprite's color field, and VALVIVEXSprite's LateUpdate sees the
	/// change and rewrites the mesh colors.
	/// </summary>
	public void ActivateButton() 
	{
		buttonActive = true;

		// An item without a selected sprite dims or lights its normal one alone.
		normalSprite.color.a = 1.0f;
		if(selectedSprite != null)
			selectedSprite.color.a = 1.0f;
	}
	
	/// <summary>
	/// Clears buttonActive so Update skips input, and halves the alpha; Start calls this when
	/// buttonActive was false in the inspector.
	/// </summary>
	public void DeactivateButton() 
	{
		buttonActive = false;

		normalSprite.color.a = 0.5f;
		if(selectedSprite != null)
			selectedSprite.color.a = 0.5f;
	}

	/// <summary>
	/// useGameObjectCollider picks the item's own collider over the normal sprite's; if that
	/// collider is missing, it logs and returns null.
	/// </summary>
	Collider GetCollider(){
		if(useGameObjectCollider){
			if(gameObject.collider != null){
				return gameObject.collider;
			}else{
				Debug.LogError("ERROR : no collider in menuitem game object");
				return null;
			}
		}else{
			return normalSprite.collider;
		}
	}
	/// <summary>
	/// Resets the highlight and frees the shared touch hold without posting any notification.
	/// </summary>
	public void setOnBackButt(){
		if(selectedSprite != null){
			normalSprite.visible = true;
			selectedSprite.visible = false;							
		}
		VALVIVEXMenu.touchFingerId		= -1;
		VALVIVEXMenu.selectingMenuItem	= null;
	}
}
