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

	/// <summary>
	/// The frames in which t last advanced and a sweep last ended, so that t advances once a frame
	/// and every active instance swaps its ends when a sweep ends.
	/// </summary>
	private static int advancedFrame = -1;

	private static int sweepEndedFrame = -1;

	private void Update()
	{
		// A sweep that another instance ended earlier in this frame swaps these ends too.
		if (sweepEndedFrame == Time.frameCount)
		{
			(minimum, maximum) = (maximum, minimum);
		}
		base.transform.position = new Vector3(Mathf.Lerp(minimum, maximum, t), base.transform.position.y, base.transform.position.z);
		// Half a unit per second, once a frame however many instances share t, so one sweep takes
		// two seconds before the ends swap and it runs back.
		if (advancedFrame != Time.frameCount)
		{
			advancedFrame = Time.frameCount;
			t += 0.5f * Time.deltaTime;
		}
		if (t > 1f)
		{
			(minimum, maximum) = (maximum, minimum);
			t = 0f;
			sweepEndedFrame = Time.frameCount;
		}
	}
}
