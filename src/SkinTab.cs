/*
 * Concrete ShopTab carousel for a monster's skins, where skinHolders[0] is the middle slot whose
 * skin ApplySkin and UnlockSkin act on. Start rotates the skins instantly until the saved skin is
 * in that slot. UpdateSkinSelection tints the holder showing the applied skin, and it runs again
 * after each scroll through OnItemsShifted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinTab : ShopTab
{
    public Color skinSelectionColor;
    public Enums.MonsterType monsterType;
    public Skin[] skins;

    [Header("Skin Holders")]
    public Transform[] skinHolders;

    private int currentSkinIndex;


    /// <summary>
    /// Replaces ShopTab.Awake without calling it, so the DOTween default ease is not set from here
    /// and only lock states are loaded.
    /// </summary>
    protected override void Awake()
    {
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i].CheckLocked(monsterType);
        }
    }

    protected override Transform[] GetItems()
    {
        // Built fresh on each call in the order of skins, which the base rotation uses as the
        // neighbour order.
        Transform[] items = new Transform[skins.Length];

        for (int i = 0; i < items.Length; i++)
        {
            items[i] = skins[i].transform;
        }

        return items;
    }

    protected override void OnItemsShifted()
    {
        UpdateSkinSelection();
    }

    void Start()
    {
        currentSkinIndex = PlayerPrefs.GetInt(monsterType + "_skin");
        Transform[] newParents = new Transform[skins.Length];

        // Same instant left rotation as in SkinPanel.Start, checked against the skin found under
        // skinHolders[0].
        while (skinHolders[0].GetComponentInChildren<Skin>().index != currentSkinIndex)
        {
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

                skins[i].transform.localPosition = Vector3.zero;
                skins[i].transform.localScale = Vector3.one;
            }
        }

        UpdateSkinSelection();
    }

    public void ApplySkin()
    {
        Skin skin = GetMidHolderSkin();

        if (!skin.locked)
        {
            PlayerPrefs.SetInt(monsterType + "_skin", skin.index);
            currentSkinIndex = skin.index;
            UpdateSkinSelection();
        }
        else
        {
            // A locked skin is not applied, and the shop's buy panel opens with this skin's price
            // instead.
            ShopController.Instance.OpenBuyPanel(skin.price);
        }
    }

    public void UnlockSkin()
    {
        Skin skin = GetMidHolderSkin();

        if (skin.locked)
        {
            skin.Unlock(monsterType);
        }
    }

    private void UpdateSkinSelection()
    {
        for (int i = 0; i < skinHolders.Length; i++)
        {
            // The index check finds the skin anywhere under the holder, while the tint goes on the
            // Image of the holder's first child.
            if (skinHolders[i].GetComponentInChildren<Skin>().index == currentSkinIndex)
            {
                skinHolders[i].GetChild(0).GetComponent<Image>().color = skinSelectionColor;
            }
            else
            {
                skinHolders[i].GetChild(0).GetComponent<Image>().color = Color.white;
            }
        }
    }

    public Skin GetMidHolderSkin()
    {
        return skinHolders[0].GetComponentInChildren<Skin>();
    }
}
