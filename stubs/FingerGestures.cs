// Stand-in for the FingerGestures touch-gesture plug-in: a small working replacement written from the game's
// callers. The events have the shapes of the scenes' handlers; with no touch screen here the host raises a
// swipe or a drag through RaiseSwipe and RaiseDrag.
using System;
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left, Up, Down, None }

	public static event Action<int, Vector2> OnFingerDown, OnFingerMoveBegin, OnFingerMove, OnFingerMoveEnd, OnFingerStationaryBegin, OnFingerLongPress, OnFingerDragEnd;
	public static event Action<int, Vector2, float> OnFingerStationary, OnFingerStationaryEnd, OnFingerUp;
	public static event Action<int, Vector2, int> OnFingerTap;
	public static event Action<int, Vector2, SwipeDirection, float> OnFingerSwipe;
	public static event Action<int, Vector2, Vector2> OnFingerDragBegin, OnFingerDragMove;
	public static event Action<Vector2> OnLongPress, OnDragEnd, OnTwoFingerLongPress, OnTwoFingerDragEnd;
	public static event Action<Vector2, int> OnTap, OnTwoFingerTap;
	public static event Action<Vector2, SwipeDirection, float> OnSwipe, OnTwoFingerSwipe;
	public static event Action<Vector2, Vector2> OnDragBegin, OnDragMove, OnTwoFingerDragBegin, OnTwoFingerDragMove, OnPinchBegin, OnPinchEnd, OnRotationBegin;
	public static event Action<Vector2, Vector2, float> OnPinchMove, OnRotationMove, OnRotationEnd;

	// One finger swiped in direction d.
	public static void RaiseSwipe(SwipeDirection d)
	{
		if (OnFingerSwipe != null) OnFingerSwipe(0, Vector2.zero, d, 1f);
		if (OnSwipe != null) OnSwipe(Vector2.zero, d, 1f);
	}

	// One finger dragged dy up the screen (down when negative) and lifted.
	public static void RaiseDrag(float dy)
	{
		Vector2 p = Vector2.zero, delta = new Vector2(0, dy);
		if (OnFingerDragBegin != null) OnFingerDragBegin(0, p, p);
		if (OnDragBegin != null) OnDragBegin(p, p);
		if (OnFingerDragMove != null) OnFingerDragMove(0, p, delta);
		if (OnDragMove != null) OnDragMove(p, delta);
		if (OnFingerDragEnd != null) OnFingerDragEnd(0, p);
		if (OnDragEnd != null) OnDragEnd(p);
	}
}
