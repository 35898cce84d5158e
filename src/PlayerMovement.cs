/*
 * Lane runner that moves a CharacterController forward every physics step and then sets x to the
 * selected lane's position. OnMoveLeft and OnMoveRight change that lane within 0..2.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	private CharacterController playerController;

	public float speed;

	public float Maxspeed;

	public float speedChangeTime;

	private float currentSpeed;

	public float sideWaysSpeed;

	public float[] lanePositions;

	public float gravity = 20f;

	private int currentLane = 1;

	public Vector3 moveDirection;

	private Transform thisTransform;

	private Vector3 thisPosition;

	private float lanePosition;

	private void Awake()
	{
		moveDirection = base.transform.TransformDirection(base.transform.forward);
		thisTransform = base.transform;
		playerController = GetComponent<CharacterController>();
	}

	private void Start()
	{
		lanePosition = 0f;
	}

	private void FixedUpdate()
	{
		MovePlayer();
	}

	/// <summary>
	/// Forward motion scales with speed squared, and gravity is applied only as a per-step offset.
	/// x is then set to the position of currentLane.
	/// </summary>
	private void MovePlayer()
	{
		thisPosition = thisTransform.position;
		lanePosition = lanePositions[currentLane];
		// speed moves a fixed fraction toward Maxspeed each step. Example: speed 2, Maxspeed 10
		// and speedChangeTime 0.5 give 6.
		speed = Mathf.Lerp(speed, Maxspeed, speedChangeTime);
		currentSpeed = speed;
		moveDirection = new Vector3(0f, 0f, Time.deltaTime * 10f * speed);
		moveDirection = base.transform.TransformDirection(moveDirection);
		moveDirection *= speed;
		moveDirection.y -= gravity * Time.deltaTime;
		playerController.Move(moveDirection * Time.deltaTime);
		// Overwriting x after Move snaps straight to the lane with no easing. lanePositions needs
		// at least three entries.
		thisTransform.position = new Vector3(lanePosition, thisTransform.position.y, thisTransform.position.z);
	}

	public void MoveLeft()
	{
	}

	public void MoveRight()
	{
	}

	public void OnMoveLeft()
	{
		if (currentLane > 0)
		{
			currentLane--;
		}
	}

	public void OnMoveRight()
	{
		// Lane indices stop at 2, and presses at the edge are ignored.
		if (currentLane < 2)
		{
			currentLane++;
		}
	}
}
