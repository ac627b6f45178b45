using System.Collections.Generic;
using PSV_Prototype;
using UnityEngine;
using velrovik;
using static Build;

/// <summary>
/// Minigame 5: the hero walks with the bag through a scrolling world; candies are tapped into the
/// bag, pumpkins wake ahead and steal candies unless tapped back to sleep; after 40 s the score
/// becomes candies.
/// </summary>
public static class Scene10minigame5Builder
{
    /// <summary>Each tile starts half a screen left of its layer's origin.</summary>
    const float Half = 8.9f;

    public static void Build()
    {
        Common.Camera();
        var layers = new List<MyNormalParallax.PSBElement>();
        float[] ratios = { 0, 0.01f, 0.02f, 0.03f };
        for (int i = 0; i < ratios.Length; i++)
        {
            float tile = i == 3 ? 80 : 20;
            GameObject layer = Obj("Layer" + i);
            Obj("TileStart", layer.transform, -Half);
            layers.Add(new MyNormalParallax.PSBElement { layer = layer.transform, tileSize = tile, speedRatio = ratios[i] });
        }
        Transform ground = layers[3].layer;
        Transform pumpkins = Obj("Pumpkins", ground).transform;
        for (int i = 0; i < 12; i++) AddPumpkin(pumpkins, i, 3 + 6 * i);
        Transform candies = Obj("Candies", ground).transform;
        for (int g = 0; g < 2; g++)
        {
            Transform group = Obj("Candies" + g, candies).transform;
            for (int i = 0; i < 18; i++) AddCandy(group, g * 36 - 2 + 2 * i, i % 2 == 0 ? 0.5f : 1.5f);
        }
        MyNormalParallax parallax = Obj("Parallax").Add<MyNormalParallax>(p => { p.scrollSpeed = -1; p.layers = layers; });

        Transform canvas = Common.Canvas();
        Common.ProgressBar(canvas);
        Clock clock = Common.Clock(canvas);
        CandyPanel candyPanel = Common.CandyPanel(canvas);
        LevelProgress levelProgress = Common.LevelProgress(canvas);
        Common.PauseAndRestart(canvas);

        GameObject hero = Obj("Brother", null, -5, -2.5f);
        Transform bagHolder = Obj("BagHolder", hero.transform, 0.8f, 0).transform;
        GameObject bag = Obj("Bag", bagHolder);
        Animator animator = hero.Add<Animator>();
        animator.AddEvent("fall", 0.2f, nameof(DgiController.PlayFallingSound));
        animator.AddEvent("fall", 0.4f, nameof(DgiController.PlayFallEmotionSound));
        animator.AddEvent("fall", 0.9f, nameof(DgiController.HippoStopАffright));
        hero.Add<SkipCutScene>().Set("sceneGoTo", Scenes.Scene3Map);
        DgiController dgi = hero.Add<DgiController>(d =>
        {
            d.clock = clock;
            d.paralax = parallax;
            d.bag = bag;
            d.particles1 = Particles("BagParticles1", bagHolder);
            d.particles2 = Particles("BagParticles2", bagHolder);
            d.particles3 = Particles("FallParticles", hero.transform);
        });

        Obj("PumpkinController").Add<PumpkinController>(p => p.pumpkinsHolder = pumpkins);
        Obj("MouseClickController").Add<MouseClickController>();
        Obj("MyAudioController").Add<AudioSource>().gameObject.Add<MyAudioController>();

        GameObject next = Button("Continue", levelProgress.transform, dgi.SaveAndSwitchScene).gameObject.Inactive();
        candyPanel.onComplite.AddListener(() => next.SetActive(true));
    }

    static void AddPumpkin(Transform holder, int index, float x)
    {
        GameObject go = Obj("Pumpkin" + index, holder, x, -3.2f, "pumpkin");
        foreach (string name in new[] { "GroundGlow", "Boo", "Zzz" }) Particles(name, go.transform);
        go.Add<Spine.Unity.SkeletonAnimation>();
        go.Circle(0.8f);
        go.Add<velrovik.Pumpkin>();
    }

    static void AddCandy(Transform group, float x, float y)
    {
        GameObject go = Obj("Candy", group, x, y, "candy");
        Obj("Glow", go.transform).Add<Animator>(a => a.enabled = false);
        go.Circle(0.5f);
        go.Add<Candy>();
    }

    static ParticleSystem Particles(string name, Transform parent) =>
        Obj(name, parent).Add<ParticleSystem>(p => p.loop = false);
}
