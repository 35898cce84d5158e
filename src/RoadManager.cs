using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays pooled road tiles end to end ahead of the runner, one a frame, and returns those more than
/// 200 units behind it to the pool.
/// </summary>
public class RoadManager : MonoBehaviour
{
	public Tile[] tilePrefabs;

	/// <summary>
	/// Z where the next tile goes; HurdlesSpawner starts its hurdles from here.
	/// </summary>
	public float spawnZ;

	/// <summary>
	/// How far ahead of the runner the road is laid.
	/// </summary>
	public float spawnDistance = 100f;

	private List<GameObject> activeTiles;

	private Transform playerTransform;

	private static RoadManager _instance = null;

	public static RoadManager getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<RoadManager>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
		activeTiles = new List<GameObject>();
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
	}

	private void Update()
	{
		if (spawnZ < playerTransform.position.z + spawnDistance)
		{
			Tile tile = tilePrefabs[UnityEngine.Random.Range(0, tilePrefabs.Length)];
			activeTiles.Add(SimplePool.Spawn(tile.gameObject, new Vector3(0f, 0f, spawnZ), Quaternion.identity));
			spawnZ += tile.tileLength;
		}
		for (int i = activeTiles.Count - 1; i >= 0; i--)
		{
			if (activeTiles[i].transform.position.z < playerTransform.position.z - 200f)
			{
				SimplePool.Despawn(activeTiles[i]);
				activeTiles.RemoveAt(i);
			}
		}
	}
}
