using UnityEngine;
 
[ExecuteInEditMode]
public class VALVIVEXSpriteAsyn : VALVIVEXSprite {
	public string		urlString=string.Empty;
	private Material	tempMaterial;
	private Material	loadMaterial;
	void Start () {
		
		loadMaterial = new Material(Shader.Find ("Mobile/Particles/Alpha Blended"));
		// Keeps this component across scene loads so the pending download can finish.
		DontDestroyOnLoad(this);
		
		if( inspectorFramename != null && inspectorFramename.Length > 0){
			displayFrame(inspectorFramename);
			// Remembers the placeholder material to restore before each new URL.
			tempMaterial = materialNow;
		}
		
		// A URL already registered as a frame name is shown directly without a download.
		if(VALVIVEXSpriteFrameCache.sharedSpriteFrameCache().getSpriteFrame(urlString) != null){
			displayFrame(urlString);
		}else{
			setURL(urlString);
		}
	}
	
	public  void  setURL (string urlString  ){
		this.urlString = urlString;
		materialNow = tempMaterial;
		renderer.material = materialNow;
		
		// Reverts to the placeholder frame, if there is one, while the new image loads.
		if( inspectorFramename != null && inspectorFramename.Length > 0)
			displayFrame(inspectorFramename);
		
		if(VALVIVEXSpriteFrameCache.sharedSpriteFrameCache().getSpriteFrame(urlString) != null){
			displayFrame(urlString);
		}else if(urlString != null && urlString != string.Empty){
			CGMHTTPRequest req	= CGMHTTPRequest.requestWithURL(urlString);
			// An older request still in flight that finishes after a newer URL was set is dropped,
			// so it cannot overwrite the newer image.
			req.finishPictureDelegate = delegate(Texture2D tex2D) {
				if(this.urlString != urlString)
					return;
				if(tex2D == null){
					Debug.Log ("null");
				}else{
					Debug.Log("response Pic");
					loadMaterial.mainTexture = tex2D;
					materialNow = loadMaterial;
					// Full-texture UVs replace the frame's atlas UVs for the downloaded picture.
					Vector2[] uvs = { 	new Vector2(0,1),
								new Vector2(1,1),
								new Vector2(1,0),
								new Vector2(0,0)
						};
					mesh.uv = uvs;
					renderer.material = materialNow;
				}
			};
			req.Send();
			
		}
	}
}
