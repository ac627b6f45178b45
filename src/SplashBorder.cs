/*
 * Pops each paint splash entering this trigger: it shrinks back to the pool and sprays drops.
 */
using UnityEngine;

public class SplashBorder : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("paint"))
        {
            collision.gameObject.GetComponent<Splash>().TapAction();
            collision.gameObject.GetComponent<Splash>().MakeSplash();
        }
    }

}
