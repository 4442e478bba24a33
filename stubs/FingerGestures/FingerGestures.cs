// Stand-in for the FingerGestures plug-in's gesture events: raises OnTap and OnSwipe from the
// mouse input that the host sets.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void TapEventHandler(Vector2 fingerPos);
	public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, float velocity);

	public static event TapEventHandler OnTap;
	public static event SwipeEventHandler OnSwipe;

	/// <summary>A press and release closer than this (pixels) is a tap.</summary>
	public float tapDistance = 10f;
	/// <summary>A press and release at least this far apart (pixels) is a swipe.</summary>
	public float swipeDistance = 50f;

	Vector2 start;
	float startTime;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			start = Input.mousePosition;
			startTime = Time.time;
		}
		if (!Input.GetMouseButtonUp(0)) return;
		Vector3 move = Input.mousePosition - (Vector3)start;
		if (move.magnitude < tapDistance)
		{
			if (OnTap != null) OnTap(Input.mousePosition);
		}
		else if (move.magnitude >= swipeDistance && OnSwipe != null)
		{
			SwipeDirection direction = Mathf.Abs(move.x) >= Mathf.Abs(move.y)
				? (move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left)
				: (move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
			OnSwipe(start, direction, move.magnitude / Mathf.Max(Time.time - startTime, Time.deltaTime));
		}
	}
}
