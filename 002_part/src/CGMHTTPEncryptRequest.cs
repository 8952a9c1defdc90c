/*
 * Sends one encrypted POST request from a throwaway GameObject and reports back through a
 * delegate. Callers create it with requestWithURL, fill param through SetString, set
 * finishDelegate and call Send once. The coroutine then decrypts the reply or records the error,
 * calls the delegate and destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class CGMHTTPEncryptRequest : MonoBehaviour {
	
	public delegate void RequestFinishDelegate(CGMHTTPEncryptRequest request);
	
	public string url = string.Empty;
	private bool isSend = false;
	public Hashtable param = new Hashtable();
	public string error;
	public string responseString;
	public CGMHTTPEncryptRequest.RequestFinishDelegate finishDelegate;
	
	public static CGMHTTPEncryptRequest requestWithURL(string url)
	{
		GameObject gameObject  = new GameObject();
		gameObject.name = "CGMHTTPFormRequest:"+url; 
		CGMHTTPEncryptRequest request = gameObject.AddComponent (typeof(CGMHTTPEncryptRequest)) as CGMHTTPEncryptRequest;
		request.url = url;
		return request;
	}
	
	void Start () {
		
	}
	
	public void Send()
	{
		if(isSend)
		{
			Debug.Log ("Warning: CGMHTTPFormRequest dose not design for resend data.");
			return;
		}
		
		isSend = true;
		WWWForm form = new WWWForm();
		// An empty param table posts a single empty "nothing" field so the form still carries
		// data; otherwise the JSON of param is encrypted and sent as "_data".
		if(param.Keys.Count > 0)
		{
			Debug.Log (CGMJSON.ToJSON(param));
			string decodeString = Encryption.encrypt(CGMJSON.ToJSON(param));
			Debug.Log ("_data "+ decodeString);
			form.AddField("_data",decodeString);
		}
		else
		{
			form.AddField("nothing","");	
		}
		
		WWW w = new WWW( url, form );
		StartCoroutine(WaitForRequest(w));
	}
	
	public void SetString(string key, string value)
	{
		param[key] = value;	
	}
		
	IEnumerator WaitForRequest(WWW www) {
		yield return www;
		
        if (www.error == null) {
            Debug.Log("WWW Ok!: " + www.data);  
			responseString = Encryption.decrypt(www.data);
        } else {
			error = www.error;
        }
		
		// The GameObject is destroyed right after this call, so responseString and error should be
		// read inside the delegate.
		if(finishDelegate != null)
		{
			finishDelegate( this );
		}
		
		Destroy(gameObject);
    }
}
