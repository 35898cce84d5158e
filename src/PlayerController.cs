/*
 * Runner controller driven from FixedUpdate. Each step eases speed toward maxSpeed (zero outside
 * PLAYING), reads grounding, eases x toward the current lane, applies the jump or fall to
 * moveDirection, then moves the CharacterController. The input methods only set flags and lanes
 * that these steps consume. JumpDown also shrinks the collider and restores it half a second later
 * through Invoke.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private CharacterController playerController;

	public PlayerAnimator playerAnimator;

	public float[] playXPositions;

	public float laneShiftTime;

	private Rigidbody playerRigidbody;

	public bool isJumpUp;

	private bool isJumpDown;

	private float zValue;

	public float groundHeight;

	public float maxHeight;

	public bool isGrounded;

	public float speed = 1f;

	public float maxSpeed = 10f;

	public float speedChangeInterval = 0.1f;

	public float strafeSpeed = 0.1f;

	public float jumpHeight = 5f;

	public float jumpSpeed = 0.05f;

	private int jumpupCounter = 20;

	private Transform thisTransform;

	private float lanePosition;

	private float jumpValue;

	private bool isAllowedToJump = true;

	public int currentLane = 1;

	public float runningColliderHeight;

	public float runningColliderCenter;

	public float rollingColliderHeight;

	public float rollingColliderCenter;

	private bool isPullBack;

	public bool isChangingLane;

	private float runningAnimSpeed = 1f;

	private float startingLaneShiftValue;

	public float jumpStartingValue;

	private static PlayerController _instance = null;

	public float gamegravity = -0.5f;

	private Vector3 moveDirection = Vector3.zero;

	public static PlayerController getInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<PlayerController>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
		thisTransform = base.transform;
		// Replaces any inspector value, so a PlayerAnimator must be on the same object.
		playerAnimator = GetComponent<PlayerAnimator>();
		moveDirection = base.transform.TransformDirection(base.transform.forward);
		playerController = GetComponent<CharacterController>();
	}

	private void MakeJump()
	{
		// The forward part is dt·10·speed, and MoveForward multiplies by speed and dt again, so
		// forward travel per step grows with speed squared. The vertical part is scaled by speed
		// too, so at speed 0 nothing falls.
		moveDirection = new Vector3(0f, 0f, Time.deltaTime * 10f * speed);
		moveDirection = base.transform.TransformDirection(moveDirection);
		if (isJumpUp)
		{
			thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y + jumpSpeed, thisTransform.position.z);
			// jumpHeight is compared with world y, not with height above the jump's start.
			if (thisTransform.position.y > jumpHeight)
			{
				isJumpUp = false;
				jumpStartingValue = 0f;
			}
		}
		else if (isJumpDown)
		{
			moveDirection.y -= 2f * jumpSpeed;
		}
		else
		{
			moveDirection.y -= jumpSpeed;
		}
	}

	public void StartRunning()
	{
		currentLane = 1;
		// A value of 1 makes ChangeLane land on lane 1's x in one step. It stays at 1, which is
		// not above 1, so x keeps snapping there until a lane change resets it.
		startingLaneShiftValue = 1f;
		playerAnimator.PlayAnimation(ANIMATIONS.RUN);
	}

	private void MoveForward()
	{
		moveDirection *= speed;
		playerController.Move(moveDirection * Time.deltaTime);
	}

	private void DisableJump()
	{
		isJumpUp = false;
	}

	private void DisableDownJump()
	{
		isJumpDown = false;
	}

	private void CheckIsGrounded()
	{
		isGrounded = playerController.isGrounded;
	}

	private void ChangeLane()
	{
		float x = playXPositions[currentLane];
		// Each step blends from the current x, so the approach speeds up as the factor grows.
		// Example: laneShiftTime 5 with dt 0.02 adds 0.1 per step and passes 1 after about 11
		// steps, which ends the change.
		lanePosition = Mathf.Lerp(thisTransform.position.x, x, startingLaneShiftValue);
		if (isChangingLane)
		{
			startingLaneShiftValue += laneShiftTime * Time.deltaTime;
		}
		if (startingLaneShiftValue > 1f)
		{
			startingLaneShiftValue = 0f;
			isChangingLane = false;
		}
		thisTransform.position = new Vector3(lanePosition, thisTransform.position.y, thisTransform.position.z);
	}

	private void Start()
	{
	}

	private void FixedUpdate()
	{
		// Moves a fixed fraction per physics step. Example: speed 1, maxSpeed 10 and interval 0.1
		// give 1.9 after one step.
		speed = Mathf.Lerp(speed, maxSpeed, speedChangeInterval);
		if (GameManager.getInstance.gameState != GAMESTATE.PLAYING)
		{
			speed = 0f;
		}
		CheckIsGrounded();
		ChangeLane();
		MakeJump();
		MoveForward();
	}

	public void MoveRight()
	{
		// Lanes run from 0 to 2, so playXPositions needs three entries, and a move at the edge
		// does nothing.
		if (currentLane < 2)
		{
			AudioManager.getInstance.PlayEffect(SOUNDEFFECT.SIDEJUMP);
			isChangingLane = true;
			startingLaneShiftValue = 0f;
			playerAnimator.PlayAnimation(ANIMATIONS.STRAFE);
			currentLane++;
		}
	}

	public void MoveLeft()
	{
		if (currentLane > 0)
		{
			AudioManager.getInstance.PlayEffect(SOUNDEFFECT.SIDEJUMP);
			isChangingLane = true;
			startingLaneShiftValue = 0f;
			playerAnimator.PlayAnimation(ANIMATIONS.STRAFE);
			currentLane--;
		}
	}

	public void PullBack()
	{
		// Mathf.Clamp between 0 and z-10 places the runner at least 10 units back and never below
		// z=0; within 10 units of the start it stops at 0.
		float minZ = base.transform.position.z - 10f;
		// Each pass moves back by speed²·dt² along the facing, because dt·speed is scaled by
		// -speed and then by dt again.
		for (int i = 0; i < 20; i++)
		{
			moveDirection = new Vector3(0f, 0f, Time.deltaTime * speed);
			moveDirection = base.transform.TransformDirection(moveDirection);
			moveDirection *= -speed;
			playerController.Move(moveDirection * Time.deltaTime);
		}
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, Mathf.Clamp(base.transform.position.z, 0f, Mathf.Max(0f, minZ)));
	}

	public void JumpUp()
	{
		if (isGrounded)
		{
			AudioManager.getInstance.PlayEffect(SOUNDEFFECT.JUMP);
			isJumpUp = true;
			jumpStartingValue = 0f;
			playerAnimator.PlayAnimation(ANIMATIONS.JUMP);
		}
	}

	public void JumpDown()
	{
		isJumpDown = true;
		AudioManager.getInstance.PlayEffect(SOUNDEFFECT.SLIDE);
		playerAnimator.PlayAnimation(ANIMATIONS.ROLL);
		playerController.center = new Vector3(playerController.center.x, rollingColliderCenter, playerController.center.z);
		playerController.height = rollingColliderHeight;
		// The collider restore and the end of the faster fall both happen 0.5 s later. A second
		// slide inside that window schedules another pair.
		Invoke("ResetColliders", 0.5f);
		Invoke("DisableDownJump", 0.5f);
	}

	private void ResetColliders()
	{
		// Each call quarters gamegravity, so repeated slides compound: -0.5, -0.125, -0.03125.
		gamegravity /= 4f;
		playerController.center = new Vector3(playerController.center.x, runningColliderCenter, playerController.center.z);
		playerController.height = runningColliderHeight;
	}
}
