/*
 * Popup panel for choosing a monster skin, with its own copy of the carousel scrolling used by
 * ShopTab. Awake loads each skin's lock state, Start rotates the skins without animation until the
 * saved skin sits in the middle holder, and OnEnable hides the panel instantly. Swipes scroll only
 * while the panel is shown and no scroll is running. ApplySkin saves the middle skin when it is
 * unlocked, and a click on the blocker closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class SkinPanel : MonoBehaviour
{
    public RectTransform panel;

    public MyCanvasBlocker blocker;
    public Skin[] skins;
    public Enums.MonsterType monsterType;

    [Header("SkinHolders")]
    public Transform midSkinHolder;
    public Transform leftSkinHolder;
    public Transform rightSkinHolder;

    private bool panel_shown;
    private bool isPaused;

    public float anim_duration = 0.2f;
    public Ease easing = Ease.InCubic;

    private float scrollAnimDuration = 0.25f;
    private float scrollShiftDistance = 150f;
    private bool isScrolling;


    public void OnEnable()
    {
        // Hides without tweening, so the panel is at scale zero and inactive each time the object
        // is enabled.
        ShowPanel(false, false);
        blocker.OnClick += OnBlockerClick;

        EasyTouch.On_SwipeEnd += OnSwipe;
    }

    public void OnDisable()
    {
        blocker.OnClick -= OnBlockerClick;
        EasyTouch.On_SwipeEnd -= OnSwipe;
    }

    void Awake()
    {
        DG.Tweening.DOTween.defaultEaseType = Ease.InOutSine;

        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].CheckLocked(monsterType);
        }
    }

    void Start()
    {
        int currentSkinIndex = PlayerPrefs.GetInt(monsterType + "_skin");
        Transform[] newParents = new Transform[skins.Length];

        // Each pass is one instant left rotation like ScrollLeftCoroutine, repeated until the
        // first child of midSkinHolder is the saved skin. With no saved value, GetInt gives 0, the
        // default skin.
        while (midSkinHolder.GetChild(0).GetComponent<Skin>().index != currentSkinIndex)
        {
            //Get holders
            for (int i = 0; i < newParents.Length; i++)
            {
                // Refreshed on every pass, since the previous pass reparented every skin.
                newParents[i] = skins[i].transform.parent;
            }


            for (int i = 0; i < skins.Length; i++)
            {
                ///Getting new parent.
                if (i == 0)
                {
                    skins[i].transform.SetParent(newParents[skins.Length - 1], true);
                }
                else
                {
                    skins[i].transform.SetParent(newParents[i - 1], true);
                }

                // Recentering and resetting scale makes each skin sit exactly in its new holder
                // instead of keeping its old world position.
                skins[i].transform.localPosition = Vector3.zero;
                skins[i].transform.localScale = Vector3.one;
            }
        }
    }

    public void ToggleSkinPanel()
    {
        ShowPanel(!panel_shown, true);
    }

    void OnBlockerClick()
    {
        ShowPanel(false, true);
    }

    void ShowPanel(bool param, bool use_tween = true)
    {
        panel_shown = param;

        if (use_tween)
        {
            // Activating before the scale-up tween makes the growth visible, and hiding waits for
            // OnComplete so the shrink is seen.
            if (panel_shown)
            {
                ActivatePanelObjects(panel_shown);
            }

            panel.DOScale(panel_shown ? 1 : 0, anim_duration).SetEase(easing).OnComplete(
                () =>
                {
                    // Reads the field when the tween finishes, so if the panel was shown again in
                    // the meantime its objects stay active.
                    if (!panel_shown)
                    {
                        ActivatePanelObjects(panel_shown);
                    }
                });
        }
        else
        {
            panel.localScale = panel_shown ? Vector3.one : Vector3.zero;
            ActivatePanelObjects(panel_shown);
        }
    }

    void ActivatePanelObjects(bool param)
    {
        panel.gameObject.SetActive(param);
        blocker.gameObject.SetActive(param);
    }

    void OnSwipe(Gesture gesture)
    {
        // Swipes are ignored while the panel is hidden or while a scroll coroutine still holds
        // isScrolling.
        if (panel_shown && !isScrolling)
        {
            if (gesture.swipe == EasyTouch.SwipeDirection.Left)
            {
                ScrollLeft();
            }
            else if (gesture.swipe == EasyTouch.SwipeDirection.Right)
            {
                ScrollRight();
            }
        }
    }

    IEnumerator ScrollLeftCoroutine()
    {
        isScrolling = true;

        // Same rotation as ShopTab's left scroll, applied directly to the skins but with no hook
        // between the shrink and the regrow.
        Transform[] newParents = new Transform[skins.Length];

        for (int i = 0; i < newParents.Length; i++)
        {
            newParents[i] = skins[i].transform.parent;
        }

        for (int i = 0; i < skins.Length; i++)
        {
            ///Getting new parent.
            if (i == 0)
            {
                skins[i].transform.SetParent(newParents[skins.Length - 1], true);
            }
            else
            {
                skins[i].transform.SetParent(newParents[i - 1], true);
            }

            skins[i].transform.DOScale(0, scrollAnimDuration);
            skins[i].transform.DOLocalMoveX(skins[i].transform.localPosition.x - scrollShiftDistance, scrollAnimDuration);
        }

        yield return new WaitForSeconds(scrollAnimDuration);


        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].transform.localPosition = new Vector3(0, 0, 0);
            skins[i].transform.DOScale(1f, scrollAnimDuration);
        }

        // The extra 0.25 s keeps swipes blocked for a little while after the regrow tween starts.
        yield return new WaitForSeconds(scrollAnimDuration + 0.25f);

        isScrolling = false;
    }

    IEnumerator ScrollRightCoroutine()
    {
        isScrolling = true;

        Transform[] newParents = new Transform[skins.Length];

        for (int i = 0; i < newParents.Length; i++)
        {
            newParents[i] = skins[i].transform.parent;
        }

        for (int i = 0; i < skins.Length; i++)
        {
            ///Getting new parent.
            if (i == skins.Length - 1)
            {
                skins[i].transform.SetParent(newParents[0], true);
            }
            else
            {
                skins[i].transform.SetParent(newParents[i + 1], true);
            }

            skins[i].transform.DOScale(0, scrollAnimDuration);
            skins[i].transform.DOLocalMoveX(skins[i].transform.localPosition.x + scrollShiftDistance, scrollAnimDuration);
        }

        yield return new WaitForSeconds(scrollAnimDuration);

        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].transform.localPosition = new Vector3(0, 0, 0);
            skins[i].transform.DOScale(1f, scrollAnimDuration);
        }

        yield return new WaitForSeconds(scrollAnimDuration + 0.25f);

        isScrolling = false;
    }

    public void PauseToggle()
    {
        isPaused = !isPaused;

        if (isPaused)
        {
            // A zero time scale also stalls the WaitForSeconds in the scroll coroutines until the
            // game is resumed.
            Time.timeScale = 0;
            AudioController.Pause(true);
        }
        else
        {
            Time.timeScale = 1;
            AudioController.Pause(false);
        }
    }

    public void ScrollLeft()
    {
        StartCoroutine(ScrollLeftCoroutine());
    }

    public void ScrollRight()
    {
        StartCoroutine(ScrollRightCoroutine());
    }

    public void ApplySkin()
    {
        // The middle skin is the first child of midSkinHolder, the same object Start aligns with
        // the saved index.
        Skin skin = midSkinHolder.GetChild(0).GetComponent<Skin>();

        if (!skin.locked)
        {
            // Stored under the key that Start reads, so the choice is restored on the next load.
            // ToggleSkinPanel then flips the panel's shown state.
            PlayerPrefs.SetInt(monsterType + "_skin", skin.index);
            ToggleSkinPanel();
        }
        else
        {
            
        }
    }
}
