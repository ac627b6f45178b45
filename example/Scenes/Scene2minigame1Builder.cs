using jalletra;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Minigame 1: snails paint trails from the pool, the cleaner carries the spots into the border
/// splashes; the helpers' shop, the help hand, the skin panel; then the stars, the candies and level 1.
/// </summary>
public static class Scene2minigame1Builder
{
    /// <summary>Walls and the cleaner's things are on Ignore Raycast: not pickable, and a falling snail (Default) passes the walls.</summary>
    const int Unpicked = 2, SnailLayer = 9;
    const int Skins = 3;

    public static void Build()
    {
        LayerMask.Register(Unpicked, "Ignore Raycast");
        LayerMask.Register(SnailLayer, "Snail");
        Physics2D.IgnoreLayerCollision(0, Unpicked);
        EasyTouch.pickableLayers = ~(1 << Unpicked);
        Common.Camera();
        Transform canvas = Common.Canvas();

        Wall("borderLeft", -8, 0, 1, 12);
        Wall("borderRight", 8, 0, 1, 12);
        Wall("borderTop", 0, 4.3f, 18, 1);
        Wall("borderBot", 0, -3.8f, 18, 1);
        Obj("ground", null, 0, -5.2f, "ground").Box(20, 1);
        float[] splashBorders = { -9.5f, 0, 2.2f, 12, 9.5f, 0, 2.2f, 12, 0, 5.6f, 20, 2, 0, -5.85f, 20, 2 };
        for (int i = 0; i < splashBorders.Length; i += 4)
        {
            GameObject border = Obj("SplashBorder" + i / 4, null, splashBorders[i], splashBorders[i + 1], null, Unpicked);
            border.Box(splashBorders[i + 2], splashBorders[i + 3], true);
            border.Body(0, true);
            border.Add<SplashBorder>();
        }

        GameObject pool = Obj("PoolManager");
        var pmc = pool.Add<PoolManagerController>();
        for (int i = 0; i < 250; i++)
        {
            GameObject spot = Obj("Splash" + i, pool.transform, 0, 0, "paint", Unpicked).Inactive();
            spot.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            spot.Add<SpriteRenderer>();
            spot.Circle(0.3f, true);
            ParticleSystem drops = spot.Add<ParticleSystem>(p => p.loop = false);
            spot.Add<Splash>(s => { s.pmc = pmc; s.paintDrops = drops; });
        }

        GameObject cleaner = Obj("Cleaner", null, -14, -8, null, Unpicked);
        cleaner.Add<SpriteRenderer>();
        cleaner.Circle(0.6f, true);
        cleaner.Body(0, true);
        cleaner.Add<SplashMagnet>();

        GameObject hand = Obj("SnailHelp", null, 15, 15).Inactive();
        hand.Add<SpriteRenderer>();
        hand.Add<Scene2Help>(h => h.hand = Sprites("hand"));

        var prefabs = new GameObject[Skins];
        for (int i = 0; i < Skins; i++) prefabs[i] = SnailPrefab(i);

        CandyPanel candyPanel = Common.CandyPanel(canvas);
        Common.LevelProgress(canvas);
        Common.PauseAndRestart(canvas);

        Button buyButton = Button("BuyButton", canvas);
        buyButton.transform.localPosition = new Vector3(-820, -400, 0);
        buyButton.gameObject.Rect().sizeDelta = new Vector2(200, 200);

        GameObject scripts = Obj("scripts", null, 0, 0, "scripts");
        scripts.Add<SimpleTimer>();
        scripts.Add<RestorePoints>(r =>
        {
            // The path tween counts the start as waypoint 0, so its last waypoint reads a fourth point (only for facing).
            r.RestorePathLeft = Points(scripts.transform, "left", -7, -4.3f, -7, -2.5f, -4.5f, 0, -2, 0);
            r.RestorePathRight = Points(scripts.transform, "right", 7, -4.3f, 7, -2.5f, 4.5f, 0, 2, 0);
        });
        var game = scripts.Add<Scene2minigame1Controller>(c =>
        {
            c.snailHelp = hand;
            c.snailsToSpawn = 4;
            c.pmc = pmc;
            c.snailsContainer = Obj("Snails").transform;
            c.snailPrefabs = prefabs;
            c.cleaner = cleaner;
            c.cleanParticle = Obj("CleanParticle").Add<ParticleSystem>(p => p.loop = false);
            c.buyButton = buyButton;
        });
        Button("MapButton", canvas, game.SwitchToMap).transform.localPosition = new Vector3(820, -400, 0);

        Shop(canvas, buyButton, candyPanel);
        SkinPanel(canvas);
    }

