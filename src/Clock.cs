/*
 * Fills an image from its current amount to full over the given seconds and raises OnTimeEnd when
 * done. Meanwhile, Update turns the arrow by fillAmount times -360 degrees, so half full gives
 * -180.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    public delegate void TimeEndHandler();

    public Image filler;
    public RectTransform arrow;

    public event TimeEndHandler OnTimeEnd;

    public void ClockStart(float time)
    {
        filler.DOFillAmount(1, time).SetEase(Ease.Linear).OnComplete(() => OnTimeEnd());
    }

    void Update()
    {
        arrow.rotation = Quaternion.Euler(
            arrow.rotation.x,
            arrow.rotation.y,
            filler.fillAmount * -360);
    }
}
