using System;
using PSV_Prototype;
using UnityEngine;

/// <summary>
/// Starts the game at the main menu (or the scene named) and plays the commands read from
/// standard input: dotnet run --project example -- [--seed N] [--prefs FILE] [--screen WxH] [SCENE]
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int seed = Environment.TickCount;
        string prefs = "game.prefs", scene = Scenes.Scene0menu.ToString();
        int[] screen = { 1920, 1080 };
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else if (args[i] == "--prefs") prefs = args[++i];
            else if (args[i] == "--screen") screen = Array.ConvertAll(args[++i].Split('x'), int.Parse);
            else scene = args[i];
        }
        Start(scene, seed, prefs, () => { Screen.width = screen[0]; Screen.height = screen[1]; });
        string line;
        while ((line = Console.ReadLine()) != null && Player.Run(line)) { }
        return 0;
    }

    /// <summary>A fresh engine with the game's scenes, opened at the given scene.</summary>
    public static void Start(string scene, int seed, string prefsFile, Action beforeLoad = null)
    {
        Host.Reset(seed);
        PlayerPrefs.UseFile(prefsFile);
        beforeLoad?.Invoke();
        GameScenes.Register();
        Host.LoadScene(scene);
    }
}
