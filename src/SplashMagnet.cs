/*
 * Gathers paint splashes for the cleaner. Up to 15 splashes entering its trigger are marked taped
 * and pinned to its position every frame, and a taped splash that leaves is let go with a small
 * jitter. ResetMagnet releases all of them, parks the magnet at (-14, -8) and stops the wash
 * sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashMagnet : MonoBehaviour
{
    /// <summary>
    /// Number of splashes held, capped at 15 on entry and zeroed by ResetMagnet.
    /// </summary>
    public int counter;
    List<GameObject> splashList = new List<GameObject>();
    /// <summary>
    /// Starts true so no wash sound plays until SoundOn runs one second after Start.
    /// </summary>
    bool isSoundPlaying = true;

    void Start()
    {
        Invoke("SoundOn", 1f);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("paint") && counter < 15)
        {
            collision.gameObject.GetComponent<Splash>().splashState = Splash.state.taped;
            splashList.Add(collision.gameObject);
            counter++;
        }
    }

    void SoundOn()
    {
        isSoundPlaying = false;
    }

    void Update()
    {
        for (int i = 0; i < splashList.Count; i++)
        {
            // Held splashes can be destroyed while still in the list, so null entries are skipped.
            if (splashList[i] != null)
            {
                splashList[i].transform.position = transform.position;
            }
        }

        // Starts a coroutine on each frame the body is awake; the flag in WashSound lets only one
        // wash play at a time.
        if (!GetComponent<Rigidbody2D>().IsSleeping())
        {
            StartCoroutine(WashSound());
        }
    }

    public void ResetMagnet()
    {
        // ResetList sets the states back to enable first, so trigger exits caused by the move fail
        // the taped check and leave the counter alone.
        ResetList();
        transform.position = new Vector2(-14f, -8f);
        counter = 0;
        AudioController.StopSound("wash");
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("paint") && collision.gameObject.GetComponent<Splash>().splashState == Splash.state.taped)
        {
            if (counter > 0)
            {
                splashList.Remove(collision.gameObject);
                collision.gameObject.GetComponent<Splash>().MoveRandomly();
                counter--;
            }
        }
    }

    public void ResetList()
    {
        for (int i = 0; i < splashList.Count; i++)
        {
            if (splashList[i] != null)
            {
                splashList[i].GetComponent<Splash>().splashState = Splash.state.enable;
                splashList[i].GetComponent<Splash>().MoveRandomly();
            }
        }
        splashList.Clear();
    }

    IEnumerator WashSound()
    {
        if (!isSoundPlaying)
        {
            isSoundPlaying = true;
            // Blocks a new wash until the value returned by PlaySound has elapsed.
            yield return new WaitForSeconds(AudioController.PlaySound("wash"));
            isSoundPlaying = false;
        }
    }
}
