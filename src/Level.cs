/*
 * A map level button that unlocks itself at start when its PlayerPrefs flag is 1. Fog calls Glow
 * on it when the level has just been unlocked, which gives it a looping highlight.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class Level : MonoBehaviour
{

    public int levelIndex;
    [Header("References")]
    public GameObject lockObj;
    public GameObject glowObj;
    public RectTransform buttonImage;

    public bool isLocked = true;

    void Start()
    {
        if (PlayerPrefs.GetInt("level_" + levelIndex + "_unlocked") == 1)
        {
            isLocked = false;
        }
        if (!isLocked)
        {
            lockObj.SetActive(false);
            GetComponent<Button>().interactable = true;
        }

    }


    public void Glow()
    {
        glowObj.GetComponent<Animator>().SetBool("glow", true);
        // With -1 loops, the button pulses 25 units larger in each dimension and back, forever.
        buttonImage.DOSizeDelta(new Vector2(buttonImage.sizeDelta.x + 25, buttonImage.sizeDelta.y + 25), 0.5f).SetEase(Ease.OutBounce).SetLoops(-1, LoopType.Yoyo);
    }
}
