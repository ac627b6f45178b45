using System;
using PSV_Prototype;
using UnityEngine;

/// <summary>
/// Registers a builder for every scene of the game: the static Build() of the class named after
/// the scene with "Builder" added (Scene3Map → Scene3MapBuilder).
/// </summary>
public static class GameScenes
{
    public static void Register()
    {
        foreach (Scenes scene in Enum.GetValues(typeof(Scenes)))
        {
            var build = Type.GetType(scene + "Builder")?.GetMethod("Build");
            Host.RegisterScene(scene.ToString(), () =>
            {
                Common.Persistent();
                if (build != null) build.Invoke(null, null);
            });
        }
    }
}
