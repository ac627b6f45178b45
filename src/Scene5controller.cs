/*
 * Plays the Scene 5 opening sequence and chooses the next scene from a mode stored in PlayerPrefs.
 */
using PSV_Prototype;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public static class Scene5Type
{
    
    /// <summary>
    /// new Type() gives the enum's first member, Intro.
    /// </summary>
    public static Type scenetype = new Type();
    public enum Type
    {
        Intro,
        Outro
    }
}

public class Scene5controller : MonoBehaviour
{
    [Header("Scene Mode")] public Scene5controllerEnum Scene5controllerMode;

    [SerializeField, Header("GameObjects"), Space(10)] private GameObject bags;
    [SerializeField] private GameObject[] foorPrints;

    [SerializeField, Header("Transforms"), Space(10)] private Transform peppaTransform;
    [SerializeField] private Transform georgeTransform;
    [SerializeField] private Transform pumpkinTransform;

    [SerializeField, Header("Animator"),Space(10)] private Animator peppaAnimator;
    [SerializeField] private Animator georgeAnimator;
    [SerializeField] private Animator pumpkinAnimator;

    [SerializeField, Header("Particles"), Space(10)] private ParticleSystem fly;
    [SerializeField] private ParticleSystem smoke;
    [SerializeField] private ParticleSystem shiny;
    [SerializeField] private ParticleSystem[] fire;
    

    public enum Scene5controllerEnum
    {
        intro,
        outro
    }

    void Start()
    {
        // A missing key or a stored 1 selects intro and a stored 0 selects outro; any other value
        // leaves the mode set in the inspector.
        if (!PlayerPrefs.HasKey("Scene5Mode"))
        {
            Scene5controllerMode = Scene5controllerEnum.intro;
        }
        else if (PlayerPrefs.GetInt("Scene5Mode") == 1)
        {
            Scene5controllerMode = Scene5controllerEnum.intro;
        }
        else if (PlayerPrefs.GetInt("Scene5Mode") == 0)
        {
            Scene5controllerMode = Scene5controllerEnum.outro;
        }

        StartCoroutine("SceneAction");
        
    }

    /// <summary>
    /// Timeline: after 1 s the pumpkin closes and Peppa goes idle. 0.25 s later Peppa scales to
    /// 0.56 over 0.5 s with a sound, and after another 0.25 s George does the same at 0.4.
    /// </summary>
    private IEnumerator SceneAction()
    {
        yield return new WaitForSeconds(1f);
        pumpkinAnimator.SetTrigger("close");
        peppaAnimator.SetTrigger("idle");
        
        yield return new WaitForSeconds(0.25f);
        peppaTransform.DOScale(0.56f, 0.5f);
        AudioController.PlaySound("slime1");
        
        yield return new WaitForSeconds(0.25f);
        georgeAnimator.SetTrigger("idle");
        georgeTransform.DOScale(0.4f, 0.25f);
        AudioController.PlaySound("slime1");
        
    }



    /// <summary>
    /// Intro leads on to Scene6minigame3; any other mode returns to Scene3Map.
    /// </summary>
    public void SwitchToScene()
    {
        if (Scene5controllerMode == Scene5controllerEnum.intro)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene6minigame3);
        }
        else
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene3Map);
        }
    }

    public void RandomPumpkinCrySound()
    {
        // Int Range excludes 4, so the clip is cry1, cry2 or cry3.
        AudioController.PlaySound("cry" + UnityEngine.Random.Range(1, 4), 0.3f);
    }
}
