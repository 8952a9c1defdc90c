/*
 * Draws a quad mesh for a frame from VALVIVEXSpriteFrameCache and runs actions on the sprite.
 * Awake builds the mesh from inspector values, and displayFrame sets the material, vertices and
 * UVs. LateUpdate pushes changed scale, visibility and color to the transform, renderer and vertex
 * colors, comparing each against its last-applied copy. ExecuteInEditMode lets Awake and Start
 * show the frame in the editor too.
 */
using UnityEngine;
using System.Collections.Generic;
 
[ExecuteInEditMode]
public class VALVIVEXSprite : MonoBehaviour {
	public string inspectorFramename;
	
	public VALVIVEXSpriteFrame currentFrame;
	
	MeshFilter mf;
	public Material		materialNow;
	
	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public Mesh	mesh;
	
	/// <summary>
	/// Inspector fields seed color, scaleX, scaleY and visible once in Awake; later edits to them
	/// are not read.
	/// </summary>
	public Color inspectorColor;
	public Color color;
	/// <summary>
	/// The last color applied; LateUpdate compares color against it to decide whether to rewrite
	/// the vertex colors.
	/// </summary>
	private Color lastColor;
	
	public float inspectorScaleX= 1;
	public float inspectorScaleY= 1;
	
	[HideInInspector]
	public float scaleX = 1;
	[HideInInspector]
	public float scaleY = 1;
	/// <summary>
	/// Because these start at 1, LateUpdate leaves localScale alone until scaleX or scaleY differs
	/// from 1.
	/// </summary>
	private float lastScaleX = 1;
	private float lastScaleY = 1;
	
	public float ScaleX{
		get{ return scaleX;}
		set{scaleX = value;}
	}
	public float ScaleY{
		get{ return scaleY;}
		set{scaleY = value;}
	}
	
	public Vector3 position{
		get{ 
			return myTransform.localPosition;
		}
		set{
			myTransform.localPosition = value;
		}
	}		
	
	/// <summary>
	/// Writes only the alpha; LateUpdate applies it to the mesh.
	/// </summary>
	public float opacity{
		get{ 
			return color.a;
		}
		set{
			color.a = value;
		}
	}
	
	List<VALVIVEXAction>	actions= new List<VALVIVEXAction>();
	
	public bool inspectorVisible=true;
	[HideInInspector]
	public bool visible=true;
	private bool lastVisible=true;
	
	Color[] colors = new Color[4];
	
	void Awake () {
		scaleX = inspectorScaleX;
		scaleY = inspectorScaleY;
		visible = inspectorVisible;
		myTransform = transform;
		
		lastColor = color = inspectorColor;
		mesh = new Mesh();
		mesh.MarkDynamic();
		mesh.name = "VALVIVEXSpriteMesh";
		
		// All four corners start at the origin, so nothing is visible until displayFrame writes a
		// frame's vertices.
		Vector3[] vertices =	{	new Vector3(0,0,0), 
								new Vector3(0,0,0), 
								new Vector3(0,0,0), 
								new Vector3(0,0,0) 
							};
		Vector2[] uvs = { 	new Vector2(0,1),
							new Vector2(1,1),
							new Vector2(1,0),
							new Vector2(0,0)
						};
		
		colors = new Color[]{color,color,color,color};
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.colors = colors;
		mesh.triangles = VALVIVEXSpriteFrame.triangles;
		
		mesh.RecalculateBounds();
		
		// A MeshFilter on the same GameObject is required; without one, the next line throws.
		mf = GetComponent<MeshFilter>();
		mf.mesh = mesh;
	}
	
	void Start () {
		if( inspectorFramename != null && inspectorFramename.Length > 0)
			displayFrame(inspectorFramename);
	}
	
	void Update () {
		// Walks backward so that finished actions can be removed by index without skipping the
		// next one.
		for(int i=actions.Count-1;i>=0;i--){
			VALVIVEXAction act	= actions[i];
			act.step(Time.deltaTime);
			if(act.isDone()){
				act.stop();
				actions.RemoveAt(i);
			}
		}
	}
	
	void LateUpdate () {
		// localScale is the frame's contentSize times the scale, so a 64 by 32 frame at scaleX 2
		// gives 128 by 32.
		if(lastScaleX != scaleX || lastScaleY != scaleY){
			if(currentFrame != null)
				myTransform.localScale = new Vector3(currentFrame.contentSize.x * scaleX,currentFrame.contentSize.y * scaleY,0);
			lastScaleX = scaleX;
			lastScaleY = scaleY;
		}
		if(lastVisible != visible){
			renderer.enabled = visible;
			lastVisible = visible;
		}					
		if( color.r != lastColor.r || 
			color.g != lastColor.g || 
			color.b != lastColor.b ||
			color.a != lastColor.a){
			updateMesh();
		}
	}
	
