// Stand-in for the ObjectPool utility script (CreatePool/Spawn/Recycle extension methods; not here):
// a working pool. Spawn reuses a recycled copy of the prefab or instantiates a new one; Recycle
// deactivates a pooled copy and keeps it for the next Spawn, and destroys anything not from a pool.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	private static readonly Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
	private static readonly Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

	private static GameObject GameObjectOf(Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null)
		{
			return go;
		}
		Component component = obj as Component;
		return component != null ? component.gameObject : null;
	}

	private static T As<T>(GameObject go) where T : Object
	{
		if (typeof(T) == typeof(GameObject))
		{
			return go as T;
		}
		return go.GetComponent(typeof(T)) as T;
	}

	public static void CreatePool(Object prefab, int initialPoolSize)
	{
		GameObject prefabGo = GameObjectOf(prefab);
		if (prefabGo == null || pooledObjects.ContainsKey(prefabGo))
		{
			return;
		}
		List<GameObject> list = new List<GameObject>();
		pooledObjects[prefabGo] = list;
		// The copies are made inactive: they wake when first spawned.
		bool active = prefabGo.activeSelf;
		prefabGo.SetActive(false);
		for (int i = 0; i < initialPoolSize; i++)
		{
			list.Add(Object.Instantiate(prefabGo));
		}
		prefabGo.SetActive(active);
	}

	public static T Spawn<T>(T prefab, Transform parent, Vector3 position, Quaternion rotation) where T : Object
	{
		GameObject prefabGo = GameObjectOf(prefab);
		List<GameObject> list;
		GameObject go = null;
		if (pooledObjects.TryGetValue(prefabGo, out list))
		{
			while (list.Count > 0 && go == null)
			{
				go = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
			}
			if (go == null)
			{
				go = Object.Instantiate(prefabGo);
			}
			go.transform.SetParent(parent);
			go.transform.position = position;
			go.transform.rotation = rotation;
			go.SetActive(true);
			spawnedObjects[go] = prefabGo;
		}
		else
		{
			go = Object.Instantiate(prefabGo, position, rotation);
			if (parent != null)
			{
				go.transform.SetParent(parent);
			}
		}
		return As<T>(go);
	}

	public static void Recycle(Object obj)
	{
		GameObject go = GameObjectOf(obj);
		if (go == null)
		{
			return;
		}
		GameObject prefabGo;
		if (spawnedObjects.TryGetValue(go, out prefabGo))
		{
			spawnedObjects.Remove(go);
			pooledObjects[prefabGo].Add(go);
			go.transform.SetParent(null);
			go.SetActive(false);
		}
		else
		{
			Object.Destroy(go);
		}
	}

	// Called from a coroutine once the object's delay has run out: the same as Recycle.
	public static void RecycleLate(GameObject obj)
	{
		Recycle(obj);
	}
}

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab, int initialPoolSize) where T : Object
	{
		ObjectPool.CreatePool(prefab, initialPoolSize);
	}

	public static T Spawn<T>(this T prefab, Transform parent, Vector3 position, Quaternion rotation) where T : Object
	{
		return ObjectPool.Spawn(prefab, parent, position, rotation);
	}

	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Object
	{
		return ObjectPool.Spawn(prefab, null, position, rotation);
	}

	public static T Spawn<T>(this T prefab, Vector3 position) where T : Object
	{
		return ObjectPool.Spawn(prefab, null, position, Quaternion.identity);
	}

	public static void Recycle<T>(this T obj) where T : Object
	{
		ObjectPool.Recycle(obj);
	}
}
