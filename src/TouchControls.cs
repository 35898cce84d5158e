/*
 * Maps EasyTouch swipes to one player action each while the game state is PLAYING. Handlers are
 * attached in OnEnable and detached in OnDisable, and PlayerController must be on the same
 * GameObject because Awake fetches it with GetComponent.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class TouchControls : MonoBehaviour {

	private PlayerMovement playerMovement; 
	private PlayerController playerController; 
	/// <summary>
	/// Latch for one action per gesture: the first handled On_Swipe clears it, so later On_Swipe
	/// events are ignored until On_SwipeEnd sets it again.
	/// </summary>
	private bool isAllowedToSwipe = true;

	void OnEnable()
    {
         EasyTouch.On_Swipe += OnReceiveGesture;
		EasyTouch.On_SwipeEnd += OnCompleteGesture;

    }
    void OnDisable()
    {
        EasyTouch.On_Swipe -= OnReceiveGesture;
		EasyTouch.On_SwipeEnd -= OnCompleteGesture;
    }

	// Use this for initialization
	void Awake () {
		playerMovement =  GetComponent<PlayerMovement>();
		playerController = GetComponent<PlayerController>();
	}
	
	void Start () {
	
	}
	void Update()
	{
		
	}

	void OnReceiveGesture(Gesture gesture){
		
		//Don't process inputs until the game has started
		if(GameManager.getInstance.gameState != GAMESTATE.PLAYING)
			return;

		if(!isAllowedToSwipe)
			return;

		isAllowedToSwipe = false;

		switch (gesture.swipe) {

			case EasyTouch.SwipeDirection.Left:
				playerController.MoveLeft();
				break;
			case EasyTouch.SwipeDirection.Right:
				playerController.MoveRight();
				break;
			case EasyTouch.SwipeDirection.Up:
				playerController.JumpUp();
				break;
			case EasyTouch.SwipeDirection.Down:
				playerController.JumpDown();
				break;
				
		}
	}

	void OnCompleteGesture(Gesture gesture){
		isAllowedToSwipe = true;
	}
}
