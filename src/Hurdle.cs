using UnityEngine;

/// <summary>
/// How HurdlesSpawner places an item: xOffset pushes it outward on side lanes, yOffset is its
/// height, and it takes length plus offset of the road.
/// </summary>
public class Hurdle : MonoBehaviour
{
	public float xOffset;

	public float yOffset;

	public float length;

	public float offset;
}
