/*
 * Broadcasts by name: observers register a GameObject and a method name under a notification name.
 * Posting calls that method through SendMessage on each registered GameObject in registration
 * order, passing a VALVIVEXNotification that carries the sender. sharedNotificationCenter creates
 * one shared center lazily. Entries stay until removeObserver is called for their GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VALVIVEXNotificationObserver{
	public VALVIVEXNotificationObserver(GameObject target,string selector){
		this.target		= target;
		this.selector	= selector;
	}
	public GameObject target;
	public string selector;
}

public class VALVIVEXNotification {
	public object obj;
	public VALVIVEXNotification(){
		obj = null;
	}
	public VALVIVEXNotification(object obj){
		this.obj = obj;
	}
}

public class VALVIVEXNotificationCenter {

	Dictionary<string,ArrayList> observerDict= new Dictionary<string, ArrayList>();
	static VALVIVEXNotificationCenter instance;
	
	public VALVIVEXNotificationCenter(){
	}
	
	static public VALVIVEXNotificationCenter sharedNotificationCenter(){
		if(instance == null){
			instance = new VALVIVEXNotificationCenter();	
		}
		return instance;
	}
	
	public void postNotification(string notificationName){
		postNotification (notificationName,null);
	}

	public void postNotification(string notificationName,object sender){
		// A name with no observers is ignored.
		if(observerDict.ContainsKey(notificationName)){
			ArrayList list	= observerDict[notificationName];
			// The loop walks a copy, so a handler may add or remove observers of this same name;
			// the observers as they were when posting began are all notified.
			foreach (VALVIVEXNotificationObserver obs in list.ToArray()) {
				// With DontRequireReceiver, a GameObject without a matching method is passed over
				// without an error.
				obs.target.SendMessage(obs.selector,new VALVIVEXNotification(sender),SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public void addObserver(string notificationName,Component target,string selector){
		if(target == null){
			return;
		}
		addObserver(notificationName,target.gameObject,selector);
	}
	
	public void addObserver(string notificationName,GameObject target,string selector){
		if(target == null)return;
		
		ArrayList list	= null;
		if(observerDict.ContainsKey(notificationName)){
			list	= observerDict[notificationName];
		}else{
			list	= new ArrayList();
			observerDict.Add(notificationName,list);
		}
		
		// Registering the same target and selector twice keeps both entries, so the method runs
		// twice per post.
		list.Add( new VALVIVEXNotificationObserver(target,selector) );
		
	}
	
	public void removeObserver(Component target){
		if(target == null)return;
		
		removeObserver(target.gameObject);
	}
	
	/// <summary>
	/// Drops every entry for the GameObject under all names, then removes names left with no
	/// observers. Keys are collected first because the dictionary cannot change while its keys are
	/// being enumerated.
	/// </summary>
	public void removeObserver(GameObject target){
		ICollection keys = observerDict.Keys;
		ArrayList removeKeys = new ArrayList();
		
		foreach(string key in keys){
			ArrayList arr = observerDict[key];
			for(int i=arr.Count-1;i>=0;i--){
				if( ((VALVIVEXNotificationObserver)arr[i]).target == target ){
					arr.RemoveAt(i);
				}
			}
			if(arr.Count == 0){
				removeKeys.Add(key);
			}
		}

		foreach(string key in removeKeys){
			observerDict.Remove(key);
		}
	}
}
