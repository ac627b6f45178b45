/*
 * Plays a short scripted cutscene as one coroutine: both characters walk 6 units right over 3 s
 * and stand idle, peppa talks for the length of the voice clip, turns around and plays the "tss"
 * animation, and then the scene switches to Scene10minigame5.
 */
using DG.Tweening;
using PSV_Prototype;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene9 : MonoBehaviour
{
    [Header("Transforms")]
    public Transform peppa, gee;

    [Header("Animators")]
    [Space(10)]
    public Animator peppaAnimator;
    public Animator geeAnimator;

    private void Start()
    {
        StartCoroutine(Scene9Action());
    }

    private IEnumerator Scene9Action()
    {
        float delay = 3f;

        peppaAnimator.SetTrigger("walk");
        geeAnimator.SetTrigger("walk");
        peppa.DOMoveX(peppa.position.x + 6, delay).SetEase(Ease.Linear);
        gee.DOMoveX(gee.position.x + 6, delay).SetEase(Ease.Linear);
        yield return new WaitForSeconds(delay);

        delay = 1f;
        peppaAnimator.SetTrigger("idle");
        geeAnimator.SetTrigger("idle");
        yield return new WaitForSeconds(delay);

        peppaAnimator.SetTrigger("talk");
        // PlaySound's return value is used as the wait in seconds, so the talk lasts as long as
        // the clip.
        yield return new WaitForSeconds(AudioController.PlaySound("hp-30"));

        delay = 1f;
        peppaAnimator.SetTrigger("idle");
        // Negating scale x mirrors the sprite to face the other way.
        peppa.localScale = new Vector2(peppa.localScale.x * -1, peppa.localScale.y);

        yield return new WaitForSeconds(delay);

        delay = 2f;
        peppaAnimator.SetTrigger("tss");
        yield return new WaitForSeconds(delay);

        SceneLoader.Instance.SwitchToScene(Scenes.Scene10minigame5, SceneLoader.TransitionMethod.Default);

        yield break;
    }

}
