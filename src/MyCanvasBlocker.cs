/*
 * Passes pointer clicks on this UI element to OnClick subscribers; with none subscribed, a click
 * does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MyCanvasBlocker : MonoBehaviour, IPointerClickHandler
{
    public delegate void ActionCallback();

    public event ActionCallback OnClick;

    private void Action()
    {
        if (OnClick != null)
            OnClick();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        Action();
    }
}
