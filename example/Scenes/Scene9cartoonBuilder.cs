using UnityEngine;
using static Build;

/// <summary>
/// Scene 9's cartoon: the two heroes walk in, the hero talks, turns and hushes, and minigame 5 opens.
/// </summary>
public static class Scene9cartoonBuilder
{
    public static void Build()
    {
        Common.Camera();
        Transform peppa = Obj("Hero", null, -6, -2.5f).transform;
        Transform gee = Obj("Brother", null, -8, -3).transform;
        Obj("Scene9").Add<Scene9>(s =>
        {
            s.peppa = peppa;
            s.gee = gee;
            s.peppaAnimator = peppa.gameObject.Add<Animator>();
            s.geeAnimator = gee.gameObject.Add<Animator>();
        });
    }
}
