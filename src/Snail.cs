/*
 * Base behaviour for a painting snail. While IsPainting is set it drops a pooled paint element
 * each time it gets more than half a unit from the last one, and sends untaped paint just ahead of
 * it back to the pool. While IsMoving is set it walks along Direction and takes a new random
 * heading when it touches a tagged border. RestoreAction turns on gravity and frees rotation; when
 * the snail then lands on "ground", OnCollisionEnter2D stops it, tweens it back along the nearer
 * restore path and turns painting and moving back on. Start needs an object tagged "scripts" that
 * carries both the minigame controller, for its pool, and RestorePoints.
 */
using DG.Tweening;
using UnityEngine;

abstract public class Snail : MonoBehaviour
{
    [Header("Snail settings")]
    [Space(6f)]
    public Color trailColor;
    public int tapsToFall;
    public int tapsToDie;
    public float speed;
    /// <summary>
    /// Starts far off-screen, so the first painting Update already sees a distance above 0.5 and
    /// drops a paint element at once.
    /// </summary>
    private Vector2 lastPoint = new Vector2(-100f, -100f);
    /// <summary>
    /// Heading used until the first border contact, when ChangeDirection replaces it.
    /// </summary>
    private Vector2 direction = new Vector2(0.7f, -0.3f);
    private int curTapsToFall;
    private int curTapsToDie;
    private int randomIndex;
    private float defScale;

    private bool isPainting = true;
    private bool isMoving = true;

    private PoolManagerController poolController;
    private RestorePoints restorePoints;
    /// <summary>
    /// Holds the restore sequence built on landing.
    /// </summary>
    private Sequence mySequence;
    private bool down;
    /// <summary>
    /// True from the ground landing until the restore sequence finishes; it blocks a second landing
    /// and keeps IsMoving off meanwhile.
    /// </summary>
    private bool entered;

    private bool istmpPainting = true;
    private bool istmpMoving = true; 

    virtual public void Start()
    {
        GameObject scripts = GameObject.FindWithTag("scripts");
        // The pool comes from the controller on the "scripts" object, not from this snail's own
        // fields.
        poolController = scripts.GetComponent<Scene2minigame1Controller>().pmc;
        restorePoints = scripts.GetComponent<RestorePoints>();
        CurTapsToFall = tapsToFall;
        curTapsToDie = tapsToDie;
    }


    virtual protected void Update()
    {
        if (IsPainting)
        {
            Caster();
            // LastPoint is set to the new paint element's position, not the snail's, and the trail
            // spacing comes from the 0.5 threshold.
            if (GetDistance(LastPoint, gameObject.transform.position) > 0.5f)
            {
                LastPoint = poolController.GetRandomElement(trailColor, gameObject).transform.position;
                AudioController.PlaySound("snailSlime", 0.25f);
            }

        }
        if (IsMoving)
        {
            SnailMove();
        }
        // IsMoving is cleared again every frame while entered is set, so movement stays off until
        // the restore OnComplete clears entered.
        if (entered)
        {
            IsMoving = false;
        }
    }

    virtual protected void Caster()
    {
        // Short cast of radius 0.1 over 0.1 units in the direction of travel, so it only finds
        // paint just ahead.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 0.1f, Direction, 0.1f);
        for (int i = 0; i < hits.Length; i++)
        {
            // Paint held by the magnet (taped) is spared, and a distance above 0.01 skips
            // colliders already overlapping at the cast start, which report zero distance.
            if (hits[i].collider.gameObject.CompareTag("paint") && hits[i].collider.gameObject.GetComponent<Splash>().splashState != Splash.state.taped && hits[i].distance > 0.01f)
            {
                poolController.ResetElement(hits[i].collider.gameObject);
            }
        }
    }

    virtual public void SnailMove()
    {
        // Direction is not normalised; after ChangeDirection its |x| + |y| equals speed, so at
        // speed 2 the snail covers 2 × 2 = 4 units of |x| + |y| per second.
        transform.Translate(Direction * Time.deltaTime * speed);
    }