	/// <summary>
	/// The material is set only while materialNow is unset, so later frames change only the mesh. A
	/// null frame clears the renderer's material and detaches the mesh.
	/// </summary>
	public void displayFrame(VALVIVEXSpriteFrame frame){
		if(frame != null){
			if( !materialNow){
				materialNow = frame.getMaterial(); 
				renderer.material = frame.getMaterial();
			}
			updateMesh(frame);
		}else{
			renderer.material = null;
			mf.mesh = null;
		}	
		currentFrame = frame;
	}
	
	public void displayFrame(string framename){
		VALVIVEXSpriteFrame frame = VALVIVEXSpriteFrameCache.sharedSpriteFrameCache().getSpriteFrame(framename);
		displayFrame(frame);
	}
	
	/// <summary>
	/// Refreshes only the vertex colors of the frame shown; its vertices and UVs stay, so a
	/// downloaded picture keeps its whole-texture UVs.
	/// </summary>
	protected void updateMesh(){
		if(currentFrame != null){
			colors[0]=colors[1]=colors[2]=colors[3]=lastColor=color;
			mesh.colors = colors;
		}
	}
	/// <summary>
	/// Always copies the frame's vertices, UVs and bounds. Vertex colors are rewritten only if
	/// color changed since it was last applied, and lastColor is synced either way.
	/// </summary>
	protected void updateMesh (VALVIVEXSpriteFrame frame){
		if( color.r != lastColor.r || 
			color.g != lastColor.g || 
			color.b != lastColor.b ||
			color.a != lastColor.a){
				
			mesh.vertices = frame.vertices;
			mesh.uv = frame.uv;			
			colors[0]=color;
			colors[1]=color;
			colors[2]=color;
			colors[3]=color;
			mesh.colors = colors;
			mesh.bounds = frame.bounds;
		}else{
			mesh.vertices = frame.vertices;
			mesh.uv = frame.uv;
			mesh.bounds = frame.bounds;
		}
		lastColor.a = color.a;
		lastColor.r = color.r;
		lastColor.g = color.g;
		lastColor.b = color.b;
	}
	
	/// <summary>
	/// Clones valvivexSpritePrefabs, which must carry a VALVIVEXSprite, and shows the named frame;
	/// this overload and the Component one also set the parent.
	/// </summary>
	public static VALVIVEXSprite createSprite(string framename,GameObject parent) {
		GameObject obj = Instantiate(VALVIVEXSpriteFrameCache.sharedSpriteFrameCache().valvivexSpritePrefabs) as GameObject;
		if(parent != null){
			obj.transform.parent = parent.transform;
		}
		VALVIVEXSprite s = obj.GetComponent<VALVIVEXSprite>();
		s.displayFrame(framename);
		return s;
	}
	
	public static VALVIVEXSprite createSprite(string framename,Component parent) {
		GameObject obj = Instantiate(VALVIVEXSpriteFrameCache.sharedSpriteFrameCache().valvivexSpritePrefabs) as GameObject;
		if(parent != null){
			obj.transform.parent = parent.transform;
		}
		VALVIVEXSprite s = obj.GetComponent<VALVIVEXSprite>();
		s.displayFrame(framename);
		return s;
	}

	public static VALVIVEXSprite createSprite(string framename) {
		GameObject obj = Instantiate(VALVIVEXSpriteFrameCache.sharedSpriteFrameCache().valvivexSpritePrefabs) as GameObject;
		VALVIVEXSprite s = obj.GetComponent<VALVIVEXSprite>();
		s.displayFrame(framename);
		return s;
	}
	
	/// <summary>
	/// Update steps the action each frame, then stops and removes it once isDone returns true.
	/// </summary>
	public void runAction(VALVIVEXAction action){
		actions.Add(action);
		action.start(this);
	}
	/// <summary>
	/// Actions not in the list are ignored, so a finished action, already stopped by Update, is not
	/// stopped twice.
	/// </summary>
	public void stopAction(VALVIVEXAction action){
		if(actions.Contains(action)){
			action.stop();
			actions.Remove(action);
		}
	}
	public void stopAllAction(){
		foreach(VALVIVEXAction act in actions){
			act.stop();
		}
		actions = new List<VALVIVEXAction>();
	}
}
