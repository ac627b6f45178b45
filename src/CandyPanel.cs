/*
 * Shows a sliding candy counter that animates additions to the saved candy total. AddCandies
 * slides the panel in and stores the amount. Without a burst it calls ChangeCandiesValue, which
 * raises candyAddingEvent and starts a coroutine. The coroutine waits for the slide-in, adds the
 * amount to the local count and to MoneyManager, and tweens the text. With a burst, the burst
 * object is activated and timeMultiplier doubles later tween durations. HidePanel slides the panel
 * out, then invokes onComplite.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CandyPanel : MonoBehaviour
{
    public static CandyPanel Instance;

    public ParticleSystem candyBlow;
    public RectTransform panel;
    public Text text;
    public RectTransform icon;
    public GameObject candyBurst;
    public UnityEvent candyAddingEvent;
    public UnityEvent onComplite;
    private bool panelIsShown;

    private int candiesNumber;
    private int candiesToAdd;
    private int timeMultiplier;

    private void Awake()
    {
        Instance = this;

        if (candyAddingEvent == null)
        {
            candyAddingEvent = new UnityEvent();
        }
    }

    private void Start()
    {
        candiesNumber = MoneyManager.Instance.GetCurrentMoney();
        text.text = candiesNumber.ToString();
    }

    public void ShowPanel()
    {
        timeMultiplier = 1;
        icon.localScale = Vector3.one;
        panel.DOLocalMoveX(0, 0.25f).SetEase(Ease.OutBack).OnComplete(() => panelIsShown = true);
    }

    public void PanelAlert()
    {
        panel.GetComponent<Animator>().SetTrigger("alert");
    }

    public void AddCandies(int candies, bool autoHide = false, bool isCandyBurst = false)
    {
        // Cancels a pending auto-hide and the running text tween with id "panel", so an earlier
        // addition cannot hide or overwrite this one.
        CancelInvoke("HidePanel");
        DOTween.Kill("panel");
        icon.localScale = Vector3.one;
        panel.DOLocalMoveX(0, 0.25f).SetEase(Ease.OutBack).OnComplete(() => panelIsShown = true);

        candiesToAdd = candies;

        if (isCandyBurst)
        {
            candyBurst.SetActive(true);
            timeMultiplier = 2;
        }

        else
        {
            timeMultiplier = 1;
            ChangeCandiesValue(autoHide);
        }
    }

    public void HidePanel()
    {
        if (panelIsShown)
        {
            icon.DOKill();
            candyBlow.Clear(true);
            panel.DOLocalMoveX(GetComponent<RectTransform>().sizeDelta.x, 0.5f * timeMultiplier).SetEase(Ease.InBack).OnComplete(() => { panelIsShown = false; onComplite.Invoke(); });
        }
    }

    public void ChangeCandiesValue(bool autoHide)
    {
        candyAddingEvent.Invoke();
        StartCoroutine(AddCandiesCoroutine(autoHide));
    }

    public void UpdateCandies()
    {
        candiesNumber = PlayerPrefs.GetInt("candiesNumber");
        // Reads the saved total directly, so the label reflects money changed elsewhere.
        text.DOText(PlayerPrefs.GetInt("candiesNumber").ToString(), 1 * timeMultiplier);
    }

    IEnumerator AddCandiesCoroutine(bool autoHide)
    {
        if (!panelIsShown)
        {
            ShowPanel();
        }

        // Polls each frame until the slide-in tween's OnComplete sets panelIsShown, so the count
        // only changes once the panel is in place.
        while (!panelIsShown)
        {
            yield return null;
        }

        candiesNumber += candiesToAdd;
        MoneyManager.Instance.AddMoney(candiesToAdd);

        text.DOText(candiesNumber.ToString(), 1 * timeMultiplier, false, 
                    ScrambleMode.None, "%").SetEase(Ease.Linear).SetId("panel")
            .OnStart(CandyAddEffect).
             OnComplete(() => { icon.DOKill(); icon.localScale = Vector3.one; candyBlow.Clear(true); if (autoHide) { Invoke("HidePanel", 1f); } });
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "candy")
        {
            // The collided candy is shrunk to zero and moved to the origin rather than destroyed.
            collision.transform.localScale = Vector3.zero;
            collision.transform.position = Vector3.zero;
            AudioController.PlaySound("candies", 0.3f);
            CandyAddEffect();
        }
    }

    void CandyAddEffect()
    {
        candyBlow.Emit(10);
        candyBlow.transform.GetChild(0).GetComponent<ParticleSystem>().Emit(10);
        icon.DOKill();
        icon.DOScale(2f, 0.15f).SetEase(Ease.OutExpo).SetLoops(2, LoopType.Yoyo);
        // Resetting scale right after creating the tween makes it start from 1, so the pulse runs
        // 1 to 2 and back even after a pulse was killed midway.
        icon.localScale = Vector3.one;
    }
}
