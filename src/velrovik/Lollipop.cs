/*
 * A clickable lollipop spat out by the monster. A click scores it and raises its sorting order,
 * and it flies to lolliPopGoToPos over 1.5 s while shrinking, then destroys itself on arrival.
 */
using UnityEngine;
using DG.Tweening;

namespace velrovik
{
    public class Lollipop : MonoBehaviour, IClickable
    {

        public void OnClick()
        {
            CaramelProcess.GetInstance().PickupLollipop();
            GetComponent<SpriteRenderer>().sortingOrder = 1;
            transform.DOMove(CaramelProcess.GetInstance().lolliPopGoToPos.position, 1.5f).SetEase(Ease.Linear).OnComplete(
                () => Destroy(gameObject)
            );
            transform.DOScale(0.15f, 1.4f).SetEase(Ease.Linear);
            
        }
    }
}
