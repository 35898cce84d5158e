/*
 * Exercises SimplePool with a list. Start spawns 100 copies of objectPrefab at integer z from 0 to
 * 99. Each left click despawns the copies within 20 units of this object, walking the list
 * backwards so RemoveAt skips nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListTest : MonoBehaviour
{
	public GameObject objectPrefab;

	public List<GameObject> activeObjects = new List<GameObject>();

	public int[] removeThese;

	private void Start()
	{
		SpawnAll();
	}

	private void Update()
	{
		if (UnityEngine.Input.GetMouseButtonDown(0))
		{
			RemoveObjects();
		}
	}

	private void RemoveObjects()
	{
		for (int i = activeObjects.Count - 1; i >= 0; i--)
		{
			float distance = Vector3.Distance(base.transform.position, activeObjects[i].transform.position);
			if (distance <= 20f)
			{
				SimplePool.Despawn(activeObjects[i]);
				activeObjects.RemoveAt(i);
			}
		}
	}

	private void SpawnAll()
	{
		for (int i = 0; i < 100; i++)
		{
			Vector3 position = new Vector3(0f, 0f, UnityEngine.Random.Range(0, 100));
			GameObject item = SimplePool.Spawn(objectPrefab, position, Quaternion.identity);
			activeObjects.Add(item);
		}
	}
}
