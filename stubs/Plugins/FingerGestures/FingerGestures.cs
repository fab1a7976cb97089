// Stand-in for the FingerGestures plugin: put on an object of the scene, it reads the engine's
// touches each frame and raises the finger down, up and drag events (a drag begins at the first
// move and moves from the next). No other gesture is told.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection
	{
		Right,
		Left,
		Up,
		Down,
	}

	public delegate void FingerEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerDragEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerSwipeEventHandler(int fingerIndex, Vector2 startPos, SwipeDirection direction, float velocity);
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos, int tapCount);

	public static event FingerEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerDragEventHandler OnFingerDragBegin;
	public static event FingerDragEventHandler OnFingerDragMove;
	public static event FingerEventHandler OnFingerDragEnd;
	public static event FingerSwipeEventHandler OnFingerSwipe;
	public static event FingerTapEventHandler OnFingerTap;
	public static event FingerEventHandler OnFingerStationaryBegin;
	public static event FingerUpEventHandler OnFingerStationary;
	public static event FingerUpEventHandler OnFingerStationaryEnd;
	public static event FingerEventHandler OnFingerLongPress;

	const int MaxFingers = 10;
	readonly bool[] mDragging = new bool[MaxFingers];
	readonly Vector2[] mLastPos = new Vector2[MaxFingers];
	readonly float[] mDownTime = new float[MaxFingers];

	void Update()
	{
		foreach (Touch t in Input.touches)
		{
			int i = t.fingerId;
			switch (t.phase)
			{
			case TouchPhase.Began:
				mDownTime[i] = Time.time;
				mLastPos[i] = t.position;
				if (OnFingerDown != null)
					OnFingerDown(i, t.position);
				break;
			case TouchPhase.Moved:
				// The first Moved phase starts a drag at once and raises no move event for that
				// step, while the plugin waits until the finger has moved past a distance
				// threshold.
				if (!mDragging[i])
				{
					mDragging[i] = true;
					if (OnFingerDragBegin != null)
						OnFingerDragBegin(i, t.position, mLastPos[i]);
				}
				else if (OnFingerDragMove != null)
					OnFingerDragMove(i, t.position, t.position - mLastPos[i]);
				mLastPos[i] = t.position;
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if (mDragging[i] && OnFingerDragEnd != null)
					OnFingerDragEnd(i, t.position);
				mDragging[i] = false;
				if (OnFingerUp != null)
					OnFingerUp(i, t.position, Time.time - mDownTime[i]);
				break;
			}
		}
	}
}
