/*
 * Reveals earned stars one at a time after SetStars stores the count. For each star, the coroutine
 * sets its scale to 1, emits 100 particles from the matching firework, plays the star sound and
 * waits about a second. A final half-second pause follows, then onComplete is invoked. stars and
 * fireworks need at least starsCount entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class LevelProgress : MonoBehaviour
{
    public static LevelProgress instance;

    public GameObject blocker;
    public RectTransform[] stars;
    public ParticleSystem[] fireworks;
    public UnityEvent onComplete;

    private int starsCount;

    private void Awake()
    {
        instance = this;
    }

    public void SetStars(int stars)
    {
        starsCount = stars;
    }

    public void ShowPanel()
    {
        // Zero is treated as unset and only logs a warning, so onComplete is not invoked.
        if (starsCount != 0)
        {
            StartCoroutine(ShowPanelCoroutine(starsCount));
        }
        else
        {
            Debug.LogWarning("'StarsCount' is null. Call 'SetStars' method in the end of scene");
        }
    }

    IEnumerator ShowPanelCoroutine(int starsCount)
    {
        float timer = 0;
        for (int i = 0; i < starsCount;)
        {
            timer = Time.time;
            stars[i].localScale = new Vector3(1f, 1f, 1f);
            fireworks[i].Emit(100);
            AudioController.PlaySoundStatic("star");
            while (Time.time - timer <= 1f)
            {
                yield return null;
            }
            ++i;
        }
        yield return new WaitForSeconds(0.5f);
        onComplete.Invoke();
    }
}
