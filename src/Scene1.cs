/*
 * Plays the opening cutscene as one coroutine of timed camera moves, character tweens, particles
 * and sounds, then loads Scene2minigame1. Start caches the camera's orthographic size so the
 * coroutine can restore it at the end. Two InvokeRepeating timers, called by method name, add owl
 * and pumpkin sounds alongside it.
 */
using System.Collections;
using DG.Tweening;
using PSV_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene1 : MonoBehaviour
{
    [Header("Camera")]
    public Camera mainCamera;
    [Space(10), Header("GameObjects")]
    public GameObject bagPeppa;
    public GameObject bagGee;
    [Header("Transforms"), Space(10)]
    public Transform peppa;
    public Transform gee, crowd;
    [Header("Animators"), Space(10)]
    public Animator[] hand;
    public Animator peppaAnimator, geeAnimator, snailAnimator;
    [Space(10), Header("Particles")]
    public ParticleSystem portal;
    public ParticleSystem portalExplosion;
    public ParticleSystem[] rocks;

    private float startCamSize;

    void Start()
    {
        // The owl interval is drawn once: a whole number from 2 to 5 seconds.
        InvokeRepeating("PlayOwlSound", 2f, Random.Range(2, 6));
        startCamSize = mainCamera.orthographicSize;
        StartCoroutine(Scene1Action());
    }

    private IEnumerator Scene1Action()
    {
        float dur = 2f;
        // Both walks start together and last 10 s. Each follow-up move reads the position when its
        // delayed call runs, so the peppa transform ends 10 units from its start and gee ends 12.
        peppa.DOMoveX(peppa.position.x + 6, 10f).SetEase(Ease.Linear).OnComplete(() =>
        {
            peppaAnimator.SetTrigger("bagDrop");
            DOVirtual.DelayedCall(1f, () => { AudioController.PlaySound("ep-hp-" + Random.Range(16, 19)); });
            DOVirtual.DelayedCall(1f, () => { peppa.DOMoveX(peppa.position.x + 4, 3f).SetEase(Ease.Linear).OnComplete(() => { peppaAnimator.SetTrigger("wow"); }); });
        });

        gee.DOMoveX(gee.position.x + 9, 10f).SetEase(Ease.Linear).OnComplete(() =>
        {
            geeAnimator.SetTrigger("bagDrop");
            DOVirtual.DelayedCall(1f, () => { gee.DOMoveX(gee.position.x + 3f, 3f).SetEase(Ease.Linear).OnComplete(() => { geeAnimator.SetTrigger("wow"); }); });
        });

        peppaAnimator.SetTrigger("walk");
        geeAnimator.SetTrigger("walk");
        // From here, in seconds since start: the camera pan begins at 2, hp-2 plays at 3, the
        // explosion at 7, the portal and crowd start at 8, the zoom-in at 11, and rocks and
        // shaking at 14.
        yield return new WaitForSeconds(dur);

        dur = 6f;
        mainCamera.transform.DOMoveX(mainCamera.transform.position.x + 12.5f, dur);
        yield return new WaitForSeconds(dur - 5f);

        AudioController.PlaySound("hp-2");

        yield return new WaitForSeconds(4f);

        dur = 1;
        portalExplosion.Play();
        AudioController.PlaySound("explosion", 0.5f);


        yield return new WaitForSeconds(1f);

        dur = 6;
        portal.Play();

        AudioController.PlaySound("ghost" + Random.Range(1, 3), 0.5f);
        InvokeRepeating("PlayRanodmPumpkinsound", 3f, 2f);
        // Unlike the other moves, this target x of 3 is absolute, not an offset from the crowd's
        // position.
        crowd.DOMoveX(3f, dur);
        yield return new WaitForSeconds(dur / 2);

        dur = 3f;
        // Zooms onto a fixed point over 3 s; the wait below lets the zoom finish before the rocks
        // start.
        mainCamera.transform.DOMove(new Vector3(13.4f, -1.3f, -10f), dur);
        mainCamera.DOOrthoSize(4f, dur);
        yield return new WaitForSeconds(dur);

        snailAnimator.SetTrigger("wow");
        mainCamera.DOShakePosition(2f, new Vector3(1, 1, -10), 100, 90);

        // Rocks fire one per half second, then each hand smashes half a second apart, so n rocks
        // and m hands take 0.5 × (n + m) seconds.
        for (int i = 0; i < rocks.Length; i++)
        {
            AudioController.PlaySound("slime2", 0.5f);
            rocks[i].Play();
            yield return new WaitForSeconds(.5f);
        }

        for (int i = 0; i < hand.Length; i++)
        {
            yield return new WaitForSeconds(.5f);
            hand[i].SetTrigger("smash");
        }

        dur = 3f;

        yield return new WaitForSeconds(1f);

        mainCamera.transform.DOMove(new Vector3(12.5f, 0, -10), 4f);
        mainCamera.DOOrthoSize(startCamSize, 4f);

        // Stops the pumpkin sounds started with the portal. The crowd then moves 14 units right
        // over 5 s, and the portal stops when the crowd arrives.
        CancelInvoke("PlayRanodmPumpkinsound");

        crowd.DOMoveX(crowd.position.x + 14f, dur + 2f).OnComplete(() => { portal.Stop(); });

        yield return new WaitForSeconds(dur - 1);

        peppaAnimator.SetTrigger("talk");
        AudioController.PlaySound("hp-3");
        yield return new WaitForSeconds(2f);
        // The value PlaySound returns for the two clips is used as the wait, in seconds, before
        // the idle and headRight triggers.
        yield return new WaitForSeconds(AudioController.PlaySound(new string[] { "hp-4", "hp-5" }));
        peppaAnimator.SetTrigger("idle");
        geeAnimator.SetTrigger("headRight");

        dur = 1f;
        yield return new WaitForSeconds(dur);

        SceneLoader.Instance.SwitchToScene(Scenes.Scene2minigame1);
    }

    public void TurnOnBagPeppa()
    {
        bagPeppa.SetActive(true);
    }

    public void TurnOnBagGee()
    {
        bagGee.SetActive(true);
    }

    public void PlayRanodmPumpkinsound()
    {
        // Integer Random.Range leaves out 9, so this picks tikva1 to tikva8.
        AudioController.PlaySound("tikva" + Random.Range(1, 9), 0.3f);
    }

    public void PlayOwlSound()
    {
        AudioController.PlaySound("owl", 0.5f);
    }
}
