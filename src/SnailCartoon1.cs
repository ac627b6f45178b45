/*
 * Moves the object 4 units right and back forever at constant speed, mirroring its x scale at
 * every turn.
 */
using DG.Tweening;
using UnityEngine;

public class SnailCartoon1 : MonoBehaviour
{
    private void Start()
    {
        transform.DOMoveX(transform.position.x + 4, 5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear).OnStepComplete(() => { transform.localScale = new Vector2(transform.localScale.x * (-1), transform.localScale.y); });
    }
}
