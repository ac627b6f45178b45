/*
 * Drives a tappable snail. Every tap restarts one coroutine that lowers the fall count and then
 * branches on the counters and a SimpleTimer found on the first child; a fall count that empties
 * while the snail is stopped hands control to RestoreAction. Death fires the animator's death
 * trigger and destroys the object once that clip has played.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CommonSnail : Snail
{
    private SimpleTimer timer;
    private Animator snailAnimator;

    public override void Start()
    {
        base.Start();
        snailAnimator = GetComponentInChildren<Animator>();
        SetupSnailColor();
        timer = transform.GetChild(0).GetComponent<SimpleTimer>();
    }

    private void SetupSnailColor()
    {
        // Includes inactive children; the shell tint takes trailColor's RGB with alpha forced to
        // 1.
        SpriteRenderer[] sprites = GetComponentsInChildren<SpriteRenderer>(true);

        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].CompareTag("fakeShell"))
            {
                sprites[i].color = new Color(trailColor.r, trailColor.g, trailColor.b);
            }
        }
    }

    IEnumerator tap;
    public override void TapAction()
    {
        // An earlier tap still running is stopped before the new one starts.
        if (tap != null)
            StopCoroutine(tap);
        tap = TapActionCr();
        StartCoroutine(tap);
    }

    IEnumerator TapActionCr()
    {
        AudioController.PlaySound("snailKill", 0.5f);
        snailAnimator.enabled = false;
        gameObject.transform.DOShakeScale(0.25f, new Vector3(0.25f, 0.25f), 10, 90).OnComplete(() =>
        {
            gameObject.transform.DOScale(new Vector3(0.5f, 0.5f, 1), 0.5f);
        });
        CurTapsToFall--;

        // A negative die count resets both counters, restarts the 0.3-second timer and sets the
        // snail painting and moving again.
        if (CurTapsToDie < 0)
        {
            timer.ResetTimer();
            timer.SetTimerInterval(0.3f);
            timer.StartTimer();
            CurTapsToDie = tapsToDie;
            CurTapsToFall = tapsToFall;
            IsPainting = true;
            IsMoving = true;
        }
        else if(timer.GetCurrentTime() > 0 && timer.GetCurrentTime() < 0.3f)
        {
            // Taken when the timer reads between 0 and 0.3 s, so the tap came soon after the last
            // restart; each such tap lowers the die count and restarts the window, and zero calls
            // DieAction.
            CurTapsToDie--;
            timer.ResetTimer();
            timer.SetTimerInterval(0.3f);
            timer.StartTimer();
            if (CurTapsToDie == 0)
            {
                DieAction();
            }
        }
        else if (CurTapsToFall == 1)
        {
            // Taken when the fall count has just reached 1: the snail holds still for a second,
            // then moves on with a full count. A tap in that second stops this coroutine first,
            // leaving IsMoving false.
            CurTapsToDie = tapsToDie;
            timer.ResetTimer();
            timer.SetTimerInterval(0.3f);
            timer.StartTimer();
            IsMoving = false;
            GetComponent<Rigidbody2D>().isKinematic = true;
            yield return new WaitForSeconds(1);
            GetComponent<Rigidbody2D>().isKinematic = false;
            snailAnimator.enabled = true;
            CurTapsToFall = tapsToFall;       
            IsMoving = true;
        }      

        if (CurTapsToFall == 0 && IsMoving == false)
        {
            // A tap during that hold can drop the fall count to 0 with IsMoving still false;
            // physics, animator and counters are then reset before RestoreAction.
            GetComponent<Rigidbody2D>().isKinematic = false;
            snailAnimator.enabled = true;
            DOTween.Kill(gameObject.name);
            CurTapsToDie = tapsToDie;
            CurTapsToFall = tapsToFall;
            IsPainting = false;
            IsMoving = false;
            RestoreAction();
        }
    }

    public override void DieAction()
    {
        GetComponentInChildren<Animator>().enabled = true;
        GetComponent<Rigidbody2D>().isKinematic = true;
        DOTween.Kill(gameObject.name);
        IsPainting = false;
        IsMoving = false;
        snailAnimator.SetTrigger("death");
        StartCoroutine(DisableAfterDeathClip());
    }

    /// <summary>
    /// The snail is removed after the death clip finishes; the animator enters that clip on its next
    /// update, so its length is read a frame later.
    /// </summary>
    IEnumerator DisableAfterDeathClip()
    {
        yield return null;
        Invoke("DisableSnail", LenthAnimation(snailAnimator));
    }


    private float LenthAnimation(Animator animator)
    {
        AnimatorClipInfo[] clipInfos = animator.GetCurrentAnimatorClipInfo(0);
        AnimationClip animationClip = clipInfos[0].clip;
        return animationClip.length;
    }

    private void DisableSnail()
    {
        Scene2minigame1Controller.instance.snails.Remove(gameObject);
        DestroyImmediate(gameObject);
    }
}
