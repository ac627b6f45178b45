using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class BonusCandies
{
    public int candies = 50;

    private void Awake()
    {
        bagImage = bonusBag.GetComponent<Image>();
        bagButton = bonusBag.GetComponent<Button>();
        bonusBag.gameObject.SetActive(true);
        DoRotateBag();
    }

    /// <summary>
    /// The bag opens once: its button stays off, and the candies burst into the candy panel.
    /// </summary>
    private IEnumerator OpenBagCourutine()
    {
        bagButton.interactable = false;
        DOTween.Kill("rotate");
        bonusBag.rotation = Quaternion.identity;
        bagImage.sprite = openBag;
        vanishParticle.Play();
        conffeti.Play();
        shyningCircle.SetActive(true);
        yield return new WaitForSeconds(1f);
        CandyPanel.Instance.AddCandies(candies, true, true);
        blocker.SetActive(false);
    }
}
