/*
 * Turns a press and release of the pointer that lie far enough apart (minSwipeLength pixels) into
 * OnSwipeDetected, with the direction of the nearest CardinalDirection and the velocity in pixels
 * per second.
 */
using UnityEngine;

public enum Swipe { None, Up, Down, Left, Right, UpLeft, UpRight, DownLeft, DownRight }

public class SwipeManager : MonoBehaviour
{
	public delegate void OnSwipeDelegate (Swipe swipeDirection, Vector2 swipeVelocity);
	public static event OnSwipeDelegate OnSwipeDetected;

	public float minSwipeLength = 100f;

	Vector2 pressPos;
	float pressTime;

	static readonly Vector2[] directions = { CardinalDirection.Up, CardinalDirection.Down, CardinalDirection.Left, CardinalDirection.Right,
		CardinalDirection.UpLeft, CardinalDirection.UpRight, CardinalDirection.DownLeft, CardinalDirection.DownRight };
	static readonly Swipe[] swipes = { Swipe.Up, Swipe.Down, Swipe.Left, Swipe.Right, Swipe.UpLeft, Swipe.UpRight, Swipe.DownLeft, Swipe.DownRight };

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			pressPos = Input.mousePosition;
			pressTime = Time.time;
		} else if (Input.GetMouseButtonUp (0)) {
			Vector2 _delta = (Vector2)Input.mousePosition - pressPos;
			if (_delta.magnitude < minSwipeLength)
				return;

			if (OnSwipeDetected != null)
				OnSwipeDetected (nearest (_delta), _delta / (Time.time - pressTime));
		}
	}

	// The direction whose unit vector lies closest to the swipe's.
	static Swipe nearest (Vector2 _delta)
	{
		Swipe _best = Swipe.None;
		float _bestDot = float.MinValue;
		for (int i = 0; i < directions.Length; i++) {
			float _dot = Vector2.Dot (_delta.normalized, directions[i].normalized);
			if (_dot > _bestDot) {
				_bestDot = _dot;
				_best = swipes[i];
			}
		}
		return _best;
	}

	void OnDestroy ()
	{
		// The listeners belong to this scene's objects.
		OnSwipeDetected = null;
	}
}
