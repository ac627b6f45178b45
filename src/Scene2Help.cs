/*
 * A hand pointer that appears over the first object tagged snail whenever it is enabled, follows
 * it every frame, pulses and then turns itself off; with no snail it turns off at once.
 */
using DG.Tweening;
using UnityEngine;

public class Scene2Help : MonoBehaviour {

    public Sprite[] hand;
    GameObject snail;

    void SlineHelp()
    {
        snail = GameObject.FindGameObjectWithTag("snail");
            if (snail != null)
            {
                GetComponent<SpriteRenderer>().sprite = hand[0];
                transform.position = new Vector3(15,15);
                transform.DOMove(snail.transform.position,0).OnComplete(()=> {
                    // Eight yoyo loops of 0.15 s last 1.2 s and, being even, leave the scale where
                    // it began.
                    transform.DOScale(new Vector3(0.35f, 0.35f, 0.35f), 0.15f).SetLoops(8,LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(() => {
                        gameObject.SetActive(false);
                    });
                });
            }
            else
            {
                gameObject.SetActive(false);
                // Parked at (15,15), the same start point used when a snail is found.
                transform.position = new Vector3(15,15);

            }
        
    }

    private void Update()
    {
        if (snail != null)
        {
            transform.position = snail.transform.position;
        }
    }

    private void OnEnable()
    {
        SlineHelp();
    }

    void PulseAndHide()
    {
        transform.DOScale(new Vector3(0.35f, 0.35f, 0.35f), 0.15f).SetLoops(8, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
