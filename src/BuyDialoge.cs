/*
 * Holds the price of a pending purchase and charges it through MoneyManager; a successful charge
 * starts a one-second sequence that refreshes CandyPanel and then fires buyEvent.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BuyDialoge : MonoBehaviour {

    public TextMeshProUGUI price;
    public UnityEvent buyEvent;

    private Vector3 startPos;
    private int currentPrice;

    private void Start()
    {
        startPos = transform.localPosition;
    }

    /// <summary>
    /// Shows the price as "x" plus the number, so 5 reads x5, and keeps it for Buy.
    /// </summary>
    public void SetPrice(int candies)
    {
        price.text = "x" + candies;
        currentPrice = candies;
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
        price.color = Color.clear;
        SetColorForAll(new Color(1, 1, 1, 0), 0);
        transform.localPosition = startPos;
    }

    IEnumerator BuyCoroutine()
    {
        CandyPanel.Instance.AddCandies(0, false, false);

        yield return new WaitForSeconds(1f);

        CandyPanel.Instance.UpdateCandies();
        
        buyEvent.Invoke();
    }

    /// <summary>
    /// Returns true only when MoneyManager accepts currentPrice; the coroutine keeps running after
    /// this returns, so buyEvent fires about a second later.
    /// </summary>
    public bool Buy()
    {
        if (MoneyManager.Instance.BuySomething(currentPrice))
        {
            StartCoroutine(BuyCoroutine());
            return true;
        }
        return false;
    }
}
