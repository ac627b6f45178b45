/*
 * Builds minigame 4: a three-layer scrolling background, a ground strip, the heroes, the sight
 * that pulls ghosts in, one mimic already in the scene, three ghost prefabs and six waypoints, all
 * handed to Scene8minigame4. The skip button runs SkipLevel and hides itself; the continue button
 * stays hidden until the candy panel raises onComplite, then calls SaveAndSwitchScene. Sprite and
 * Layer are local helpers for objects with a SpriteRenderer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Minigame 4: ghosts cross a scrolling road; the cleaner's sight follows a held finger and sucks
/// them in; a mimic drops onto the ground; when the clock ends the bag, the stars and the candies.
/// </summary>
public static class Scene8minigame4Builder
{
    public static void Build()
    {
        Common.Camera();
        // Three layers whose speed ratios rise from 0.1 for the sky to 1 for the road.
        var parallax = Obj("Parallax").Add<ParallaxScrollingBackground>(p => p.layers = new List<ParallaxScrollingBackground.PSBElement>
        {
            Layer(p, "sky", 0.1f), Layer(p, "trees", 0.5f), Layer(p, "road", 1f)
        });
        // The ground is 40 wide and 0.6 high, centred at y -3.8.
        Obj("ground", null, 0, -3.8f, "ground").Box(40, 0.6f, true);

        Animator peppaAnimator = Sprite("heroCleaner", null, -3, -2.5f).Add<Animator>();
        Animator giAnimator = Sprite("brother", null, -6, -2.5f).Add<Animator>();
        // The bag shares the cleaner hero's spot at (-3, -2.5) and starts hidden.
        GameObject bag = Sprite("bag", null, -3, -2.5f).Inactive();
        ParticleSystem particles1 = Obj("particles1", null, -3, -2.5f).Add<ParticleSystem>(p => p.loop = false);
        ParticleSystem particles2 = Obj("particles2", null, -3, -1.5f).Add<ParticleSystem>(p => p.loop = false);

        GameObject vortex = Host.Prefab(Sprite("vortex", null, 0, 0, "vortex"));
        vortex.Add<Animator>();
        Obj("Vortex").Add<VortexPooler>();
        GameObject sight = Obj("RearSight", null, 0, 0, "cleanerMouth");
        sight.Circle(0.8f, true);
        Sprite("sight", sight.transform, 0, 0);
        sight.Add<RearSight>(r =>
        {
            r.vortexPrefab = vortex.transform;
            r.intakePoint = Obj("intakePoint", sight.transform, 0.8f, -0.8f).transform;
            r.intakeParticles = Obj("intakeParticles", sight.transform).Add<ParticleSystem>();
        });

        GameObject mimic = Host.Prefab(Sprite("Mimic", null, 0, 0, "mimic"));
        mimic.Box(0.8f, 0.8f);
        mimic.Body(1);
        mimic.Add<Mimic>();
        // One mimic is placed in the scene at (2, 6); renaming drops the "(Clone)" suffix
        // Instantiate adds.
        Object.Instantiate(mimic, new Vector3(2, 6, 0), Quaternion.identity).name = "Mimic";
        var ghosts = new GameObject[3];
        for (int i = 0; i < ghosts.Length; i++)
        {
            ghosts[i] = Host.Prefab(Obj("Ghost" + i, null, 0, 0, "ghost"));
            GameObject skin = Sprite("skin", ghosts[i].transform, 0, 0);
            skin.GetComponent<SpriteRenderer>().sprite = new Sprite("ghost_skin" + i);
            skin.Add<Animator>();
            ghosts[i].Circle(0.6f, true);
            ghosts[i].Body(0, true);
            // Each ghost prefab keeps the mimic prefab, not the scene instance.
            ghosts[i].Add<Ghost>(g => g.mimicPrefab = mimic);
        }
        var waypoints = new GhostWaypoint[6];
        for (int i = 0; i < waypoints.Length; i++)
        {
            // Even i gives side 0 and x -11, odd i gives side 1 and x 11; y divides i by 2 as
            // integers first, so pairs share a height: 0, 1.5 and 3.
            var side = (Enums.GhostWaypointScreenSide)(i % 2);
            waypoints[i] = Obj("waypoint" + i, null, i % 2 == 0 ? -11 : 11, i / 2 * 1.5f).Add<GhostWaypoint>(w => w.side = side);
        }

        Transform canvas = Common.Canvas();
        ProgressBar bar = Common.ProgressBar(canvas);
        Clock clock = Common.Clock(canvas);
        Common.LevelProgress(canvas);
        CandyPanel candies = Common.CandyPanel(canvas);
        Common.PauseAndRestart(canvas);
        var game = Obj("scripts", null, 0, 0, "scripts").Add<Scene8minigame4>(s =>
        {
            s.parallax = parallax;
            s.rearSight = sight;
            s.peppaAnimator = peppaAnimator;
            s.giAnimator = giAnimator;
            s.ghostPrefabs = ghosts;
            s.ghostCooldown = 2.5f;
            s.waypoints = waypoints;
            s.progressBar = bar.gameObject.Rect();
            s.clock = clock;
            // peppaCleaner is the same object whose Animator fills peppaAnimator.
            s.peppaCleaner = peppaAnimator.gameObject;
            s.bag = bag;
            s.particles1 = particles1;
            s.particles2 = particles2;
            // The CandyBurst component is taken from the panel's candyBurst by GetComponent.
            s.candyBurst = candies.candyBurst.GetComponent<CandyBurst>();
        });
        Button skip = Button("SkipButton", canvas, game.SkipLevel);
        // Once clicked, the skip button hides itself so it can't be used again.
        skip.onClick.AddListener(() => skip.gameObject.SetActive(false));
        GameObject next = Button("ContinueButton", canvas, game.SaveAndSwitchScene).gameObject.Inactive();
        candies.onComplite.AddListener(() => next.SetActive(true));
    }

    /// <summary>
    /// Obj plus a SpriteRenderer; the tag stays null unless one is given.
    /// </summary>
    static GameObject Sprite(string name, Transform parent, float x, float y, string tag = null)
    {
        GameObject go = Obj(name, parent, x, y, tag);
        go.Add<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// A parallax layer: a sprite child of the parallax object with tileSize 20 and the given
    /// speedRatio.
    /// </summary>
    static ParallaxScrollingBackground.PSBElement Layer(ParallaxScrollingBackground p, string name, float speedRatio) =>
        new ParallaxScrollingBackground.PSBElement { layer = Sprite(name, p.transform, 0, 0).transform, tileSize = 20, speedRatio = speedRatio };
}
