using PSV_Prototype;
using UnityEngine;
using static Build;

/// <summary>
/// The main menu: the walking skeleton, the smashing pumpkin hand, bats, the peeking and crawling
/// snails, the Play button, and the pointer test and scene-name list.
/// </summary>
public static class Scene0menuBuilder
{
    public static void Build()
    {
        GameObject logo = Obj("Logo", null, 0, 2.5f);
        logo.Add<MenuLogo>();
        Common.Camera(logo.Add<Resize>(r => { r.yOffset = 0.8f; r.scaleX = 0.9f; r.scaleY = 0.9f; }));

        Transform skeleton = Obj("Skeleton", null, -10, -3, "skeleton").transform;
        Transform[] waypoints = Points(null, "SkeletonWaypoint", -6, -3, -2, -2.5f, 2, -3, 10, -3);
        GameObject hand = Obj("HandPumpkin", null, 6, -4);
        GameObject handArm = Obj("Hand", hand.transform);
        Animator handAnimator = handArm.Add<Animator>();
        handAnimator.AddEvent("smash", 0.5f, "MakeSplash");
        handAnimator.AddEvent("smash", 0.5f, "CallEvent");
        handArm.Add<PumpkinHand>(p => p.splash = Obj("Splash", hand.transform).Add<ParticleSystem>(s => s.loop = false));
        Obj("Bats", null, 0, 3).Add<ParticleSystem>(p => p.loop = false).gameObject.Add<BatsBlastController>();
        var menu = Obj("MenuAnimation").Add<MainMenuAnimationController>(m =>
        {
            m.skeleton = skeleton;
            m.skeletonWaypoints = waypoints;
            m.handPumpkin = hand;
        });
        handArm.Add<HeroHelper>(h => { h.frstEvent = new UnityEngine.Events.UnityEvent(); h.frstEvent.AddListener(menu.SmashSoudnEffect); });

        GameObject snail = Obj("MenuSnail", null, 3, -3.5f, "menuSnail");
        snail.Add<MenuSnail>(s => s.snailAnimator = Obj("SnailSprite", snail.transform).Add<Animator>());

        GameObject lolParent = Obj("LolSnailHolder");
        GameObject lol = Obj("LolSnail", lolParent.transform, 0, 0, "lolSnail");
        lol.Add<LolSnail>(l =>
        {
            l.leftTop = Points(null, "LeftTop", -10, 6, -8, 4);
            l.leftBott = Points(null, "LeftBott", -10, -6, -8, -4);
            l.rightTop = Points(null, "RightTop", 10, 6, 8, 4);
            l.rightBott = Points(null, "RightBott", 10, -6, 8, -4);
        });

        Transform canvas = Common.Canvas();
        Button("Play", canvas).GoesTo(Scenes.Scene3Map);
        UI("PointerTest", canvas, 700, -400).Add<Test>();
        Obj("SceneNames").Add<Test2>();
        GameObject result = UI("ResultPanel", canvas).Inactive();
        result.Add<ResultPanel>(r =>
        {
            r.panel = result;
            r.blocker = UI("ResultBlocker", result.transform);
            r.stars = new[] { UI("Star0", result.transform), UI("Star1", result.transform), UI("Star2", result.transform) };
            r.starsParticles = Host.Prefab(Obj("StarsParticles"));
        });
    }
}
