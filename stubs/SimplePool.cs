// Stand-in for SimplePool, the object-pool script: Spawn reuses a despawned copy of the prefab or
// makes one, and Despawn deactivates a copy and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

public static class SimplePool
{
	static readonly Dictionary<GameObject, Stack<GameObject>> free = new Dictionary<GameObject, Stack<GameObject>>();

	static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

	public static void Preload(GameObject prefab, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Despawn(Spawn(prefab, Vector3.zero, Quaternion.identity));
		}
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		GameObject item = null;
		if (free.TryGetValue(prefab, out Stack<GameObject> copies))
		{
			// Copies of an unloaded scene are destroyed, and compare equal to null.
			while (item == null && copies.Count > 0)
			{
				item = copies.Pop();
			}
		}
		if (item == null)
		{
			item = Object.Instantiate(prefab, position, rotation);
			prefabOf[item] = prefab;
		}
		item.transform.position = position;
		item.transform.rotation = rotation;
		item.SetActive(true);
		return item;
	}

	/// <summary>An item that is already despawned is kept once only.</summary>
	public static void Despawn(GameObject item)
	{
		if (!item.activeSelf)
		{
			return;
		}
		item.SetActive(false);
		if (prefabOf.TryGetValue(item, out GameObject prefab))
		{
			if (!free.ContainsKey(prefab))
			{
				free[prefab] = new Stack<GameObject>();
			}
			free[prefab].Push(item);
		}
	}
}
