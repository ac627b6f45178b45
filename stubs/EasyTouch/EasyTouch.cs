// Stand-in for EasyTouch (global EasyTouch, Gesture): touch, drag and swipe events read from the engine stand-in's Input each frame.
using UnityEngine;

public class Gesture
{
    /// <summary>Screen position of the touch.</summary>
    public Vector2 position;
    /// <summary>Move since the touch started, in screen units.</summary>
    public Vector2 swipeVector;
    public EasyTouch.SwipeDirection swipe;
    /// <summary>The object under the press, kept for the whole touch.</summary>
    public GameObject pickedObject;

    public Vector3 GetTouchToWorldPoint(float z) => Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
}

public class EasyTouch
{
    public delegate void GestureHandler(Gesture gesture);
    public enum SwipeDirection { None, Left, Right, Up, Down }

    public static event GestureHandler On_TouchStart, On_TouchDown, On_TouchUp, On_DragStart, On_Drag, On_DragEnd, On_SwipeEnd;

    /// <summary>Layers whose colliders can be picked by a touch (all by default).</summary>
    public static int pickableLayers = -1;
    /// <summary>Screen pixels a touch must move to become a drag or a swipe.</summary>
    const float Threshold = 10f;

    static bool touching, dragging, swiping;
    static Vector2 start;
    static GameObject picked;

    internal static void Tick()
    {
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            touching = true;
            dragging = swiping = false;
            start = pos;
            Camera cam = Camera.main;
            picked = cam == null ? null : Physics2D.Topmost(cam.ScreenToWorldPoint(pos), pickableLayers)?.gameObject;
            Raise(On_TouchStart, pos);
        }
        if (!touching) return;
        if (Input.GetMouseButton(0))
        {
            Raise(On_TouchDown, pos);
            if (dragging) Raise(On_Drag, pos);
            else if (!swiping && (pos - start).magnitude > Threshold)
            {
                if (picked != null) { dragging = true; Raise(On_DragStart, pos); }
                else swiping = true;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            Raise(On_TouchUp, pos);
            if (dragging) Raise(On_DragEnd, pos);
            if (swiping) Raise(On_SwipeEnd, pos);
            touching = dragging = swiping = false;
            picked = null;
        }
    }

    static void Raise(GestureHandler handler, Vector2 pos)
    {
        Vector2 move = pos - start;
        handler?.Invoke(new Gesture { position = pos, swipeVector = move, swipe = Direction(move), pickedObject = picked });
    }

    /// <summary>The main direction of a move.</summary>
    static SwipeDirection Direction(Vector2 move)
    {
        if (move.magnitude <= Threshold) return SwipeDirection.None;
        if (Mathf.Abs(move.x) >= Mathf.Abs(move.y)) return move.x < 0 ? SwipeDirection.Left : SwipeDirection.Right;
        return move.y < 0 ? SwipeDirection.Down : SwipeDirection.Up;
    }

    internal static void ResetStatics()
    {
        On_TouchStart = On_TouchDown = On_TouchUp = On_DragStart = On_Drag = On_DragEnd = On_SwipeEnd = null;
        pickableLayers = -1;
        touching = dragging = swiping = false;
        start = Vector2.zero;
        picked = null;
    }
}
