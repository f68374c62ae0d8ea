/*
 * Pools copies of prefabs. Spawn reuses an inactive copy of the prefab, or instantiates one, places
 * it and activates it. Recycle deactivates a pooled copy for reuse and destroys any object that
 * the pool did not spawn. RecycleAll puts every spawned copy back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ObjectPool
{
	private static Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
	private static Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn(prefab, prefab.transform.position);
	}

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab.gameObject, position).GetComponent<T>();
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position)
	{
		List<GameObject> list;
		if (!pooledObjects.TryGetValue(prefab, out list))
		{
			list = new List<GameObject>();
			pooledObjects[prefab] = list;
		}
		// Copies destroyed with their scene are dropped.
		list.RemoveAll(o => o == null);

		GameObject obj;
		if (list.Count > 0)
		{
			obj = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			obj.transform.position = position;
			obj.transform.rotation = prefab.transform.rotation;
			obj.SetActive(true);
		}
		else
		{
			obj = Object.Instantiate(prefab);
			obj.transform.position = position;
		}
		spawnedObjects[obj] = prefab;
		return obj;
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		Recycle(obj.gameObject);
	}

	public static void Recycle(this GameObject obj)
	{
		GameObject prefab;
		if (obj != null && spawnedObjects.TryGetValue(obj, out prefab))
		{
			spawnedObjects.Remove(obj);
			pooledObjects[prefab].Add(obj);
			obj.SetActive(false);
		}
		else if (obj != null)
		{
			Object.Destroy(obj);
		}
	}

	public static void RecycleAll()
	{
		foreach (var obj in spawnedObjects.Keys.ToList())
		{
			if (obj == null)
			{
				spawnedObjects.Remove(obj);
				continue;
			}
			Recycle(obj);
		}
	}
}
