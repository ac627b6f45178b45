/*
 * Builds minigame 3: three fly prefabs, three slimes, four pumpkin places, four pumpkins on a
 * panel, a hand hint and green mist, all joined in Scene6minigame3Controller. The Fly layer is
 * registered before the fly prefabs use it. Slime colliders start disabled and their array goes to
 * the controller; the pumpkins fill the panel's Pumpkins list. The next button stays hidden until
 * LevelProgress raises onComplete.
 */
using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// Minigame 3: flies that split and die to fast taps, slimes pulled off the screen, and pumpkins
/// dragged from the panel onto their places; then the stars, the candies and level 3.
/// </summary>
public static class Scene6minigame3Builder
{
    const int FlyLayer = 11;
    const int Pumpkins = 4;

    public static void Build()
    {
        LayerMask.Register(FlyLayer, "Fly");
        Common.Camera();
        Transform canvas = Common.Canvas();
        Common.CandyPanel(canvas);
        LevelProgress progress = Common.LevelProgress(canvas);
        Common.PauseAndRestart(canvas);

        GameObject dieParticle = Host.Prefab(Obj("flyDie"));
        // The death burst plays once and lasts one second.
        dieParticle.Add<ParticleSystem>(p => { p.loop = false; p.duration = 1; });
        dieParticle.Add<CFX_ShurikenThreadFix>();
        var flies = new GameObject[3];
        for (int i = 0; i < flies.Length; i++) flies[i] = Fly(i, dieParticle);

        var slimes = new Slime[3];
        var slimeColliders = new Collider2D[slimes.Length];
        // x, y pairs, one per slime: (-5, 2), (0, -2) and (5, 1).
        float[] slimeXY = { -5, 2, 0, -2, 5, 1 };
        for (int i = 0; i < slimes.Length; i++)
        {
            GameObject slime = Obj("Slime" + i, null, slimeXY[2 * i], slimeXY[2 * i + 1], "slime");
            slime.Add<SpriteRenderer>(r => r.sprite = new Sprite("slime"));
            slimeColliders[i] = slime.Circle(1.2f);
            // Colliders start off, so the slimes can't be touched until they are enabled; this
            // array goes to the controller as slimeColider.
            slimeColliders[i].enabled = false;
            GameObject grab = Obj("grabPoint", slime.transform, 0.5f, 0.3f);
            slimes[i] = slime.Add<Slime>(s => s.grabPoint = grab).Set("tapToDie", 2);
        }

        GameObject hand = Obj("HandHelper", null, 3, -3).Inactive();
        hand.Add<SpriteRenderer>();
        // The hint aims at slime 0's grab point, so it has to be built after the slime loop.
        hand.Add<HandHelper>(h => { h.target = slimes[0].grabPoint.transform; h.sprites = Sprites("hand", "handPressed"); });

        // One PumpkinSpots object, shared by all four places made below.
        var spots = Obj("PumpkinSpots").Add<PumpkinSpots>(s =>
            s.pumpkinPoints = new List<Transform>(Points(s.transform, "spot", -6, 3, -2, 3.5f, 2, 3, 6, 3.5f, -4, 0, 4, 0.5f)));
        for (int i = 0; i < Pumpkins; i++)
        {
            GameObject place = Obj("PumpkinPlace" + i, null, 0, 0, "pumpkinPlace");
            place.Circle(0.8f, true);
            place.Add<Animator>();
            place.Add<PumpkinPlace>(p => { p.id = i; p.pumpkinPoints = spots; });
        }
        GameObject panel = Obj("PumpkinPanel", null, 0, -7.5f);
        GameObject helpPumpkins = Obj("HelpPumpkins", panel.transform, 0, 1.5f).Inactive();
        helpPumpkins.Add<Animator>();
        PumpkinPanel pumpkinPanel = panel.Add<PumpkinPanel>()
            .Set("showPoint", Obj("PanelShowPoint", null, 0, -4).transform)
            .Set("helpPumpkins", helpPumpkins);
        for (int i = 0; i < Pumpkins; i++)
        {
            GameObject pumpkin = Obj("Pumpkin" + i, panel.transform, 0, -3, "pumpkin");
            pumpkin.Add<SpriteRenderer>(r => r.sprite = new Sprite("pumpkin" + i));
            pumpkin.Circle(1.2f);
            pumpkin.Body(0, true);
            pumpkin.Add<Pumpkin>(p => { p.id = i; p.pumpkinPanel = pumpkinPanel; });
            // Pumpkins join the panel's list in creation order, Pumpkin0 first.
            pumpkinPanel.Pumpkins.Add(pumpkin);
        }

        ParticleSystem greenMist = Obj("GreenMist").Add<ParticleSystem>();
        greenMist.Play();
        // slimeCount follows slimes.Length, so it stays in step with the slime loop.
        Scene6minigame3Controller game = Obj("GameController").Add<Scene6minigame3Controller>(c => c.handHelp = hand)
            .Set("greenMist", greenMist)
            .Set("flies", flies)
            .Set("maxFlies", 6)
            .Set("fliesToSpawn", 2)
            .Set("fliesCount", 2)
            .Set("slimeCount", slimes.Length)
            .Set("pumpkinPanel", pumpkinPanel)
            .Set("slimeColider", slimeColliders);
        GameObject next = Button("NextButton", canvas, game.SwitcToScene).gameObject.Inactive();
        next.transform.localPosition = new Vector3(800, -420, 0);
        progress.onComplete.AddListener(() => next.SetActive(true));
    }

    /// <summary>A fly prefab of one skin.</summary>
    static GameObject Fly(int skin, GameObject dieParticle)
    {
        // Each skin becomes its own prefab on the Fly layer, shrunk to 0.75.
        GameObject fly = Host.Prefab(Obj("Fly", null, 0, 0, "fly", FlyLayer));
        fly.transform.localScale = new Vector3(0.75f, 0.75f, 1);
        fly.Add<SpriteRenderer>(r => r.sprite = new Sprite("fly" + skin));
        Animator animator = fly.Add<Animator>();
        SimpleTimer timer = fly.Add<SimpleTimer>();
        // Gravity is off so flies float, and drag 10 makes them lose speed quickly when nothing
        // pushes them.
        fly.Add<Rigidbody2D>(b => { b.gravityScale = 0; b.drag = 10; });
        fly.Circle(0.8f, true);
        fly.Add<Fly>(f =>
        {
            // Every skin gets the same speed, split time and taps, and the same death particle
            // prefab.
            f.speed = 0.95f;
            f.timeToSplit = 15;
            f.tapsToDie = 3;
            f.dieParticle = dieParticle;
            f.flyAnimator = animator;
            f.timer = timer;
        });
        return fly;
    }
}
