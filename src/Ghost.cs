/*
 * A ghost that crosses between two waypoints while bobbing and can be sucked in by the cleaner.
 * Move starts both tweens. Entering a trigger tagged cleanerMouth pauses them, and if the ghost
 * stays for intakeTime seconds it awards points and is pulled to the mouth's intake point. Leaving
 * earlier cancels the intake and resumes the tweens. Both the finished crossing and the finished
 * pull end in Suicide, which lowers the scene's ghost count and destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Ghost : MonoBehaviour {
    public GameObject mimicPrefab;
    [Range(0.0f, 1.0f)]
    public float speed = 0.1f;
    public float intakeTime = 1.0f;
    public int points = 10;

    private bool isIntaken;
    private Animator animator;
    private IEnumerator intakeCoroutine;
    private string tempGhostSound;

    void Awake()
    {
        animator = transform.GetChild(0).GetComponent<Animator>();
    }

    public void Move(GhostWaypoint from, GhostWaypoint to)
    {
        float workTime = Random.Range(0.75f, 2.25f);
        float suspenceTime = Random.Range(0.25f, 1.0f);

        transform.position = from.transform.position;

        gameObject.SetActive(true);

        // Mirrors the ghost horizontally when it heads for a right-side waypoint.
        if (to.side == Enums.GhostWaypointScreenSide.Right)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }

        // The crossing takes 1/speed seconds, so speed 0.1 gives 10 s and 0.5 gives 2 s.
        transform.DOMove(to.transform.position, (1.0f/speed)).OnComplete(Suicide);
        // Bobs forever from localY+workTime to localY−workTime, each leg lasting suspenceTime
        // seconds. For example, a workTime of 1 swings the ghost over 2 units.
        transform.DOLocalMoveY((transform.localPosition.y - workTime), suspenceTime).SetLoops(-1, LoopType.Yoyo).ChangeStartValue(transform.localPosition.y + workTime);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "cleanerMouth" && !isIntaken)
        {
            intakeCoroutine = Intake(collision.GetComponent<RearSight>());
            StartCoroutine(intakeCoroutine);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "cleanerMouth" && !isIntaken)
        {
            Exhaust();
        }
    }

    IEnumerator Intake(RearSight rearSight)
    {
        // Pauses every tween on this transform, both the crossing and the bob.
        transform.DOPause();
        animator.SetBool("hold", true);
        PlayGhostSound();
        yield return new WaitForSeconds(intakeTime);

        // From here on, exits no longer cancel the intake and re-entering cannot restart it.
        isIntaken = true;
        ProgressBar.Instance.AddPoints(points);

        animator.SetTrigger("intake");

        transform.DOMove(rearSight.intakePoint.transform.position, intakeTime).OnComplete(delegate ()
        {
            // The integer Random.Range excludes its max, so the clip is catch1, catch2 or catch3.
            AudioController.PlaySound("catch" + Random.Range(1, 4));
            Suicide();
        });
    }

    /// <summary>
    /// Stops this ghost's previous clip first so its clips never overlap, then picks ghost1 or
    /// ghost2.
    /// </summary>
    private void PlayGhostSound()
    {
        if (tempGhostSound != null)
        {
            AudioController.StopSound(tempGhostSound);
        }

        tempGhostSound = "ghost" + Random.Range(1, 3);
        AudioController.PlaySound(tempGhostSound);
    }

    void Exhaust()
    {
        animator.SetBool("hold", false);
        // Stopping the coroutine before its wait ends skips both the points and the pull.
        StopCoroutine(intakeCoroutine);

        transform.DOPlay();
    }

    void Suicide()
    {
        GameObject.FindGameObjectWithTag("scripts").GetComponent<Scene8minigame4>().ghostsCount--;
        Destroy(gameObject);
    }
}
