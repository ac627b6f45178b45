/*
 * Lets the player steer the cleaner by touch through EasyTouch events, which are subscribed only
 * while the component is enabled. A touch on empty space jumps the cleaner there. A touch on the
 * cleaner starts a drag in which it follows the finger and tilts by how far it has moved ahead of
 * a lagging reference point. Releasing straightens it and lets the reference catch up.
 */
using UnityEngine;
using DG.Tweening;

public class CleanerController : MonoBehaviour
{
    private Vector3 dragStartPos;
    private float prevSwipeVectorX;

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchStart;
        EasyTouch.On_TouchDown += OnTouchDown;
        EasyTouch.On_TouchUp += OnTouchUp;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchStart;
        EasyTouch.On_TouchDown -= OnTouchDown;
        EasyTouch.On_TouchUp -= OnTouchUp;
    }

    private void OnTouchStart(Gesture gesture)
    {
        if (gesture.pickedObject == null)
        {
            // Adds the offset from the first child to the pivot, so that child, not the pivot,
            // lands on the touch point 10 units from the camera.
            Vector3 inMouthOffset = transform.GetChild(0).position;
            transform.position = gesture.GetTouchToWorldPoint(10) + (transform.position - inMouthOffset);
        }
        else
        {
            if (gesture.pickedObject == this.gameObject)
            {
                dragStartPos = transform.position;
            }
        }
    }

    private void OnTouchDown(Gesture gesture)
    {
        if (gesture.pickedObject == this.gameObject)
        {
            // Starts a fresh 0.2 s tween on every touch-down event, pulling dragStartPos toward
            // the current position so that it trails the cleaner.
            DOTween.To(() => dragStartPos, x => dragStartPos = x, transform.position, 0.2f);
            transform.position = gesture.GetTouchToWorldPoint(10);

            // The tilt is −10 degrees per unit of lead, clamped to ±25: 1.5 units right gives
            // −15°, and 4 units left gives +25°. It is skipped while the release tween runs, so
            // the two rotations do not fight.
            if (!DOTween.IsTweening("releaseRotation"))
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Clamp(-10 * (transform.position.x - dragStartPos.x), -25, 25)));

            prevSwipeVectorX = gesture.swipeVector.x;
        }
    }

    bool SameSign(float num1, float num2)
    {
        // A zero counts as matching either sign.
        return ((num1 >= 0) && (num2 >= 0)) || ((num1 <= 0) && (num2 <= 0));
    }

    private void OnTouchUp(Gesture gesture)
    {
        ReleaseClenaer();
    }

    public void ReleaseClenaer()
    {
        // The id lets OnTouchDown detect this tween through DOTween.IsTweening.
        transform.DOLocalRotate(Vector3.zero, 0.2f).SetId("releaseRotation");
        DOTween.To(() => dragStartPos, x => dragStartPos = x, transform.position, 0.2f);
    }
}