    static void Wall(string tag, float x, float y, float w, float h) => Obj(tag, null, x, y, tag, Unpicked).Box(w, h);

    /// <summary>A snail of one skin: timer first child, sprite (animator, shell) second.</summary>
    static GameObject SnailPrefab(int skin)
    {
        GameObject snail = Host.Prefab(Obj("Snail" + skin, null, 0, 0, "snail", SnailLayer));
        snail.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Obj("timer", snail.transform).Add<SimpleTimer>();
        GameObject sprite = Obj("sprite", snail.transform);
        sprite.Add<SpriteRenderer>(r => r.sprite = new Sprite("snail" + skin));
        sprite.Add<Animator>();
        Obj("shell", sprite.transform, 0, 0, "fakeShell").Add<SpriteRenderer>();
        snail.Circle(0.8f);
        snail.Body().constraints = RigidbodyConstraints2D.FreezeRotation;
        snail.Add<CommonSnail>(s => { s.tapsToFall = 3; s.tapsToDie = 1; });
        return snail;
    }

    /// <summary>The buy button's panel: a dialog and an accept button for each helper, the blocker, the help window.</summary>
    static void Shop(Transform canvas, Button buyButton, CandyPanel candyPanel)
    {
        GameObject blocker = UI("BuyBlocker", canvas, 0, 0, 1920, 1080).Inactive();
        blocker.Add<MyCanvasBlocker>();
        GameObject panelObj = UI("BuyPanel", canvas, -1250, -150, 300, 600);
        BuyPanel panel = panelObj.Add<BuyPanel>(p => { p.canvasBlocker = blocker; p.hideEvent = new UnityEngine.Events.UnityEvent(); });
        panel.hideEvent.AddListener(panel.ShowPanel);

        GameObject[] helpers = { TrailDestroyer(), SnailDestroyer() };
        string[] names = { "Trail", "Snail" };
        int[] prices = { 10, 15 };
        for (int i = 0; i < helpers.Length; i++)
        {
            int price = prices[i];
            GameObject dialog = UI("BuyDialoge" + names[i], panelObj.transform, 0, 150 - 300 * i, 280, 280);
            dialog.Add<Image>();
            TextMeshProUGUI text = UI("price", dialog.transform, 0, -100).Add<TextMeshProUGUI>(t => t.text = "x" + price);
            BuyDialoge buy = dialog.Add<BuyDialoge>(d => { d.price = text; d.buyEvent = new UnityEngine.Events.UnityEvent(); });
            buy.buyEvent.AddListener(candyPanel.HidePanel);
            Button acceptButton = Button("Accept" + names[i], dialog.transform);
            AcceptButton accept = acceptButton.gameObject.Add<AcceptButton>(a =>
            {
                a.buyPanelButton = buyButton;
                a.monsterToSpawn = helpers[i];
                a.buyDialoge = buy;
                a.buyEvent = new UnityEngine.Events.UnityEvent();
            });
            acceptButton.onClick.AddListener(() => buy.SetPrice(price));
            acceptButton.onClick.AddListener(accept.TryBuy);
            accept.buyEvent.AddListener(() => buyButton.interactable = false);
            accept.buyEvent.AddListener(panel.ShowPanel);
        }

        GameObject window = UI("HelpWindow", canvas, -600, -300, 400, 300);
        var anims = new GameObject[2];
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i] = UI("helpAnim" + i, window.transform, -100 + 200 * i, 0);
            anims[i].Add<Image>();
            anims[i].Add<Animator>();
        }
        HelpWindow help = window.Add<HelpWindow>(h => { h.helpAnim = anims; h.buyButton = buyButton; });
        buyButton.onClick.AddListener(panel.ShowPanel);
        buyButton.onClick.AddListener(help.HideHelp);
    }

    static GameObject TrailDestroyer()
    {
        GameObject helper = Obj("TrailDestroyer", null, -5, 0, null, SnailLayer);
        helper.transform.localScale = Vector3.zero;
        Obj("timer", helper.transform).Add<SimpleTimer>();
        GameObject sprite = Obj("sprite", helper.transform);
        sprite.Add<SpriteRenderer>();
        sprite.Add<Animator>();
        helper.Circle(0.5f);
        helper.Body().constraints = RigidbodyConstraints2D.FreezeRotation;
        helper.Add<TrailDestroyer>(t => { t.washTime = 15; t.speed = 2; });
        return helper.Inactive();
    }

    /// <summary>Walks in from the right and eats snails with its tongue (tip under the mouth).</summary>
    static GameObject SnailDestroyer()
    {
        GameObject helper = Obj("SnailDestroyer", null, 11, -2.5f);
        Obj("body", helper.transform).Add<Animator>();
        GameObject mouth = Obj("mouth", helper.transform, -1, 0.5f);
        GameObject tip = Obj("tongueTip", mouth.transform);
        GameObject tongue = Obj("tongue", helper.transform);
        tongue.Add<LineRenderer>();
        tongue.Add<LineRendererLayer>(l => l.sortingLayer = "Foreground");
        tongue.Add<Tongue>().Set("startPoint", mouth.transform).Set("endPoint", tip.transform);
        helper.Add<SnailDestroyer>()
            .Set("points", new[] { new Vector2(6, -2.5f), new Vector2(11, -2.5f) })
            .Set("endPoint", tip.transform)
            .Set("countToEat", 2);
        return helper.Inactive();
    }

    /// <summary>The in-game skin picker (snail skins, one prefab each), opened by SkinButton; it pauses while open.</summary>
    static void SkinPanel(Transform canvas)
    {
        GameObject root = UI("SkinPanel", canvas);
        GameObject blocker = UI("SkinBlocker", root.transform, 0, 0, 1920, 1080);
        blocker.Add<MyCanvasBlocker>();
        Button blockerButton = blocker.Add<Button>();
        GameObject panel = UI("skinPanel", root.transform, 0, 0, 800, 500);
        Transform mid = UI("mid", panel.transform).transform, left = UI("left", panel.transform, -250).transform,
            right = UI("right", panel.transform, 250).transform;
        Transform[] holders = { mid, right, left };
        var skins = new Skin[Skins];
        for (int i = 0; i < Skins; i++)
        {
            GameObject item = UI("Skin" + i, holders[i]);
            bool locked = i != 0;
            GameObject image = UI("image", item.transform);
            image.Add<Image>(im => im.sprite = new Sprite("snail" + i));
            image.SetActive(!locked);
            GameObject lockedImage = UI("lockedImage", item.transform);
            lockedImage.SetActive(locked);
            int index = i;
            skins[i] = item.Add<Skin>(s => { s.index = index; s.price = 50 * index; s.image = image; s.lockedImage = lockedImage; s.locked = locked; });
        }
        SkinPanel skinPanel = root.Add<SkinPanel>(p =>
        {
            p.panel = panel.Rect();
            p.blocker = blocker.GetComponent<MyCanvasBlocker>();
            p.skins = skins;
            p.monsterType = Enums.MonsterType.snail;
            p.midSkinHolder = mid;
            p.leftSkinHolder = left;
            p.rightSkinHolder = right;
        });
        blockerButton.onClick.AddListener(skinPanel.PauseToggle);
        Button("ScrollLeft", panel.transform, skinPanel.ScrollLeft).transform.localPosition = new Vector3(-350, 0, 0);
        Button("ScrollRight", panel.transform, skinPanel.ScrollRight).transform.localPosition = new Vector3(350, 0, 0);
        Button apply = Button("ApplySkin", panel.transform, skinPanel.PauseToggle);
        apply.transform.localPosition = new Vector3(0, -200, 0);
        apply.onClick.AddListener(skinPanel.ApplySkin);
        Button skinButton = Button("SkinButton", canvas, skinPanel.ToggleSkinPanel);
        skinButton.transform.localPosition = new Vector3(-820, 400, 0);
        skinButton.onClick.AddListener(skinPanel.PauseToggle);
    }
}
