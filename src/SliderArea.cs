/*
 * Subscribes its finger-down handler to FingerGestures while enabled and unsubscribes it when
 * disabled, so the handler is never left attached to a disabled component. OnSwipeEvent logs only
 * up and down swipes.
 */
using UnityEngine;

public class SliderArea : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
	
	}
	
	void OnEnable()
	{
		FingerGestures.OnFingerDown += OnFingerDownEvent;		// FingerDown
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerDown -= OnFingerDownEvent;		// FingerDown
	}
	
	void OnFingerDownEvent(int fingerIndex, Vector2 fingerPos)
	{
	}

	void OnSwipeEvent(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if ( direction == FingerGestures.SwipeDirection.Up )
		{
			LogUtil.Log("Swipe.Up:");
		}
		else if ( direction == FingerGestures.SwipeDirection.Down )
		{
			LogUtil.Log("Swipe.Down:");
		}
	}
}
