using UnityEngine;
using System.Collections;
 
/// <summary>
/// One-shot GET (SendDownloadWithCacth downloads as Send does); the GameObject is destroyed when
/// finished or cancelled.
/// </summary>
public class CGMHTTPRequest : MonoBehaviour {
	public delegate void	RequestFinishDelegate(CGMHTTPRequest request);
	public delegate void	RequestPictureFinishDelegate(Texture2D texture);
	
	public string			url				= string.Empty;
	public Hashtable		param			= new Hashtable();
	public RequestFinishDelegate finishDelegate;
	public RequestPictureFinishDelegate finishPictureDelegate;
	
	private bool			isSend			= false;	
	public string			error;
	public string			responseString;
	WWW						www;
	public static CGMHTTPRequest requestWithURL(string url){
		GameObject	obj		= new GameObject();
		obj.name	= "CGMHTTPRequest:" + url;
		CGMHTTPRequest req = obj.AddComponent(typeof(CGMHTTPRequest)) as CGMHTTPRequest;
		req.url		= url;
		return req;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void Send(){
		if(isSend){
			Debug.Log ("Warning: CGMHTTPRequest dose not design for resend data.");
			return;
		}
		isSend	= true;
		www= new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}
	public void SendDownloadWithCacth(){
		if(isSend){
			Debug.Log ("Warning: CGMHTTPRequest dose not design for resend data.");
			return;
		}
		isSend	= true;
		// The engine's cache (WWW.LoadFromCacheOrDownload) keeps asset bundles only, whose data
		// cannot be read as the text and picture that WaitForRequest hands on, so this downloads.
		www= new WWW(url);
		StartCoroutine(WaitForRequest(www));
	}
	
	public void SetString (string key,string value){
		param[key]	= value;
	}
	
	/// <summary>
	/// Only valid after Send or SendDownloadWithCacth; before that www is null.
	/// </summary>
	public void  Cancel (){
		www.Dispose();
		Destroy(this.gameObject);
	}
	
	private IEnumerator WaitForRequest(WWW www) {
		// Both delegates run, the text one first, and then the object is destroyed.
		yield return www;
		// check for errors
		if (www.error == null){
			responseString	= www.data;
		} else {
			error	= www.error;
		}

		if(finishDelegate != null){
			finishDelegate(this);
		}
		if(finishPictureDelegate != null){
			// The texture is passed even when error is set, so the receiver must check it.
			finishPictureDelegate(www.texture);
		}
		
		Destroy(this.gameObject);	
	}
}
