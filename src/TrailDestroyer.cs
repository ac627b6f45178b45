/*
 * A Snail variant that pops in each time it is enabled, cleans "paint" splashes along its path
 * until its child timer runs out, and then shrinks and disables itself. Start is left empty, which
 * replaces Snail's start-up, and OnEnable does the set-up instead so the object can be reused by
 * toggling it active.
 */
using DG.Tweening;
using UnityEngine;

public class TrailDestroyer : Snail
{
    public int washTime;

    private SimpleTimer timer;

    private bool isWashDone;

    public override void Start()
    {

    }

    void OnEnable()
    {
        IsPainting = true;
        IsMoving = true;

        isWashDone = false;
        timer = transform.GetChild(0).GetComponent<SimpleTimer>();
        transform.DOScale(new Vector2(1, 1), 0.5f).SetEase(Ease.OutElastic);
        timer.SetTimerInterval(washTime);
        timer.StartTimer();
    }

    void Finish()
    {
        IsPainting = false;
        // IsMoving stays true, so it keeps travelling while it shrinks.
        IsMoving = true;

        // Reset once shrunk so that the next enable starts with the wash pending again.
        transform.DOScale(Vector2.zero , 0.5f).OnComplete(() => { isWashDone = false; gameObject.SetActive(false); });

    }

    protected override void Update()
    {
        if (!isWashDone)
        {
            // A negative reading means the timer has passed zero. isWashDone makes Finish run once
            // per enable.
            if (timer.GetCurrentTime() < 0)
            {
                isWashDone = true;
                Finish();
            }
        }

        if (IsPainting)
        {
            Caster();
        }

        if (IsMoving)
        {
            SnailMove();
        }
    }


    protected override void Caster()
    {
        // Casts a circle of radius 0.25 for 0.1 units along Direction and calls TapAction on each
        // paint splash it touches.
        RaycastHit2D[] rayhits = Physics2D.CircleCastAll(transform.position, 0.25f, Direction, 0.1f);

        for (int i = 0; i < rayhits.Length; i++)
        {
            if (rayhits[i].collider.gameObject.CompareTag("paint"))
            {
                if (rayhits[i].collider.gameObject != null)
                {
                    rayhits[i].collider.GetComponent<Splash>().TapAction();
                }
            }
        }

    }
}
