/*
 * Enables this object's Animator after a random 1 to 3 second wait, so copies start animating out
 * of step.
 */
using System.Collections;
using UnityEngine;

public class AnimationDelay : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(EnableAnimator());
    }

    private IEnumerator EnableAnimator()
    {
        yield return new WaitForSeconds(Random.Range(1f, 3f));
        GetComponent<Animator>().enabled = true;
    }
}
