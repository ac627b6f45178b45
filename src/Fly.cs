/*
 * Moves a fly along an endless chain of random closed Catmull-Rom paths and turns it toward a
 * point just ahead on the path at each tween update. A repeating MakeClone call splits the fly in
 * two while Scene6minigame3Controller's FliesCount is below MaxFlies. A Stuned flag keeps a new
 * clone still until the split finishes. TapAction pauses the path, resumes it after one second,
 * and counts quick taps so the fly dies once enough land in a row.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Fly : MonoBehaviour
{
    
    /// <summary>
    /// Kept between 0 and 1; SpeedToTime turns it into a duration, so a higher speed gives a
    /// shorter path.
    /// </summary>
    [Range(0, 1), Header("Fly settings")] public float speed;
    public int timeToSplit;
    public int tapsToDie;
    public GameObject dieParticle;
    
    private Vector2 direction = new Vector2(0.7f, -0.3f);
    private bool mooving = true;
    private bool stuned;
    public Animator flyAnimator;
    /// <summary>
    /// Countdown from SpeedToTime(speed) that GetNextMoovePoint uses to estimate progress along the
    /// current path.
    /// </summary>
    private float mooveTime;
    /// <summary>
    /// Taps still needed to kill the fly; restored to tapsToDie when a tap comes too late.
    /// </summary>
    private int curTapsToDie;
    private Vector2 lastPoint;
    private Tween path;
    private Tween reMove;
    public SimpleTimer timer;

    private void Start()
    {
        // Int Range excludes the upper bound, so 20 becomes a value from 15 to 24. A clone copies
        // the already randomized value and rerolls it in its own Start.
        timeToSplit = UnityEngine.Random.Range(timeToSplit - 5, timeToSplit + 5);
        curTapsToDie = tapsToDie;
        // First split comes after 2.5 to 3 s, then one every timeToSplit seconds.
        InvokeRepeating("MakeClone", UnityEngine.Random.Range(2.5f, 3f), timeToSplit);
        // Clones arrive with Stuned set by MakeClone, so they wait for its delayed FlyMove instead
        // of starting here.
        if (!Stuned)
        {
            FlyMove();
        }
    }

    void Update()
    {
        // GetNextMoovePoint is also called from the path's OnUpdate, so while flying mooveTime
        // drops by about twice deltaTime per frame, which matches a path that runs in half of
        // mooveTime.
        if (mooving && !Stuned)
            GetNextMoovePoint();
        if(path != null)
        {
            // Keeps the path tween in step with changes to Time.timeScale.
            path.timeScale = Time.timeScale;
        }    
    }

    public void FlyMove()
    {
        AudioController.PlaySound("fly" + UnityEngine.Random.Range(1, 3));
        Stuned = false;
        FlyAnimator.SetBool("stun", Stuned);

        lastPoint = transform.position;

        // Ten random points inside the play area. The first and last are overwritten with the
        // current position so each path ends where it began and the next one starts from there.
        Vector3[] movePoints = new Vector3[10];
        for (int i = 0; i < movePoints.Length; i++)
        {
            movePoints[i] = new Vector2(UnityEngine.Random.Range(-7.5f, 7.5f),
                UnityEngine.Random.Range(-2.6f, 3.5f));
        }

       
        movePoints[0] = lastPoint;
        movePoints[movePoints.Length - 1] = lastPoint;

        mooveTime = SpeedToTime(speed);

        // Path duration is half of SpeedToTime: speed 0.9 gives 90 s of mooveTime and a 45 s path.
        // OnComplete builds a new path, so flight loops until the tween is killed.
        path = transform.DOPath(movePoints, SpeedToTime(speed)/2, PathType.CatmullRom, PathMode.Sidescroller2D)
                              .OnUpdate(() =>
                                {
                                    gameObject.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0f);
                                    Vector3 MoveDirection = GetNextMoovePoint() - transform.position; //направление слдующей точки по пути
                                    float roatationAxis = Mathf.Atan2(MoveDirection.y, MoveDirection.x) * Mathf.Rad2Deg; //находим градусы по координатам
                                    // Subtracting 90 degrees turns the sprite's up axis toward the
                                    // direction of travel.
                                    transform.rotation = Quaternion.AngleAxis(roatationAxis - 90, Vector3.forward); //задаем новый угок поворота
                                }
                             ).SetEase(Ease.Linear).OnComplete(() => FlyMove()); //передручиваем для бесконечного полета
        

    }
    private float SpeedToTime(float speed)
    {
        // Speed 0.9 gives 90 and speed 0 gives 990; values near 0.99 give times near zero.
        return Mathf.Abs(0.99f - speed) * 1000;
    }

    private Vector3 GetNextMoovePoint()
    {
        mooveTime -= Time.deltaTime;

        // Example with a 90 s time after 9 s of flight: mooveTime is about 72, 72/90 = 0.8, and
        // |0.8 - 1.015| = 0.215. The 45 s path is then at 0.2, so the sample lies 0.015 ahead.
        float percentOfMoovePath = Mathf.Abs((mooveTime/SpeedToTime(speed)) - 0.015f - 1f);
        
        Vector3 newPosition = path.PathGetPoint(percentOfMoovePath);

        Debug.DrawLine(Vector3.zero, newPosition, Color.red);
        return newPosition;
                
    }
    
    public void TapAction()
    {
        AudioController.PlaySound("snailKill", 0.5f);
        mooving = false;
        FlyAnimator.SetBool("stun", !mooving);

        path.Pause();
        reMove.Kill();

        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        gameObject.transform.DOShakeScale(0.28f, new Vector3(0.5f, 0.5f, 0f), 10, 90f).OnComplete(() =>
        {
            gameObject.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.5f);
        });

        // First tap of a series: counts it and opens a 0.3 s window for the next one.
        if (curTapsToDie == tapsToDie)
        {
            curTapsToDie--;
            timer.ResetTimer();
            timer.SetTimerInterval(0.3f);
            timer.StartTimer();
        }
        else if (timer.GetCurrentTime() > 0 && timer.GetCurrentTime() < 0.3f)
        {
            // A tap counts only while the timer reads strictly between 0 and 0.3. With tapsToDie
            // 3, three taps in a row, each inside the window, bring the count to 0.
            curTapsToDie--;
            timer.ResetTimer();
            timer.SetTimerInterval(0.3f);
            timer.StartTimer();
            if (curTapsToDie == 0)
            {
                
                // The fly leaves the shared count before it is destroyed, and the return skips the
                // delayed resume below.
                Scene6minigame3Controller.instance.FliesCount--;
                DieAction();
                return;
            }
        }
        else
        {            
            // Too slow: the series starts over, and the count is reset again one second later.
            curTapsToDie = tapsToDie;
            timer.ResetTimer();
            timer.SetTimerInterval(0.3f);
            timer.StartTimer();
            
            DOVirtual.DelayedCall(1f, () => {
                curTapsToDie = tapsToDie;
            });
        }
        


        // Stored so that a further tap can kill this resume before it fires and start its own
        // one-second wait.
        reMove = DOVirtual.DelayedCall(1, () =>
        {
            mooving = true;
            FlyAnimator.SetBool("stun", !mooving);
            path.Play();
        });
    }

    public void MakeClone()
    {
        // Once the cap is reached the flag is set, and while it stays true later calls skip the
        // split.
        if(Scene6minigame3Controller.instance.MaxFlies <= Scene6minigame3Controller.instance.FliesCount)
        {
            Scene6minigame3Controller.instance.EnoughFlies = true;
            return;
        }

        if (!Scene6minigame3Controller.instance.EnoughFlies)
        {
            Stuned = true;
            FlyAnimator.SetBool("stun", Stuned);
            Scene6minigame3Controller.instance.FliesCount++;
            // Kill(false) stops the path without completing it, so its OnComplete does not start a
            // new path while the fly is stunned.
            path.Kill(false);
            gameObject.transform.DOShakeScale(1f, 1f, 10, 90f).OnComplete(() =>
            {
                GameObject clone = Instantiate(gameObject);
                // Marking the clone stunned before its Start runs keeps it from flying off on its
                // own.
                clone.GetComponent<Fly>().Stuned = true;
                clone.GetComponent<Fly>().FlyAnimator.SetBool("stun", clone.GetComponent<Fly>().Stuned);
                clone.name = clone.name.Replace("(Clone)", " ");
                Vector2 dir = new Vector2(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(-3f, 3f));
                // Equal and opposite impulses push the two flies apart.
                GetComponent<Rigidbody2D>().AddForce(dir * 8f, ForceMode2D.Impulse);
                clone.GetComponent<Rigidbody2D>().AddForce(-dir * 8f, ForceMode2D.Impulse);
                // Both switch to layer 0 after 0.5 s and go back to layer 11 when they start
                // flying again, 1.5 to 2 s after the split.
                DOVirtual.DelayedCall(0.5f, () => { gameObject.layer = 0; clone.layer = 0; });
                DOVirtual.DelayedCall(UnityEngine.Random.Range(1.5f, 2f), () =>
                {
                    gameObject.layer = 11;
                    clone.layer = 11;
                    FlyMove();
                    clone.GetComponent<Fly>().FlyMove();
                });

            });


        }
        
    }


    public void DieAction()
    {
        Instantiate(dieParticle, transform.position, Quaternion.identity);
        AudioController.PlaySound("flyDeath");
        DestroyImmediate(gameObject);
    }


    public int RandomIntExcept(int min, int max, int except)
    {
        // Draws from min to max-2 and shifts any value at or above except up by one. With min 0,
        // max 5 and except 2, the result is 0, 1, 3 or 4.
        int index = UnityEngine.Random.Range(min, max - 1);
        if (index >= except)
        {
            ++index;
        }

        return index;
    }
    public float GetDistance(Vector2 obj1, Vector2 obj2)
    {
        return Vector2.Distance(obj1, obj2);
    }


    public Vector2 Direction
    {
        get => direction;
        set => direction = value;
    }

    public bool Stuned
    {
        get => stuned;
        set => stuned = value;
    }

    public Animator FlyAnimator
    {
        get => flyAnimator;
        set => flyAnimator = value;
    }

    
}
