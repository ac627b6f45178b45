/*
 * Walks the snail 3.5 units left and back forever at constant speed, mirroring the sprite and
 * setting an animator trigger at each turn.
 */
using DG.Tweening;
using UnityEngine;

public class MenuSnail : MonoBehaviour
{
    public Animator snailAnimator;

    private void Start()
    {
        transform.DOMoveX(transform.position.x - 3.5f, 5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).OnStepComplete(() =>
        {
            transform.localScale = new Vector2(transform.localScale.x * (-1), transform.localScale.y);

            // Starting from a positive scale, the leftward leg ends with x negative and triggers
            // idle; the return leg flips it back and triggers wow.
            if (transform.localScale.x < 0)
            {
                snailAnimator.SetTrigger("idle");
            }
            else
            {
                snailAnimator.SetTrigger("wow");
            }
        });
    }
}
