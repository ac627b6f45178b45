/*
 * Builds the caramel minigame: a torch, crates, six item prefabs, smoke, the lollipop, the monster
 * and the UI, all wired into one CaramelProcess. The Monster layer is registered before the
 * monster is placed on it. Objects made with Host.Prefab are handed to CaramelProcess and
 * MonsterController as templates, while the crates shown at start are separate scene objects of
 * scale 0. The end button stays hidden until LevelProgress raises onComplete.
 */
using PSV_Prototype;
using Spine.Unity;
using UnityEngine;
using velrovik;
using static Build;

/// <summary>
/// The caramel minigame: crates on both sides burst into items that the player feeds to the
/// monster; every fifth item gives a lollipop worth progress points.
/// </summary>
public static class Scene4minigame2Builder
{
    const int MonsterLayer = 8;

    public static void Build()
    {
        LayerMask.Register(MonsterLayer, "Monster");
        Common.Camera();

        var torch = Obj("Torch", null, -3, 2.5f);
        torch.Add<SkeletonAnimation>();
        Torch torchScript = torch.Add<Torch>();

        // The prefab crates are full size, the ItemBox one mirrored with scale -1, while the two
        // starting crates get scale 0; see Crate.
        GameObject[] containerPrefabs = { Host.Prefab(Crate<ItemBox>(-1)), Host.Prefab(Crate<TrashBox>(1)) };
        ItemContainer[] initialContainers = { Crate<ItemBox>(0).GetComponent<ItemContainer>(), Crate<TrashBox>(0).GetComponent<ItemContainer>() };

        var itemPrefabs = new GameObject[6];
        for (int i = 0; i < itemPrefabs.Length; i++)
        {
            itemPrefabs[i] = Host.Prefab(Obj("item" + i, null, 0, 0, "item"));
            itemPrefabs[i].Add<SpriteRenderer>(r => r.sprite = new Sprite("item" + i));
            itemPrefabs[i].Circle(0.5f);
            itemPrefabs[i].Add<Item>();
        }
        var smoke = Host.Prefab(Obj("smoke"));
        smoke.Add<ParticleSystem>(p => p.loop = false);

        var lollipop = Host.Prefab(Obj("Lollipop", null, 0, 0, "lollipop"));
        lollipop.Add<SpriteRenderer>();
        lollipop.Circle(0.6f);
        lollipop.Add<Lollipop>();

        var hand = Obj("HelpHand", null, 15, 15).Inactive();
        hand.Add<SpriteRenderer>();
        hand.Add<Scene4Help>(h => h.hand = Sprites("hand", "handPressed"));

        // Layer 8 is the one registered as Monster at the top of Build.
        var monster = Obj("Monster", null, 12, -1, "slime", MonsterLayer);
        monster.Add<SkeletonAnimation>();
        monster.Add<AudioSource>();
        monster.Box(3, 5);
        // The held lollipop starts with its renderer off; CandyMonster holds the three lollipop
        // sprites it can switch between.
        var held = Obj("lollipop", monster.transform, 0, 1.5f).Add<SpriteRenderer>(r => r.enabled = false);
        held.gameObject.Add<CandyMonster>(c => c.candies = Sprites("lollipop0", "lollipop1", "lollipop2"));
        var eating = Obj("eatingItem", monster.transform, 0, 1).Add<SpriteRenderer>();
        monster.Add<MonsterController>(m =>
        {
            m.hand = hand;
            m.Set("lollipopPrefab", lollipop).Set("lolipopSpriteRenderer", held).Set("eatingItem", eating).Set("emptySprite", new Sprite("empty"));
        });

        Obj("MouseClickController").Add<MouseClickController>();
        var audio = Obj("MyAudioController");
        audio.Add<AudioSource>();
        audio.Add<MyAudioController>();

        Transform canvas = Common.Canvas();
        Clock clock = Common.Clock(canvas);
        Common.ProgressBar(canvas);
        LevelProgress progress = Common.LevelProgress(canvas);
        Common.CandyPanel(canvas);
        Common.PauseAndRestart(canvas);

        var process = Obj("CaramelProcess");
        process.Add<SkipCutScene>(s => s.Set("sceneGoTo", Scenes.Scene3Map));
        var caramel = process.Add<CaramelProcess>(p =>
        {
            p.torch = torchScript;
            p.clock = clock;
            p.lolliPopGoToPos = Obj("lollipopTarget", null, 0, 4.5f).transform;
            // leftPos and rightPos are mirror images: each x in rightPos is the negated x at the
            // same place in leftPos, and the y values match.
            p.Set("containerPrefabs", containerPrefabs).Set("initialContainers", initialContainers).Set("itemPrefabs", itemPrefabs)
                .Set("smokePrefab", smoke)
                .Set("leftPos", Points(null, "left", -7.8f, -4.2f, -6.2f, -4.2f, -4.6f, -4.2f, -7f, -2.6f, -5.4f, -2.6f))
                .Set("rightPos", Points(null, "right", 7.8f, -4.2f, 6.2f, -4.2f, 4.6f, -4.2f, 7f, -2.6f, 5.4f, -2.6f));
        });
        // The end button sits under the progress object, starts inactive and, once clicked, saves
        // and switches scene through CaramelProcess.
        GameObject end = Button("EndButton", progress.transform, caramel.SaveAndSwitchScene).gameObject.Inactive();
        progress.onComplete.AddListener(() => end.SetActive(true));
    }

    /// <summary>A crate at its side's slot, mirrored on the left; scale 0 for the ones the intro grows.</summary>
    static GameObject Crate<T>(float scale) where T : ItemContainer
    {
        // ItemBox goes on the left at x -6.4; any other container goes on the right at 6.4.
        bool box = typeof(T) == typeof(ItemBox);
        var crate = Obj(typeof(T).Name, null, box ? -6.4f : 6.4f, -2.5f);
        // x takes the sign of scale and y its size: scale -1 gives (-1, 1, 1), a left-right
        // mirror, and scale 0 gives (0, 0, 1), nothing visible.
        crate.transform.localScale = new Vector3(scale, Mathf.Abs(scale), 1);
        crate.Add<SkeletonAnimation>();
        crate.Box(2.5f, 2.5f);
        crate.Add<T>();
        return crate;
    }
}
