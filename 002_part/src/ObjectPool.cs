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
		return GetObjectForType(objectType, onlyPooled, false, Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// As above, placed at position and rotation. A pooled object is placed before it is
	/// activated, so its OnEnable sees where it is.
	/// </summary>
	public GameObject GetObjectForType (string objectType, bool onlyPooled, Vector3 position, Quaternion rotation)
	{
		return GetObjectForType(objectType, onlyPooled, true, position, rotation);
	}

	GameObject GetObjectForType (string objectType, bool onlyPooled, bool place, Vector3 position, Quaternion rotation)
	{
		List<GameObject> pool;
		if (pooledObjects.TryGetValue(objectType, out pool) && pool.Count > 0)
		{
			GameObject pooled = pool[0];
			pool.RemoveAt(0);
			if (place)
			{
				pooled.transform.position = position;
				pooled.transform.rotation = rotation;
			}
			pooled.SetActiveRecursively(true);
			return pooled;
		}
		if (onlyPooled)
			return null;

		GameObject prefab = Resources.Load(objectType) as GameObject;
		if (prefab == null)
			return null;
		GameObject obj = (GameObject)(place ? Instantiate(prefab, position, rotation) : Instantiate(prefab));
		obj.name = objectType;
		return obj;
	}

	/// <summary>
	/// Deactivates the object and keeps it under its name for the next GetObjectForType.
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
		pool.Add(obj);
	}
}
