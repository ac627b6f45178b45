/*
 * Walks a creature in to eat snails. On enable it runs to points[0], turns round and starts
 * EatSnail, which picks a random object tagged "snail", moves endPoint out to it, pulls it back
 * and destroys it. It repeats this at one-second intervals until countToEat snails are eaten or
 * none remain, then runs to points[1] and deactivates. Each eaten snail is also removed from the
 * minigame controller's snails list, which the level's end check depends on. Space starts a hunt
 * and Left Control sends the creature away from the keyboard.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class SnailDestroyer : MonoBehaviour
{
    [SerializeField] private Vector2[] points;
    [SerializeField] private Transform endPoint;
    [SerializeField] private int countToEat;

    private Transform destrTransform;
    private Animator destrAnimator;
    private Vector2 startPos;
    private bool isHunting;
    /// <summary>
    /// Configured count saved on enable and written back into countToEat when a hunt ends.
    /// </summary>
    private int countToEatTemp;

    void OnEnable()
    {
        countToEatTemp = countToEat;
        // Despawn puts the creature back here before deactivating, so the next enable starts its
        // run from the same spot.
        startPos = transform.position;
        destrTransform = gameObject.transform;
        destrAnimator = gameObject.transform.GetChild(0).GetComponent<Animator>();
        SpawnDestroyer();
    }
    void Update()
    {
        // isHunting blocks a second hunt running alongside one already in progress.
        if (Input.GetKeyUp(KeyCode.Space) && !isHunting && countToEat > 0)
        {
            StartCoroutine(EatSnail());
        }
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            DespawnDestroyer();
        }
    }


    public void SpawnDestroyer()
    {
        destrAnimator.SetTrigger("run");
        destrTransform.DOLocalMove(points[0], 2f).OnComplete(() =>
        {
            destrAnimator.SetTrigger("exit");
            // Faces the other way after arriving; DespawnDestroyer flips it back before leaving.
            transform.localScale = new Vector2(transform.localScale.x * -1f, transform.localScale.y);
            StartCoroutine(EatSnail());

        }).SetEase(Ease.Linear);
    }

    public void DespawnDestroyer()
    {
        transform.localScale = new Vector2(transform.localScale.x * -1f, transform.localScale.y);
        destrAnimator.SetTrigger("run");
        destrTransform.DOLocalMove(points[1], 2f).OnComplete(() =>
        {
            transform.position = startPos;
            gameObject.SetActive(false);
            destrAnimator.SetTrigger("exit");

        }).SetEase(Ease.Linear);
    }

    IEnumerator EatSnail()
    {
        // The counter drops before the search; a search that finds no snail ends the hunt and
        // restores the configured count.
        countToEat--;
        isHunting = true;
        GameObject[] snails = GameObject.FindGameObjectsWithTag("snail");

        if (snails.Length != 0)
        {
            int randomIndex = UnityEngine.Random.Range(0, snails.Length);
            Vector2 snailPos = snails[randomIndex].transform.position;

            Sequence mySequence = DOTween.Sequence();

            destrAnimator.SetTrigger("eat");
            mySequence.Append(endPoint.DOMove(snailPos, 0.2f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Parenting to endPoint makes the snail ride back with it, and disabling the
                // collider and CommonSnail stops the snail moving or being hit while it is
                // carried.
                snails[randomIndex].transform.SetParent(endPoint);
                snails[randomIndex].GetComponent<Collider2D>().enabled = false;
                snails[randomIndex].GetComponent<CommonSnail>().enabled = false;
            }));
            // The returning tween and the one before it take 0.4 s together; the removal and
            // Destroy run only when the whole sequence completes.
            mySequence.Append(endPoint.DOLocalMove(Vector2.zero, 0.2f).SetEase(Ease.Linear)).OnComplete(() =>
            {
                Scene2minigame1Controller.instance.snails.Remove(snails[randomIndex]);
                Destroy(snails[randomIndex]);
            });

            if (countToEat > 0)
            {
                // The 1 s wait outlasts the 0.4 s grab, so the previous snail is destroyed before
                // the next search. isHunting stays true across the chained coroutines. With
                // countToEat 3, up to three snails are eaten one second apart.
                yield return new WaitForSeconds(1f);
                StartCoroutine(EatSnail());
            }
            else
            {
                countToEat = countToEatTemp;
                yield return new WaitForSeconds(1f);
                isHunting = false;
                DespawnDestroyer();
            }
        }
        else
        {
            countToEat = countToEatTemp;
            isHunting = false;
            DespawnDestroyer();
        }
    }

}
