/*
 * Resets a help overlay to hidden: HideHelp stops each helpAnim animator, makes every child Image
 * transparent through a zero-length tween and puts the window back at the local position recorded
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HelpWindow : MonoBehaviour
{

    public GameObject[] helpAnim;
    public Button buyButton;

    private bool isOn;

    private Vector3 startPos;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    private void SetColorForAll(Color color, float time)
    {
        Image[] im = gameObject.transform.GetComponentsInChildren<Image>(true);
        for (int i = 0; i < im.Length; i++)
        {
            im[i].DOColor(color, time).SetEase(Ease.InQuart);
        }
    }

    public void HideHelp()
    {
        for (int i = 0; i < helpAnim.Length; i++)
        {
            helpAnim[i].GetComponent<Animator>().enabled = false;
        }
        SetColorForAll(new Color(1, 1, 1, 0), 0);
        transform.localPosition = startPos;
    }

}
