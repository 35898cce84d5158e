using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour {

	public float xOffset;
	public float yOffset;
	// The target we are following
	public Transform target;
	public float offset;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	// use this for initialization
	void Awake () {
	// Reads target before LateUpdate's null check, so target must be assigned before Awake. The z
	// gap captured here stays fixed for the whole run.
	offset = target.position.z - transform.position.z;

	}
	// Update is called once per frame
	void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;
		if(GameManager.getInstance.gameState == GAMESTATE.GAMEOVER)
			return;
		Vector3 currTargetPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		Vector3 semiTargetPos = new Vector3(target.position.x - xOffset, transform.position.y, target.transform.position.z);
		Vector3 idealTargetPos = new Vector3(target.position.x, target.position.y - yOffset, target.transform.position.z);

		transform.position = Vector3.Lerp(currTargetPos, semiTargetPos, 0.3f);
		

        // Keeps the camera's target height between 0 and 13, whatever the runner does.
        idealTargetPos.y = Mathf.Clamp (idealTargetPos.y, 0, 13);

		// Replaces the previous line's result, since both lerp from currTargetPos. Each frame
		// closes 30% of the x/y gap: a gap of 10 leaves 7. The speed depends on frame rate.
		transform.position = Vector3.Lerp(currTargetPos, idealTargetPos, 0.3f);

		// z is snapped, not smoothed. With target z 20 and camera z 10 at Awake, a target at z 50
		// puts the camera at z 40.
		transform.position = new Vector3(transform.position.x, transform.position.y, target.position.z - offset);

	}
}
