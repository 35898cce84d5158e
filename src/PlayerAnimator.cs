/*
 * Maps each ANIMATIONS value to an Animator state by name and plays it at once. JUMP and DIE
 * choose between two states from a 0..99 roll: above 50 (49 values) picks the first, and 0..50 (51
 * values) picks the second.
 */
using UnityEngine;

public class PlayerAnimator : MonoBehaviour
{
	public Animator playerAnimator;

	private void Awake()
	{
	}

	public void PlayAnimation(ANIMATIONS animtype)
	{
		int chance = UnityEngine.Random.Range(0, 100);
		switch (animtype)
		{
		case ANIMATIONS.RUN:
			playerAnimator.Play("Running");
			break;
		case ANIMATIONS.JUMP:
			if (chance > 50)
			{
				playerAnimator.Play("JumpUp");
			}
			else
			{
				playerAnimator.Play("JumpUp2");
			}
			break;
		case ANIMATIONS.STRAFE:
			playerAnimator.Play("StrafeJump");
			break;
		case ANIMATIONS.ROLL:
			playerAnimator.Play("RunningRoll");
			break;
		case ANIMATIONS.DIE:
			if (chance > 50)
			{
				playerAnimator.Play("Dying");
			}
			else
			{
				playerAnimator.Play("Dying2");
			}
			break;
		case ANIMATIONS.IDLE:
			playerAnimator.Play("Idle");
			break;
		case ANIMATIONS.DANCE:
			playerAnimator.Play("dance");
			break;
		}
	}
}
