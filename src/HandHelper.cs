/*
 * Shows a hand hint that slides from its start position to a target, switches to its second
 * sprite, slides back, and repeats before deactivating itself.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandHelper : MonoBehaviour
{
    public Transform target;
    public Sprite[] sprites;
    private SpriteRenderer spriteRenderer;

    private Vector2 startPos;

    /// <summary>
    /// Each pass started by Move lowers this by one, so the hint runs twice.
    /// </summary>
    int passesLeft = 2;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        startPos = transform.position;
        StartCoroutine("Move");
    }

    /// <summary>
    /// One pass takes 3 s: move to the target, press sprite, return, then start again until
    /// passesLeft reaches zero.
    /// </summary>
    public IEnumerator Move()
    {
        transform.position = startPos;
        spriteRenderer.sprite = sprites[0];
        transform.DOMove(target.position, 1);
        yield return new WaitForSeconds(1f);
        spriteRenderer.sprite = sprites[1];
        yield return new WaitForSeconds(1f);
        transform.DOMove(startPos, 1);
        yield return new WaitForSeconds(1f);
        spriteRenderer.sprite = sprites[0];

        // The next pass starts as a fresh coroutine, which resets the position to startPos at its
        // top.
        passesLeft--;
        if (passesLeft != 0)
            StartCoroutine("Move");
        else
            gameObject.SetActive(false);
    }
}
