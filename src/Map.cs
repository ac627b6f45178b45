/*
 * Decides on each map load whether to show a dimmed overlay while a sound clip plays. It shows
 * with a 20 percent chance, or always on the first map open, and a PlayerPrefs counter starting at
 * 2 caps it at two showings.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Map : MonoBehaviour
{
    public GameObject blocker;
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.HasKey("shopAd"))
        {
            PlayerPrefs.SetInt("shopAd", 2);
        }
       
        if (Random.value <= 0.2f || LevelController.Instance.IsFirstMapOpen())
            if (!LevelController.Instance.IsMapLastScene && PlayerPrefs.GetInt("shopAd") > 0)
                StartCoroutine(Show());
        // The flag is cleared after the check, so only the load right after it was set is skipped.
        LevelController.Instance.IsMapLastScene = false;
    }

    IEnumerator Show()
    {
        PlayerPrefs.SetInt("shopAd", PlayerPrefs.GetInt("shopAd") - 1);
        blocker.SetActive(true);
        blocker.GetComponent<UnityEngine.UI.Image>().DOColor(new Color(0, 0, 0, 0.5f), 1);
        yield return new WaitForSeconds(1);
        // PlaySound's return value is used as the wait, so the overlay fades out only once the
        // clip has had that long to play.
        yield return new WaitForSeconds(AudioController.PlaySound("hp-34"));

        blocker.GetComponent<UnityEngine.UI.Image>().DOColor(new Color(0, 0, 0, 0), 0.5f).OnComplete(() => blocker.SetActive(false));
    }
}
