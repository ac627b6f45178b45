using UnityEngine;
using static Build;

/// <summary>
/// Scene 7's cartoon: the heroes walk in, talk and show the gun while a ghost floats to and fro;
/// the camera follows the hero; then minigame 4 opens.
/// </summary>
public static class Scene7cartoonBuilder
{
    public static void Build()
    {
        Camera cam = Common.Camera();
        cam.transform.position = new Vector3(-5, 0, -10);
        Animator peppa = Hero("hero", -5), gee = Hero("brother", -12);
        GameObject ghost = Obj("ghost", null, 11, 2, "ghost");
        ghost.Add<SpriteRenderer>();
        ghost.Add<Animator>();
        cam.gameObject.Add<SmoothCamera2D>(s => s.target = peppa.transform);
        Obj("Scene7").Add<Scene7>(s =>
        {
            s.peppa = peppa.transform;
            s.gee = gee.transform;
            s.peppaAnimator = peppa;
            s.geeAnimator = gee;
            s.ghost = ghost.transform;
        });
    }

    static Animator Hero(string name, float x)
    {
        GameObject hero = Obj(name, null, x, -2.5f, "hero");
        hero.Add<SpriteRenderer>();
        return hero.Add<Animator>();
    }
}
