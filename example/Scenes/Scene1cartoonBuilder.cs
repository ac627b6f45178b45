using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.Effects;
using static Build;

/// <summary>
/// The intro cartoon: the two heroes walk, drop their bags, the portal lets the crowd through, and
/// the first minigame opens at its end.
/// </summary>
public static class Scene1cartoonBuilder
{
    public static void Build()
    {
        Camera cam = Common.Camera();
        GameObject bagPeppa = Obj("HeroBag", null, 0, -3).Inactive();
        GameObject bagGee = Obj("BrotherBag", null, 3, -3).Inactive();
        Transform peppa = Obj("Hero", null, -8, -2.5f).transform;
        Transform gee = Obj("Brother", null, -10, -3).transform;
        Transform crowd = Obj("Crowd", null, 20, -2).transform;
        var hands = new Animator[3];
        for (int i = 0; i < hands.Length; i++) hands[i] = Obj("Hand" + i, null, 10 + 2 * i, -4).Add<Animator>();
        var rocks = new ParticleSystem[3];
        for (int i = 0; i < rocks.Length; i++) rocks[i] = Obj("Rocks" + i, null, 11 + 2 * i, -3).Add<ParticleSystem>(p => p.loop = false);
        for (int i = 0; i < 2; i++)
        {
            GameObject torch = Obj("Torch" + i, null, 8 + 10 * i, 0);
            Obj("FireLight", torch.transform, 0, 1).Add<Light>().gameObject.Add<FireLight>();
        }

        Scene1 scene = Obj("Scene1").Add<Scene1>(s =>
        {
            s.mainCamera = cam;
            s.bagPeppa = bagPeppa;
            s.bagGee = bagGee;
            s.peppa = peppa;
            s.gee = gee;
            s.crowd = crowd;
            s.hand = hands;
            s.peppaAnimator = Hero(peppa);
            s.geeAnimator = Hero(gee);
            s.snailAnimator = Obj("Snail", null, 14, -3.5f).Add<Animator>();
            s.portal = Obj("Portal", null, 16, -1).Add<ParticleSystem>();
            s.portalExplosion = Obj("PortalExplosion", null, 16, -1).Add<ParticleSystem>(p => p.loop = false);
            s.rocks = rocks;
        });
        Relay(peppa, scene.TurnOnBagPeppa);
        Relay(gee, scene.TurnOnBagGee);
    }

    static Animator Hero(Transform hero) => hero.gameObject.Add<Animator>(a => a.AddEvent("bagDrop", 0.5f, "CallEvent"));

    static void Relay(Transform hero, UnityAction action) =>
        hero.gameObject.Add<HeroHelper>(h => { h.frstEvent = new UnityEvent(); h.frstEvent.AddListener(action); });
}
