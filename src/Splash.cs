/*
 * Paint splash from the pool with three states: enable once placed, taped while a SplashMagnet
 * holds it, and disable while it shrinks away. TapAction shrinks it and returns it to pmc's pool;
 * MoveRandomly nudges it; MakeSplash bursts drops in its colour.
 */
using UnityEngine;
using DG.Tweening;

public class Splash : MonoBehaviour
{
    public PoolManagerController pmc;
    public ParticleSystem paintDrops;
    public enum state { enable, disable, taped }
    public state splashState = state.disable;
    SpriteRenderer splash;

    void Start()
    {
        splashState = state.enable;
        splash = GetComponent<SpriteRenderer>();
    }

    public void TapAction()
    {
        // Switching to disable first stops repeat calls during the 0.5 s shrink from starting a
        // second tween or a second pool reset.
        if (splashState == state.taped || splashState == state.enable)
        {
            splashState = state.disable;
            transform.DOScale(new Vector2(0f, 0f), 0.5f).OnComplete(() =>
            {
                pmc.ResetElement(gameObject);
            });
        }
    }

    public void MoveRandomly()
    {
        // Moves at most 1 unit on each axis from its local position over 0.25 s.
        transform.DOLocalMove(new Vector2(transform.localPosition.x + Random.Range(-1f, 1f), transform.localPosition.y + Random.Range(-1f, 1f)), 0.25f).SetEase(Ease.OutQuint);
    }

    public void MakeSplash()
    {
        if (Random.value < 0.5)
        {
            AudioController.PlaySound("splash", 0.5f);
        }

        ParticleSystem[] drops = paintDrops.GetComponentsInChildren<ParticleSystem>();

        for (int i = 0; i < drops.Length; i++)
        {
            // The drops take this splash's sprite colour, so each burst matches its paint.
            drops[i].startColor = GetComponent<SpriteRenderer>().color;
            drops[i].Play();
        }
    }
}
