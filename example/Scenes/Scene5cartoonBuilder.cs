/*
 * Builds the pumpkin cartoon: two heroes, the pumpkin, bags, footprints, fire, flies, smoke and a
 * snail, all handed to a Scene5controller on the pumpkin, whose SwitchToScene the continue button
 * calls.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The cartoon before and after minigame 3: the heroes pop out beside the crying pumpkin; the
/// continue button opens the minigame (intro) or the map (outro).
/// </summary>
public static class Scene5cartoonBuilder
{
    public static void Build()
    {
        Common.Camera();
        Transform canvas = Common.Canvas();
        Transform peppaTransform = Hero("Hero", -2.5f);
        Transform georgeTransform = Hero("Brother", 2.5f);
        GameObject pumpkin = Obj("Pumpkin", null, 0, -0.5f);
        // AddEvent ties RandomPumpkinCrySound to "close" at 0.5 on the pumpkin's Animator.
        Animator pumpkinAnimator = pumpkin.Add<Animator>(a => a.AddEvent("close", 0.5f, "RandomPumpkinCrySound"));
        GameObject bags = Obj("Bags", null, 0, -3.5f);
        var footPrints = new GameObject[3];
        // Three footprints 2 apart along y -4.2: x -6, -4 and -2.
        for (int i = 0; i < footPrints.Length; i++) footPrints[i] = Obj("FootPrint" + i, null, -6 + 2 * i, -4.2f);
        var fire = new ParticleSystem[2];
        // Two fires, one on each side: x -6 and 6.
        for (int i = 0; i < fire.Length; i++) fire[i] = Obj("Fire" + i, null, -6 + 12 * i, 1).Add<ParticleSystem>();

        GameObject snail = Obj("Snail", null, -7, -4.3f);
        snail.Add<SpriteRenderer>(r => r.sprite = new Sprite("snail"));
        snail.Add<SnailCartoon1>();

        // The Animator lookups in this chain find the Animator that Hero added to each hero.
        Scene5controller scene = pumpkin.Add<Scene5controller>()
            .Set("bags", bags)
            .Set("foorPrints", footPrints)
            .Set("peppaTransform", peppaTransform)
            .Set("georgeTransform", georgeTransform)
            .Set("pumpkinTransform", pumpkin.transform)
            .Set("peppaAnimator", peppaTransform.GetComponent<Animator>())
            .Set("georgeAnimator", georgeTransform.GetComponent<Animator>())
            .Set("pumpkinAnimator", pumpkinAnimator)
            .Set("fly", Obj("Flies", null, 0, 1).Add<ParticleSystem>())
            .Set("smoke", Obj("Smoke", null, 0, -0.5f).Add<ParticleSystem>())
            .Set("shiny", Obj("Shiny", null, 0, 0).Add<ParticleSystem>())
            .Set("fire", fire);
        Button("ContinueButton", canvas, scene.SwitchToScene).transform.localPosition = new Vector3(800, -420, 0);
    }

    static Transform Hero(string name, float x)
    {
        GameObject hero = Obj(name, null, x, -1.5f);
        // Heroes start at scale zero, so they are invisible until something grows them.
        hero.transform.localScale = Vector3.zero;
        hero.Add<Animator>();
        return hero.transform;
    }
}
