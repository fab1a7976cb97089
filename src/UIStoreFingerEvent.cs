/*
 * Rotates the object it is attached to around the Y axis as a finger drags horizontally. It
 * subscribes to FingerGestures events while enabled and unsubscribes when disabled. prePos holds
 * the last drag position, so each move event applies only the change since the previous one.
 */
using UnityEngine;
// Move player model left and right
public class UIStoreFingerEvent : MonoBehaviour
{
    private Vector2 prePos;

    // register callbacks
    private void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so a disabled or destroyed object stops
        // receiving gesture events.
        FingerGestures.OnFingerDown += OnFingerDown;
        FingerGestures.OnFingerUp += OnFingerUp;

        FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += OnFingerDragEnd;

        FingerGestures.OnFingerSwipe += OnFingerSwipe;
        FingerGestures.OnFingerTap += OnFingerTap;

        FingerGestures.OnFingerStationaryBegin += OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary += OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd += OnFingerStationaryEnd;

        FingerGestures.OnFingerLongPress += OnFingerLongPress;
    }

    //OnDisable
    private void OnDisable()
    {
        // unregister callbacks
        FingerGestures.OnFingerDown -= OnFingerDown;
        FingerGestures.OnFingerUp -= OnFingerUp;

        FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;

        FingerGestures.OnFingerSwipe -= OnFingerSwipe;
        FingerGestures.OnFingerTap -= OnFingerTap;

        FingerGestures.OnFingerStationaryBegin -= OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary -= OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd -= OnFingerStationaryEnd;

        FingerGestures.OnFingerLongPress -= OnFingerLongPress;
    }

    //OnFingerDown
    private void OnFingerDown(int fingerIndex, Vector2 fingerPos)
    {
    }

    //OnFingerUp
    private void OnFingerUp(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
    }

    //OnFingerDragBegin
    private void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        // Seeds prePos so the first move measures from where the drag began.
        prePos = fingerPos;
    }

    //OnFingerDragEnd
    private void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
    }

    //OnFingerDragMove
    private void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        // Turns 0.5 degrees per horizontal pixel, in the opposite sign. For example, dragging 40
        // pixels right adds -20 degrees of yaw.
        transform.eulerAngles += new Vector3(0, -(fingerPos.x - prePos.x) * 0.5f, 0);
        // Updating prePos after each move keeps the rotation incremental rather than growing from
        // the drag start.
        prePos = fingerPos;
    }

    //OnFingerSwipe
    private void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
    }

    //OnFingerTap
    private void OnFingerTap(int fingerIndex, Vector2 fingerPos, int tapCount)
    {
    }

    //OnFingerStationaryBegin
    private void OnFingerStationaryBegin(int fingerIndex, Vector2 fingerPos)
    {
    }

    //OnFingerStationary
    private void OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
    }

    //OnFingerStationaryEnd
    private void OnFingerStationaryEnd(int fingerIndex, Vector2 fingerPos, float elapsedTime)
    {
    }

    //OnFingerLongPress
    private void OnFingerLongPress(int fingerIndex, Vector2 fingerPos)
    {
    }

    //GetWorldPos
    private Vector3 GetWorldPos(Vector2 screenPos)
    {
        Camera cam = Camera.main;
        // Uses the z distance between the object and Camera.main as the depth, so the screen point
        // maps onto the object's plane. This needs a camera tagged as main.
        return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, Mathf.Abs(transform.position.z - cam.transform.position.z)));
    }
}
