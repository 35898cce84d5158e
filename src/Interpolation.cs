using UnityEngine;
using UnityEngine.UI;

public class Interpolation : MonoBehaviour
{
	public float minimum = -1f;

	public float maximum = 1f;

	/// <summary>
	/// Static, so every Interpolation in the scene shares and advances the same t.
	/// </summary>
	private static float t = 0f;

	private void Update()
	{
		base.transform.position = new Vector3(Mathf.Lerp(minimum, maximum, t), base.transform.position.y, base.transform.position.z);
		// Half a unit per second, so one sweep takes two seconds before the ends swap and it runs
		// back.
		t += 0.5f * Time.deltaTime;
		if (t > 1f)
		{
			float temp = maximum;
			maximum = minimum;
			minimum = temp;
			t = 0f;
		}
	}
}
