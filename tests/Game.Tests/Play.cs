using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game at a scene on a fresh engine and plays commands as the example does.
/// </summary>
public static class Play
{
    /// <summary>A fresh game at the scene, with the given saved ints ("key=value"), after its first frame.</summary>
    public static void Start(string scene, int seed = 1, params string[] prefs)
    {
        Program.Start(scene, seed, null, () =>
        {
            Host.Output = null;
            foreach (string p in prefs)
            {
                string[] kv = p.Split('=');
                PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
            }
        });
        Host.Frame();
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
    }

    public static IEnumerable<string> Log(string category) =>
        Host.Lines.Where(l => l.StartsWith("[" + category + "] ")).Select(l => l.Substring(category.Length + 3));

    public static int Pref(string key) => PlayerPrefs.GetInt(key);
}
