// Stand-in for EasyTouch (HedgehogTeam.EasyTouch), the touch-gesture library: only the swipe that
// TouchControls listens to. The host makes a drag with Drag, and this turns it into a swipe.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class Gesture
	{
		public EasyTouch.SwipeDirection swipe;
	}

	public static class EasyTouch
	{
		public enum SwipeDirection { Left, Right, Up, Down }

		public static event Action<Gesture> On_Swipe;

		public static event Action<Gesture> On_SwipeEnd;

		/// <summary>
		/// A drag from one screen point to another: its direction is the longer axis and its sign.
		/// On_Swipe fires on each frame that the drag goes on, On_SwipeEnd when it ends.
		/// </summary>
		public static void Drag(Vector2 from, Vector2 to, int frames = 3)
		{
			float dx = to.x - from.x, dy = to.y - from.y;
			var gesture = new Gesture { swipe = Math.Abs(dx) >= Math.Abs(dy) ? (dx < 0f ? SwipeDirection.Left : SwipeDirection.Right) : (dy < 0f ? SwipeDirection.Down : SwipeDirection.Up) };
			for (int i = 0; i < frames; i++)
			{
				On_Swipe?.Invoke(gesture);
				Engine.Frame();
			}
			On_SwipeEnd?.Invoke(gesture);
		}
	}
}
