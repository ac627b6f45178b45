/*
 * A clickable candy. Its child Animator is switched on after a random 0 to 2 second delay. The
 * first click credits the candy through DgiController, flies it to the bag and then hides it.
 */
using DG.Tweening;
using UnityEngine;

namespace velrovik
{
    public class Candy : MonoBehaviour, IClickable
    {
        private bool isClicked = false;

        private void Start()
        {
            Invoke("Glow", Random.Range(0f, 2f));
        }

        void Glow()
        {
            if (transform.GetComponentInChildren<Animator>())
            {
                transform.GetComponentInChildren<Animator>().enabled = true;
            }
        }

        public void OnClick()
        {
            // The flag stops a second click during the 0.5 s flight from crediting the candy
            // twice.
            if (isClicked == false)
            {
                isClicked = true;
                DgiController.GetInstance().TakeCandy();
                DespawnAnimation();
                AudioController.PlaySound("coin", 0.5f);
            }
        }

        void DespawnAnimation()
        {
            // The bag position is read once, when the tween starts.
            transform.DOMove(DgiController.GetInstance().bag.transform.position, 0.5f).OnComplete(() => { transform.gameObject.SetActive(false); });
        }

    }
}
