/*
 * Confirms a purchase through BuyDialoge. On success it turns on the chosen monster, fires
 * buyEvent and re-enables buyPanelButton 25 seconds later; on failure it asks CandyPanel to raise
 * its alert.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AcceptButton : MonoBehaviour
{
    
    public Button buyPanelButton;
    public GameObject monsterToSpawn;
    public BuyDialoge buyDialoge; 
    public UnityEvent buyEvent;

    public void TryBuy()
    {
        if (buyDialoge.Buy())
        {
            Invoke("EnableButton", 25f);
            monsterToSpawn.SetActive(true);
            buyEvent.Invoke();
        }
        else
        {
            CandyPanel.Instance.PanelAlert();
        }
    }

    public void SetMoster(GameObject moster)
    {
        monsterToSpawn = moster;
    }

    void EnableButton()
    {
        buyPanelButton.interactable = true;
    }
}
