/*
 * Plays a short scripted scene, then loads Scene8minigame4. Start sets the ghost sweeping 22 units
 * left and back, 5 s each way, forever, and starts Scene7Action. That coroutine walks both
 * characters for 4 s and idles them for 1 s. It then waits out a voice line while the first
 * character talks and holds the gun animation for 2 s before switching scenes.
 */
using System.Collections;
using UnityEngine;
using PSV_Prototype;
using DG.Tweening;

public class Scene7 : MonoBehaviour
{
    [Header("Transforms")]
    public Transform peppa;
    public Transform gee;

    [Header("Animators"), Space(10)]
    public Animator peppaAnimator;
    public Animator geeAnimator;

    public Transform ghost;

    void Start ()
    {
        ghost.DOMoveX(ghost.position.x - 22, 5)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Yoyo).OnStepComplete(delegate() {});
        StartCoroutine(Scene7Action());
    }

    IEnumerator Scene7Action()
    {
        float delay;

        delay = 4;
        peppaAnimator.SetTrigger("walk");
        geeAnimator.SetTrigger("walk");
        peppa.DOMoveX(peppa.position.x + 5, delay).SetEase(Ease.Linear);
        // The first character moves 5 units from where it starts, while the second moves to the
        // absolute x −5.5.
        gee.DOMoveX(-5.5f, delay).SetEase(Ease.Linear);
        yield return new WaitForSeconds(delay);

        delay = 1;
        peppaAnimator.SetTrigger("idle");
        geeAnimator.SetTrigger("idle");
        yield return new WaitForSeconds(delay);
        peppaAnimator.SetTrigger("talk");
        // Uses the value PlaySound returns as the wait, so the scene holds for the voice line.
        yield return new WaitForSeconds(AudioController.PlaySound("hp-28"));

        delay = 2;
        peppaAnimator.SetTrigger("gun");
        yield return new WaitForSeconds(delay);

        SceneLoader.Instance.SwitchToScene(Scenes.Scene8minigame4, SceneLoader.TransitionMethod.Default);
    }

    void FlipGhost()
    {
        ghost.localScale = new Vector2(ghost.localScale.x * -1, ghost.localScale.y);
    }

}
