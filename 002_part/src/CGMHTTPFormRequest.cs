/*
 * Sends one POST of string fields to a URL and reports the outcome through a callback.
 * requestWithURL creates a GameObject that holds the component. The caller fills param with
 * SetString, sets finishDelegate, then calls Send. Send's coroutine waits for the reply, stores
 * either the body or the error, calls the delegate and then destroys the GameObject.
 */
using UnityEngine;
using System.Collections;
 
public class CGMHTTPFormRequest : MonoBehaviour {	
	public string		url = string.Empty;
	public Hashtable		param = new Hashtable();
	public delegate void RequestFinishDelegate(CGMHTTPFormRequest request);
	private bool		isSend = false;	
	public string		error;
	public string		responseString;
	public RequestFinishDelegate finishDelegate;
	
	public static CGMHTTPFormRequest requestWithURL(string url){
		GameObject	obj	= new GameObject();
		obj.name	= "CGMHTTPFormRequest:" + url;
		CGMHTTPFormRequest req = obj.AddComponent(typeof(CGMHTTPFormRequest)) as CGMHTTPFormRequest;
		req.url		= url;
		return req;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void Send(){
		if(isSend){
			Debug.Log ("Warning: CGMHTTPFormRequest dose not design for resend data.");
			return;
		}
		isSend			= true;
		WWWForm		form= new WWWForm();
		// An empty table still sends one field with an empty value, so the form is never without
		// fields.
		if(param.Keys.Count > 0){
			foreach (string key in param.Keys) {
				// A value that is not a string becomes null through the as cast.
				form.AddField(key,param[key] as string);
			}
		}else{
				form.AddField("nothing",string.Empty);
		}
		WWW 	www		= new WWW(url,form);
		StartCoroutine(WaitForRequest(www));
	}
	
	public void SetString (string key,string value){
		param[key]	= value;
	}
	
	private IEnumerator WaitForRequest(WWW www) {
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
		
		Destroy(this.gameObject);
	}
}