    virtual protected void ChangeDirection(string mainAxis, int axisSign)
    {
        // randomDir lies in [0, speed] and restDir takes the rest, so |x| + |y| always equals
        // speed.
        float randomDir = Random.Range(0, speed);
        float restDir = speed - Mathf.Abs(randomDir);

        // Only the component across the touched border gets the sign, and the other stays
        // non-negative. With speed 1 and randomDir 0.3, borderRight gives (-0.3, 0.7), heading
        // up-left, and borderTop gives (0.3, -0.7), heading down-right.
        if (mainAxis == "x")
        {
            randomDir *= axisSign;
        }
        else if (mainAxis == "y")
        {
            restDir *= axisSign;
        }
        Direction = new Vector2(randomDir, restDir);

        // Child 1 faces by the sign of its x scale: positive when heading left, negative when
        // heading right.
        if (Direction.x < 0)
            transform.GetChild(1).localScale = new Vector2(Mathf.Abs(transform.GetChild(1).localScale.x),
                                                                 transform.GetChild(1).localScale.y);

        else
         transform.GetChild(1).localScale = new Vector2(Mathf.Abs(transform.GetChild(1).localScale.x) * -1,
                                                              transform.GetChild(1).localScale.y);
    }


    /// <summary>
    /// Empty here; the controller calls it on a tapped painting snail, so subclasses supply the
    /// reaction.
    /// </summary>
    virtual public void TapAction()
    {

    }

    virtual protected void RestoreAction()
    {
        // Plays the fall animation and hands the snail to physics with strong gravity and free
        // rotation; layer 0 is swapped back to 9 when the restore ends.
        GetComponentInChildren<Animator>().SetTrigger("down");
        Rigidbody2D rigit = GetComponent<Rigidbody2D>();
        rigit.gravityScale = 5f;
        rigit.freezeRotation = false;
        gameObject.layer = 0;
    }

    virtual public void DieAction()
    {
        gameObject.SetActive(false);
    }

    virtual protected void OnCollisionStay2D(Collision2D coll)
    {
        // OnCollisionStay2D fires on each physics step of contact, so the heading is re-rolled
        // every step until the snail separates, and only while it is moving.
        if (isMoving)
        {
            switch (coll.gameObject.tag)
            {
                case "borderRight":
                    ChangeDirection("x", -1);
                    break;
                case "borderLeft":
                    ChangeDirection("x", +1);
                    break;
                case "borderTop":
                    ChangeDirection("y", -1);
                    break;
                case "borderBot":
                    ChangeDirection("y", +1);
                    break;
            }
        }
    }

