using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene singleton that reuses objects instead of creating and destroying them. Objects are
/// pooled by name, and a prefab is found by the same name through Resources.Load, so an instance
/// handed out keeps its prefab's name (no "(Clone)") and comes back to the same pool.
/// </summary>
public class ObjectPool : MonoBehaviour
{
	[System.NonSerialized]
	public static ObjectPool instance;

	/// <summary>
	/// Inactive objects waiting for reuse, by name.
	/// </summary>
	Dictionary<string, List<GameObject>> pooledObjects = new Dictionary<string, List<GameObject>>();

	void Awake ()
	{
		instance = this;
	}

	/// <summary>
	/// Hands out a pooled object of that name, activated where it was left, or, when none is
	/// pooled and onlyPooled is false, a new instance of the prefab loaded from Resources. Null
	/// when there is neither.
	/// </summary>
	public GameObject GetObjectForType (string objectType, bool onlyPooled)
	{
		GameObject obj = TakePooled(objectType);
		if (obj != null)
		{
			obj.SetActiveRecursively(true);
			return obj;
		}
		if (onlyPooled)
			return null;

		GameObject prefab = Resources.Load(objectType) as GameObject;
		if (prefab == null)
			return null;
		obj = (GameObject)Instantiate(prefab);
		obj.name = objectType;
		return obj;
	}

	/// <summary>
	/// As above, placed at position and rotation. A pooled object is placed before it is
	/// activated, so its OnEnable sees where it is.
	/// </summary>
	public GameObject GetObjectForType (string objectType, bool onlyPooled, Vector3 position, Quaternion rotation)
	{
		GameObject obj = TakePooled(objectType);
		if (obj != null)
		{
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.SetActiveRecursively(true);
			return obj;
		}
		if (onlyPooled)
			return null;

		GameObject prefab = Resources.Load(objectType) as GameObject;
		if (prefab == null)
			return null;
		obj = (GameObject)Instantiate(prefab, position, rotation);
		obj.name = objectType;
		return obj;
	}

	/// <summary>
	/// Deactivates the object and keeps it under its name for the next GetObjectForType. Pooling
	/// an object twice keeps it once.
	/// </summary>
	public void PoolObject (GameObject obj)
	{
		if (obj == null)
			return;
		obj.SetActiveRecursively(false);

		List<GameObject> pool;
		if (!pooledObjects.TryGetValue(obj.name, out pool))
		{
			pool = new List<GameObject>();
			pooledObjects[obj.name] = pool;
		}
		if (!pool.Contains(obj))
			pool.Add(obj);
	}

	/// <summary>
	/// Takes the first pooled object of that name that still exists and is still inactive, or
	/// null. Objects destroyed while pooled (for example by a scene load) are dropped.
	/// </summary>
	GameObject TakePooled (string objectType)
	{
		List<GameObject> pool;
		if (!pooledObjects.TryGetValue(objectType, out pool))
			return null;
		while (pool.Count > 0)
		{
			GameObject obj = pool[0];
			pool.RemoveAt(0);
			if (obj != null && !obj.active)
				return obj;
		}
		return null;
	}
}
