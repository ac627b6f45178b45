/*
 * Lands, then walks 20 units left or right and is destroyed; while grounded, contact with the
 * cleaner mouth pauses the walk and spins it for intakeTime before awarding points, and leaving
 * the mouth early undoes the spin and resumes the walk.
 */
using UnityEngine;
using DG.Tweening;

public class Mimic : MonoBehaviour
{
    bool onGround;
    public float intakeTime = 1f;
    public int points = 1;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "ground")
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
            onGround = true;
            Move();
        }

        if (collision.tag == "cleanerMouth" && onGround)
        {
            transform.DOPause();
            transform.DORotate(new Vector3(0,0,180),intakeTime).SetId("rotation" + transform.GetInstanceID()).OnComplete(() =>
            {
                ProgressBar.Instance.AddPoints(points);
                Destroy(gameObject);
            });
        }
    }

    private void Move()
    {
        float dist = 20;
        // Random.Range(0, 2) returns 0 or 1, so the factor is -1 or 1 and dist ends up -20 or 20.
        dist *= Random.Range(0, 2) * 2 - 1;

        if (dist > 0)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }

        transform.DOMoveX(transform.position.x + dist, 5).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "cleanerMouth")
        {
            // The instance-based id kills only this object's spin; DOPlay then resumes its paused
            // walk.
            DOTween.Kill("rotation" + transform.GetInstanceID());
            transform.rotation = Quaternion.Euler(Vector3.zero);
            transform.DOPlay();
        }
    }
}