    virtual protected void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.CompareTag("ground"))
        {
            // Ignores further ground hits until the restore sequence clears entered.
            if (!entered)
            {
                IsMoving = false;
                entered = true;
                Rigidbody2D slailRigit = GetComponent<Rigidbody2D>();
                Transform[] restorePath;

                // Takes the path on the nearer side: if the snail is farther from the left point
                // than from the right one, it goes right.
                if (GetDistance(transform.position, restorePoints.GetLeftPoint(0).position) > GetDistance(transform.position, restorePoints.GetRightPoint(1).position))
                {
                    restorePath = restorePoints.RestorePathRight;
                }
                else
                {
                    restorePath = restorePoints.RestorePathLeft;
                }

                // Turns upright in 0.25 s, then plays "snail1" or "snail2" (int range excludes 3)
                // and freezes the body so physics leaves the tweened transform alone.
                transform.DORotate(new Vector3(0f, 0f, 0f), 0.25f).OnComplete(() =>
                {
                    AudioController.PlaySound("snail" + Random.Range(1, 3));
                    slailRigit.constraints = RigidbodyConstraints2D.FreezeAll;
                });

                mySequence = DOTween.Sequence();
                // Waits 3 s, then follows a 6 s linear path through two fixed waypoints and a
                // third offset by up to 1.5 units on each axis, so each restore ends at a slightly
                // different spot.
                mySequence.PrependInterval(3)
                .Append((transform.DOPath(new Vector3[] { restorePath[0].position, restorePath[1].position, new Vector3(restorePath[2].position.x + Random.Range(-1.5f, 1.5f), restorePath[2].position.y + Random.Range(-1.5f, 1.5f)), }, 6, PathType.Linear, PathMode.Sideways2D, 10).OnWaypointChange((index) =>
                {
                    // On each waypoint change the snail faces toward that waypoint's x, using the
                    // unshifted restore point.
                    if (restorePath[index].position.x > gameObject.transform.position.x)
                        transform.GetChild(1).localScale = new Vector2(Mathf.Abs(transform.GetChild(1).localScale.x) * -1,
                                                                 transform.GetChild(1).localScale.y);
                    else
                        transform.GetChild(1).localScale = new Vector2(Mathf.Abs(transform.GetChild(1).localScale.x),
                                                              transform.GetChild(1).localScale.y);
                }).SetEase(Ease.Linear)))
                .OnComplete(() =>
                {
                    // Gravity is switched off so the snail stays where the path ended.
                    slailRigit.gravityScale = 0;
                    transform.GetChild(1).localScale = new Vector2(Mathf.Abs(transform.GetChild(1).localScale.x) * -1,
                                                                transform.GetChild(1).localScale.y);

                    // Facing is matched to the Direction kept from before the fall.
                    if (Direction.x > 0)
                    {
                        transform.GetChild(1).localScale = new Vector2(Mathf.Abs(transform.GetChild(1).localScale.x) * -1,
                                                                   transform.GetChild(1).localScale.y);
                    }
                    else
                    {
                        transform.GetChild(1).localScale = new Vector2(Mathf.Abs(transform.GetChild(1).localScale.x),
                                                                 transform.GetChild(1).localScale.y);
                    }
                    slailRigit.constraints = RigidbodyConstraints2D.None;
                    // Leaves only rotation frozen, so the body can move again but stays upright.
                    slailRigit.constraints = RigidbodyConstraints2D.FreezeRotation;
                    gameObject.layer = 9;
                    IsPainting = true;
                    IsMoving = true;
                    // entered is cleared here, so Update stops forcing IsMoving off and the snail
                    // resumes walking.
                    entered = false;
                    Down = false;
                    GetComponentInChildren<Animator>().SetTrigger("idle");
                });
            }
        }
    }

    public int RandomIntExcept(int min, int max, int except)
    {
        // Int Random.Range excludes max - 1, and values at or above except shift up by one. With
        // min 0, max 5 and except 2, the base is 0 to 3, so the result is one of 0, 1, 3 or 4.
        var random = Random.Range(min, max - 1);

        if (random >= except)
        {
            random += 1;
        }

        return random;
    }

    public float GetDistance(Vector2 obj1, Vector2 obj2)
    {
        return Vector2.Distance(obj1, obj2);
    }

    public bool IsPainting
    {
        get
        {
            return isPainting;
        }

        set
        {
            isPainting = value;
        }
    }

    public int CurTapsToDie
    {
        get
        {
            return curTapsToDie;
        }

        set
        {
            curTapsToDie = value;
        }
    }

    public bool IsMoving
    {
        get
        {
            return isMoving;
        }

        set
        {
            isMoving = value;
        }
    }

    public Vector2 LastPoint
    {
        get
        {
            return lastPoint;
        }

        set
        {
            lastPoint = value;
        }
    }

    public Vector2 Direction
    {
        get
        {
            return direction;
        }

        set
        {
            direction = value;
        }
    }

    public int CurTapsToFall
    {
        get
        {
            return curTapsToFall;
        }

        set
        {
            curTapsToFall = value;
        }
    }

    public bool Down
    {
        get
        {
            return down;
        }

        set
        {
            down = value;
        }
    }
}
