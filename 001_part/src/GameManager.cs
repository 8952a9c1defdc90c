/*
 * Checks versions at startup against a property list downloaded over HTTP. The Start coroutine
 * waits for the download and checks the document's shape: a plist root of version 1.0 holding a
 * dict. It then parses the dict into the shared static data table. APPVERSION is compared with
 * userAppVersion first. Only when the app is current is ASSETVERSION compared with the version
 * stored in UserData. This picks between UpdateApp and LoadAsset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameManager : MonoBehaviour{

	public string FileName = "Version.plist";
	[NonSerialized]
	public static Hashtable data = new Hashtable();
	[NonSerialized]
	public static float userAppVersion = 1.0f;
	public string xmlFile;
	public GUIText text;
	
	public virtual void Start (){
		// The path is built from the documents folder plus FileName. In this code it only appears
		// in log and error messages.
		xmlFile = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Documents"), "/"), FileName);
		Debug.Log(xmlFile);
		// The label stays "None" unless the check reaches the asset-version branch.
		text.text = "None";
		StartCoroutine(CheckVersionVersion());
	}
	
	public virtual IEnumerator CheckVersionVersion (){
		WWW www = new WWW(RuntimeServices.op_Addition("http://203.0.113.10/~builder/images/", FileName));
		// Suspends the coroutine until the download finishes or fails.
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
		} else {
			XmlDocument xml = new XmlDocument();
			// A null resolver stops the XML loader from fetching external resources such as a
			// referenced DTD.
			xml.XmlResolver = null;
			xml.LoadXml(www.text);
			// A plist document may start with an XML declaration and a DOCTYPE, so the root plist
			// element is read as the last child.
			XmlNode plistNode = xml.LastChild;
			if (plistNode.Name != "plist") {
				Debug.LogError(RuntimeServices.op_Addition("This is not a plist file: ", xmlFile));
				yield break;
			}
			string plistVers = plistNode.Attributes["version"].Value;
			string plistVersSupported = "1.0";
			if (plistVers != plistVersSupported) {
				Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("This is an unsupported plist version: ", plistVers), ". Require version "), plistVersSupported));
				yield break;
			}
			XmlNode dictNode = plistNode.FirstChild;
			if (dictNode.Name != "dict") {
				Debug.LogError(RuntimeServices.op_Addition("Missing root dict from plist file: ", xmlFile));
				yield break;
			}
			Debug.Log("File written.");
			Hashtable plist = new Hashtable();
			if (PropertyListSerializer.LoadDictFromPlistNode(dictNode, plist)) {
				foreach (object key in plist.Keys) {
					Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(key, " : "), plist[key]));
				}
				// Replaced only after a successful parse, so a failed download or a rejected file
				// leaves the previous static table in place.
				data = plist;
				object appVersionValue = (data[USERDATAKEY.VERSION.ToString()] as Hashtable)["APPVERSION"];
				// Values come from the plist as strings. They are parsed with the invariant
				// culture, so "1.5" reads the same on devices that use a comma decimal separator.
				float appVersion = float.Parse((string)RuntimeServices.Coerce(appVersionValue, typeof(string)), CultureInfo.InvariantCulture);
				// Example: userAppVersion 1.0 against a served 1.2 calls UpdateApp and skips the
				// asset check entirely.
				if (!(userAppVersion >= appVersion)) {
					Debug.Log(RuntimeServices.op_Addition("require app version : ", appVersion));
					UpdateApp();
				} else {
					object assetVersionValue = (data[USERDATAKEY.VERSION.ToString()] as Hashtable)["ASSETVERSION"];
					float assetVersion = float.Parse((string)RuntimeServices.Coerce(assetVersionValue, typeof(string)), CultureInfo.InvariantCulture);
					float userVersion = RuntimeServices.UnboxSingle(UserData.Instance().data[USERDATAKEY.VERSION.ToString()]);
					if (!(userVersion >= assetVersion)) {
						Debug.Log(RuntimeServices.op_Addition("require asset version : ", assetVersion));
						LoadAsset();
					}
					// Shows the served asset version even when LoadAsset was just called.
					text.text = RuntimeServices.op_Addition("version : ", assetVersion);
				}
			} else {
				Debug.Log("Unable to open plist file.");
			}
		}
	}
	
	public virtual void UpdateApp (){
		Debug.Log("Load new  App Here.");
	}
	
	public virtual void LoadAsset (){
		Debug.Log("Load New Asset Here.");
	}
	
	public virtual void Main (){
	}
}
