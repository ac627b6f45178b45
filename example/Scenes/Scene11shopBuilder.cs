using PSV_Prototype;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The shop: a skin tab per monster whose skins the minigames use and the candy tab last, the tab
/// and scroll buttons, the buy panel with its blocker, the fireworks, the candy panel, the
/// free-candies debug button and the back button to the map.
/// </summary>
public static class Scene11shopBuilder
{
    static readonly Enums.MonsterType[] monsters =
    {
        Enums.MonsterType.snail, Enums.MonsterType.fly, Enums.MonsterType.ghost, Enums.MonsterType.caramel, Enums.MonsterType.pumpkin
    };
    static readonly BillingManager.Products[] packs =
    {
        BillingManager.Products.candies_100, BillingManager.Products.candies_500, BillingManager.Products.candies_1000
    };
    const float TabButtonY = 420;

    public static void Build()
    {
        Common.Camera();
        Transform canvas = Common.Canvas();
        var tabs = new GameObject[monsters.Length + 1];
        for (int i = 0; i < monsters.Length; i++) tabs[i] = SkinTab(canvas, monsters[i]);
        tabs[monsters.Length] = CandyTab(canvas);

        GameObject blocker = UI("ShopBlocker", canvas, 0, 0, 1920, 1080).Inactive();
        blocker.Add<Image>(im => im.color = new Color(0, 0, 0, 0.5f));
        GameObject buyPanel = UI("ShopBuyPanel", canvas, 0, 0, 600, 400).Inactive();
        buyPanel.Add<Image>();
        Text price = UI("price", buyPanel.transform, 0, 50, 300, 100).Add<Text>();
        var fireworks = new ParticleSystem[3];
        for (int i = 0; i < fireworks.Length; i++)
        {
            fireworks[i] = UI("firework" + i, canvas, (i - 1) * 500, 200).Add<ParticleSystem>(p => p.loop = false);
        }

        var tabButtons = new RectTransform[tabs.Length];
        GameObject shopObj = Obj("ShopController");
        ShopController shop = shopObj.Add<ShopController>(s =>
        {
            s.tabs = tabs;
            s.tabButtons = tabButtons;
            s.blocker = blocker;
            s.buyPanel = buyPanel;
            s.buyPanelText = price;
            s.fireworks = fireworks;
            s.cancerFriendlyGUIbutton = UI("CancerFriendly", canvas, 800, TabButtonY).Inactive();
        });
        for (int i = 0; i < tabs.Length; i++)
        {
            int index = i;
            string name = i < monsters.Length ? monsters[i].ToString() : "candy";
            tabButtons[i] = Button("Tab" + name, canvas, () => shop.EnableTab(index)).gameObject.Rect();
            tabButtons[i].localPosition = new Vector3(-700 + 200 * i, TabButtonY + (i == 0 ? 12 : 0), 0);
        }
        Button("BuySkin", buyPanel.transform, shop.BuySkin).transform.localPosition = new Vector3(-120, -120, 0);
        Button("CloseBuyPanel", buyPanel.transform, shop.CloseBuyPanel).transform.localPosition = new Vector3(220, 150, 0);
        Button("ScrollLeft", canvas, shop.ScrollLeft).transform.localPosition = new Vector3(-700, 0, 0);
        Button("ScrollRight", canvas, shop.ScrollRight).transform.localPosition = new Vector3(700, 0, 0);

        Common.CandyPanel(canvas);
        TestBuyCandies free = Obj("TestBuyCandies").Add<TestBuyCandies>();
        Button("FreeCandies", canvas, free.FreeCandies).transform.localPosition = new Vector3(800, -400, 0);
        Button back = Button("Back", canvas, shop.SetVisited);
        back.transform.localPosition = new Vector3(-820, 400, 0);
        back.GoesTo(Scenes.Scene3Map);
    }

    /// <summary>The middle, right and left holders (in that order), each with its frame image first.</summary>
    static Transform[] Holders(Transform tab, string name)
    {
        Transform[] holders = { UI(name + "Mid", tab).transform, UI(name + "Right", tab, 300).transform, UI(name + "Left", tab, -300).transform };
        foreach (Transform h in holders) UI("frame", h).Add<Image>();
        return holders;
    }

    /// <summary>Three skins, 0 open, 1 and 2 locked at 100 and 200; a click on the middle holder applies (or offers) its skin.</summary>
    static GameObject SkinTab(Transform canvas, Enums.MonsterType type)
    {
        GameObject tab = UI(type + "Tab", canvas, 0, 0, 1200, 500);
        Transform[] holders = Holders(tab.transform, "Skin");
        var skins = new Skin[holders.Length];
        for (int i = 0; i < skins.Length; i++)
        {
            int index = i;
            bool locked = i != 0;
            GameObject item = UI(type + "Skin" + i, holders[i]);
            GameObject image = UI("image", item.transform);
            image.Add<Image>(im => im.sprite = new Sprite(type + "_skin" + index));
            image.SetActive(!locked);
            GameObject lockedImage = UI("lockedImage", item.transform);
            lockedImage.Add<Image>();
            lockedImage.SetActive(locked);
            skins[i] = item.Add<Skin>(s => { s.index = index; s.price = 100 * index; s.image = image; s.lockedImage = lockedImage; s.locked = locked; });
        }
        SkinTab skinTab = tab.Add<SkinTab>(t =>
        {
            t.skinSelectionColor = new Color(1, 0.8f, 0.2f);
            t.monsterType = type;
            t.skins = skins;
            t.skinHolders = holders;
        });
        holders[0].gameObject.Add<Button>().onClick.AddListener(skinTab.ApplySkin);
        if (type != monsters[0]) tab.SetActive(false);
        return tab;
    }

    /// <summary>The candy packs; the middle holder's PurchaseButton buys the pack inside it.</summary>
    static GameObject CandyTab(Transform canvas)
    {
        GameObject tab = UI("candyTab", canvas, 0, 0, 1200, 500);
        Transform[] holders = Holders(tab.transform, "Pack");
        var candies = new ConsumableCandies[packs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            BillingManager.Products product = packs[i];
            GameObject item = UI(product.ToString(), holders[i]);
            item.Add<Image>();
            candies[i] = item.Add<ConsumableCandies>(c => c.product = product);
        }
        holders[0].gameObject.Add<Button>();
        holders[0].gameObject.Add<PurchaseButton>(p => p.product = packs[0]);
        tab.Add<CandyTab>(t => { t.candies = candies; t.itemHolders = holders; });
        return tab.Inactive();
    }
}
