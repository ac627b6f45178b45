/*
 * Controls the shop screen through a static Instance set in Awake: it shows one tab at a time and
 * raises that tab's button, forwards scrolling to the active ShopTab and runs skin purchases. A
 * purchase compares the current money with the price of the skin in the active tab's middle
 * holder; on success it spends candies, unlocks and applies the skin and plays fireworks, and
 * otherwise it opens the last tab and alerts the candy panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour
{
    public static ShopController Instance;
    public GameObject[] tabs;
    public RectTransform[] tabButtons;
    public GameObject blocker;
    public GameObject buyPanel;
    public Text buyPanelText;
    public ParticleSystem[] fireworks;
    public GameObject cancerFriendlyGUIbutton;

    private float defaultTabBtnY;
    private float tabBtnShiftY = 12f;

    private void Awake()
    {
        Instance = this;
        // The resting button height is read from tabButtons[1], so that entry must exist and be
        // non-null; every button returns to this height.
        defaultTabBtnY = tabButtons[1].localPosition.y;
    }

    private void Start()
    {
        AudioController.PlaySound("hp-35");
        CandyPanel.Instance.ShowPanel();
    }

    public void EnableTab(int index)
    {
        // Only tabs whose state must change are touched: the others are hidden with their buttons
        // lowered back, and the chosen one is shown with its button raised by tabBtnShiftY (12
        // units). Null buttons are skipped.
        for (int i = 0; i < tabs.Length; i++)
        {
            if (i != index && tabs[i].activeSelf)
            {
                tabs[i].SetActive(false);
                if (tabButtons[i] != null)
                {
                    if (tabButtons[i].localPosition.y != defaultTabBtnY)
                    {
                        tabButtons[i].localPosition = new Vector3(tabButtons[i].localPosition.x, defaultTabBtnY, tabButtons[i].localPosition.z);
                    }
                }
            }
            else if (i == index && !tabs[i].activeSelf)
            {
                tabs[i].SetActive(true);

                if (tabButtons[i] != null)
                {
                    tabButtons[i].localPosition = new Vector3(tabButtons[i].localPosition.x, defaultTabBtnY + tabBtnShiftY, tabButtons[i].localPosition.z);
                }
            }
        }
    }

    public void OpenBuyPanel(int price)
    {
        // Shows the price with an x prefix, so 150 becomes "x150".
        buyPanelText.text = "x" + price;
        blocker.SetActive(true);
        buyPanel.SetActive(true);
    }

    public void CloseBuyPanel()
    {
        blocker.SetActive(false);
        buyPanel.SetActive(false);
    }

    public void BuySkin()
    {
        // If no tab is active, or the active one is not a SkinTab, activeTab is null and the next
        // line throws.
        SkinTab activeTab = GetActiveTab() as SkinTab;
        int price = activeTab.GetMidHolderSkin().price;

        if (MoneyManager.Instance.GetCurrentMoney() >= price)
        {
            // Adding a negative amount is how the price is taken off the balance.
            CandyPanel.Instance.AddCandies(-price);
            activeTab.UnlockSkin();
            CloseBuyPanel();
            activeTab.ApplySkin();
            StartCoroutine(LaunchFireworksWithDelay());
        }
        else
        {
            EnableTab(tabs.Length - 1);
            CandyPanel.Instance.PanelAlert();
            CloseBuyPanel();
        }
    }

    private ShopTab GetActiveTab()
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i].activeSelf)
            {
                return tabs[i].GetComponent<ShopTab>();
            }
        }
        return null;
    }

    private IEnumerator LaunchFireworksWithDelay()
    {
        AudioController.PlaySound("firework");
        float delay = 0.15f;
        // Each firework starts 0.15 s after the previous one, so with 4 of them the last starts
        // 0.45 s after the first.
        for (int i = 0; i < fireworks.Length; i++)
        {
            fireworks[i].Play();
            yield return new WaitForSeconds(delay);
        }
    }

    public void ScrollLeft()
    {
        GetActiveTab().ScrollLeft();
    }

    public void ScrollRight()
    {
        GetActiveTab().ScrollRight();
    }

    public void SetVisited()
    {
        LevelController.Instance.IsMapLastScene = true;
    }

    public void SetActiveMonsterButtons(bool isActive)
    {
        for (int i = 0; i < tabButtons.Length; i++)
        {
            if (tabButtons[i] != null)
            {
                tabButtons[i].gameObject.SetActive(isActive);
            }
        }
        cancerFriendlyGUIbutton.SetActive(!isActive);
    }
}
