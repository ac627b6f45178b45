/*
 * Scatters the object's child candies and then flies them one by one to a target point. Awake
 * caches every child transform as a candy. Enabling the object then either bursts the candies out
 * at random and spins them before the fly-off, or starts the fly-off at once when IsShop is true.
 * The fly-off sends each candy toward endWaypoint, deactivates it on arrival, and finally hides
 * CandyPanel. OnEnable reads isShop, so IsShop must be set before the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CandyBurst : MonoBehaviour
{
    public Transform endWaypoint;

    private Transform[] candies;
    private bool isShop;

    #region Properties

    public bool IsShop
    {
        get
        {

            return isShop;

        }
        set
        {

            isShop = value;

        }
    }
    #endregion
    #region Unity callbacks
    void Awake ()
    {
        candies = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++ )
        {
            candies[i] = transform.GetChild(i);
        }

    }
    void OnEnable ()
    {
        if(!isShop)
        {
            StartCoroutine(BurstOut());
        }
        else
        {
            MoveAllCandies();
        }
    }
    #endregion
    #region Methods
    /// <summary>
    /// Sets every candy's scale and reactivates it, because MoveCandy leaves each candy inactive
    /// after it arrives.
    /// </summary>
    public void SetScaleForCandies(Vector3 scale)
    {
        if(candies.Length != 0)
        {
            for (int i = 0; i < candies.Length; i++)
            {
                candies[i].localScale = scale;
                candies[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Waits one second, then puts each candy at a random local point. x lies within
    /// ±maxBurstDistance and y is 25 units tighter on each side, so the default 270 gives x
    /// −270..270 and y −245..245. A random 0–0.1 s pause separates the candies.
    /// </summary>
    IEnumerator BurstOut(float maxBurstDistance = 270, float candyMooveDelay = 1)
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i < candies.Length; i++)
        {
            float randomX = Random.Range(-maxBurstDistance, maxBurstDistance);
            float randomY = Random.Range(-maxBurstDistance + 25.0f, maxBurstDistance - 25.0f);
            float rotationSpeed = Random.Range(120,  720);

            yield return new WaitForSeconds(Random.Range(0.0f, 0.1f));

            candies[i].localPosition = new Vector2(randomX, randomY);
            AudioController.PlaySound("candies");
            // Kills any tween still running on this candy, such as an earlier spin or fly-off,
            // before new ones start.
            candies[i].DOKill();
            candies[i].DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack);

            // Each candy spins by 120 to 720 degrees per second until the next burst kills it, using
            // incremental loops.
            candies[i].DOBlendableLocalRotateBy(new Vector3(0,0, rotationSpeed), 1.0f,
                RotateMode.Fast).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        }
        // Starts the fly-off candyMooveDelay seconds after the last candy appears. Invoke finds
        // the method by this name string.
        Invoke("MoveAllCandies", candyMooveDelay);
    }

    void MoveAllCandies()
    {
        StartCoroutine(MoveAllCandiesCoroutine());
    }

    /// <summary>
    /// Candies leave 0.05 s apart, and the panel hides 1 s after the loop ends. With 10 candies the
    /// last one leaves at 0.45 s and lands at 1.45 s, so the panel hides at 1.5 s, after every
    /// candy has arrived.
    /// </summary>
    IEnumerator MoveAllCandiesCoroutine()
    {
        CandyPanel.Instance.ChangeCandiesValue(false);
        for (int i = 0; i < candies.Length; i++)
        {
            MoveCandy(candies[i]);
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1);
        
        CandyPanel.Instance.HidePanel();
    }

  

    void MoveCandy(Transform candy)
    {
        // Flies to endWaypoint's world position as read at call time, over 1 s with an InBack
        // ease.
        candy.DOMove(endWaypoint.position, 1.0f).OnComplete(delegate()
        {
            candy.gameObject.SetActive(false);
        }).SetEase(Ease.InBack);
    }
    #endregion
}
