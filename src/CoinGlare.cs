/*
 * Fires the Animator's glare trigger forever at random intervals between minGlareDelay and
 * maxGlareDelay seconds. A coroutine started in Start drives it, after Awake caches the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinGlare : MonoBehaviour {

    public float minGlareDelay;
    public float maxGlareDelay = 1;

    private Animator animator;
    private float elapsedTime;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Start()
    {
        StartCoroutine(PlayAnimationInRandomTime());
    }

    IEnumerator PlayAnimationInRandomTime()
    {
        while (true)
        {
            var time = Random.Range(minGlareDelay, maxGlareDelay);

            yield return new WaitForSeconds(time);

            animator.SetTrigger("glare");
        }
    }
}
