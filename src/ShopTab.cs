/*
 * Abstract carousel for shop items, where subclasses supply the items through GetItems and react
 * to a move through OnItemsShifted. A scroll moves every item to a neighbour's parent while
 * shrinking and sliding it. After scrollAnimDuration it calls OnItemsShifted, recenters each item
 * and grows it back. isScrolling blocks swipes during a run, though ScrollLeft and ScrollRight do
 * not check it, and OnEnable completes a run cut short by disabling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public abstract class ShopTab : MonoBehaviour
{
    public float scrollAnimDuration = 0.25f;
    public float scrollShiftDistance = 150f;
    private bool isScrolling;


    public void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled tab ignores swipes and re-enabling
        // adds no second handler.
        EasyTouch.On_SwipeEnd += OnSwipe;

        // The scroll coroutine stopped when the object was disabled, so its end is done here.
        if (isScrolling)
        {
            isScrolling = false;
            OnItemsShifted();
            foreach (Transform item in GetItems())
            {
                // Stops leftover tweens so they cannot move or scale the item after this reset.
                item.DOKill();
                item.localPosition = Vector3.zero;
                item.localScale = Vector3.one;
            }
        }
    }

    public void OnDisable()
    {
        EasyTouch.On_SwipeEnd -= OnSwipe;
    }

    protected virtual void Awake()
    {
        // Sets the global default ease for every DOTween tween created without its own ease.
        DG.Tweening.DOTween.defaultEaseType = Ease.InOutSine;
    }

    public void ScrollLeft()
    {
        StartCoroutine(ScrollLeftCoroutine(GetItems()));
    }

    public void ScrollRight()
    {
        StartCoroutine(ScrollRightCoroutine(GetItems()));
    }

    void OnSwipe(Gesture gesture)
    {
        if (!isScrolling)
        {
            if (gesture.swipe == EasyTouch.SwipeDirection.Left)
            {
                ScrollLeft();
            }
            else if (gesture.swipe == EasyTouch.SwipeDirection.Right)
            {
                ScrollRight();
            }
        }
    }

    IEnumerator ScrollLeftCoroutine(Transform[] items)
    {
        isScrolling = true;

        // Parents are read before any reparenting, since the loop below changes them and a later
        // item would otherwise read its neighbour's new parent.
        Transform[] newParents = new Transform[items.Length];

        for (int i = 0; i < newParents.Length; i++)
        {
            newParents[i] = items[i].parent;
        }

        for (int i = 0; i < items.Length; i++)
        {
            ///Getting new parent.
            if (i == 0)
            {
                // Each item takes the previous item's parent and the first wraps to the last: A,
                // B, C in H0, H1, H2 end in H2, H0, H1.
                items[i].SetParent(newParents[items.Length - 1], true);
            }
            else
            {
                items[i].SetParent(newParents[i - 1], true);
            }

            items[i].DOScale(0, scrollAnimDuration);
            // SetParent kept the world position, so the slide starts from the item's old spot
            // expressed in the new parent's space.
            items[i].DOLocalMoveX(items[i].localPosition.x - scrollShiftDistance, scrollAnimDuration);
        }

        yield return new WaitForSeconds(scrollAnimDuration);


        ///Place everything in the middle, start approacing their original sizes.
        OnItemsShifted();


        for (int i = 0; i < items.Length; i++)
        {
            items[i].localPosition = new Vector3(0, 0, 0);
            items[i].DOScale(1f, scrollAnimDuration);
        }

        // The extra 0.25 s keeps swipes blocked after the regrow starts, which is 0.75 s in total
        // with the default duration.
        yield return new WaitForSeconds(scrollAnimDuration + 0.25f);

        isScrolling = false;
    }

    IEnumerator ScrollRightCoroutine(Transform[] items)
    {
        isScrolling = true;

        Transform[] newParents = new Transform[items.Length];

        for (int i = 0; i < newParents.Length; i++)
        {
            newParents[i] = items[i].parent;
        }

        for (int i = 0; i < items.Length; i++)
        {
            ///Getting new parent.
            if (i == items.Length - 1)
            {
                // Each item takes the next item's parent and the last wraps to the first: A, B, C
                // in H0, H1, H2 end in H1, H2, H0.
                items[i].SetParent(newParents[0], true);
            }
            else
            {
                items[i].SetParent(newParents[i + 1], true);
            }

            items[i].DOScale(0, scrollAnimDuration);
            items[i].DOLocalMoveX(items[i].localPosition.x + scrollShiftDistance, scrollAnimDuration);
        }

        yield return new WaitForSeconds(scrollAnimDuration);


        ///Place everything in the middle, start approacing their original sizes.
        OnItemsShifted();


        for (int i = 0; i < items.Length; i++)
        {
            items[i].localPosition = new Vector3(0, 0, 0);
            items[i].DOScale(1f, scrollAnimDuration);
        }

        yield return new WaitForSeconds(scrollAnimDuration + 0.25f);

        isScrolling = false;
    }

    protected abstract void OnItemsShifted();

    protected abstract Transform[] GetItems();

}
