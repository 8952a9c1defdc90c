/*
 * The first Instance call creates a GameObject that survives scene loads. Its Start adds a child
 * GUIText showing a memory label, and Update then calls GetAvailableMemory each frame.
 */
using System.Runtime.InteropServices;

using UnityEngine;
public class VALVIVEXProfile : MonoBehaviour {
	static VALVIVEXProfile instance;
	
	static UnityEngine.GameObject VALVIVEXProfileObj = null;
	
	bool			isMemoryProfile;
	static GUIText	memoryText;
	
	public static VALVIVEXProfile Instance() {
		{
			if (instance == null)
			{
				VALVIVEXProfileObj = new GameObject("VALVIVEXProfile");
				DontDestroyOnLoad(VALVIVEXProfileObj);
		
				instance = VALVIVEXProfileObj.AddComponent<VALVIVEXProfile>();
			}
	    }
		
		return instance;
	}

	void Start() {
		initMemoryProfile();
	}
	
	void Update() {
		if(isMemoryProfile){
			GetAvailableMemory();
		}
	}
	
	
	void	initMemoryProfile(){
		GameObject memoryProfileObj = new GameObject("memoryProfile");
		// GUIText is placed in viewport coordinates, so x 0 and y 0.05 put the text at the left
		// edge, just above the bottom of the screen.
		memoryProfileObj.transform.position = new Vector3(0.0f, 0.05f, 0f);
		
		memoryText = memoryProfileObj.AddComponent<GUIText>();
		memoryText.text = "memory : 0";
		memoryText.transform.parent = VALVIVEXProfileObj.transform;
		isMemoryProfile = true;
	}
	
	[DllImport ("__Internal")]
    private static extern double getAvailableMemory();

	public void GetAvailableMemory() {
	}

}
