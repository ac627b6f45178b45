using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's typed commands: each runs frames of the engine and says what it did.
/// </summary>
public static class Player
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static float F(string s) => float.Parse(s, Inv);

    public static void Say(string text) => Host.Output?.Invoke(text);

    /// <summary>Runs one command line; returns false for quit.</summary>
    public static bool Run(string line)
    {
        string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        try
        {
            switch (a[0])
            {
                case "quit": return false;
                case "wait": Host.Run(F(a[1])); break;
                case "tap": Tap(a); break;
                case "hold": Press(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[1]), F(a[2])), F(a[3])); break;
                case "drag": Press(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), F(a[5])); break;
                case "swipe": Swipe(a[1]); break;
                case "click": Click(a[1]); break;
                case "key": Input.QueueKeyUp((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Host.Frame(); break;
                case "objects": Objects(a[1]); break;
                case "prefs": foreach (string p in Host.Prefs) Say(p); break;
                case "load": Host.LoadScene(a[1]); break;
                default: Say("unknown command: " + a[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Say("bad command: " + line + " (" + e.Message + ")");
        }
        return true;
    }

    static void Tap(string[] a)
    {
        Vector2 at;
        if (a.Length >= 3) at = new Vector2(F(a[1]), F(a[2]));
        else
        {
            GameObject go = GameObject.FindWithTag(a[1]);
            if (go == null) { Say("no active object tagged " + a[1]); return; }
            at = go.transform.position;
        }
        Say("tap " + at);
        Press(at, at, 0);
    }

    /// <summary>Presses at a world point, moves to another over the given seconds, and releases.</summary>
    public static void Press(Vector2 from, Vector2 to, float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / Host.FrameStep));
        for (int i = 0; i <= frames; i++)
        {
            Input.SetPointer(Screen(Vector2.Lerp(from, to, (float)i / frames)), true);
            Host.Frame();
        }
        Input.SetPointer(Screen(to), false);
        Host.Frame();
    }

    static Vector2 Screen(Vector2 world) => Camera.main.WorldToScreenPoint(world);

    static void Swipe(string direction)
    {
        Camera cam = Camera.main;
        float half = cam.orthographicSize * cam.aspect * 0.3f, sign = direction == "left" ? -1 : 1;
        Vector2 c = cam.transform.position;
        Say("swipe " + direction);
        Press(c - new Vector2(sign * half, 0), c + new Vector2(sign * half, 0), 0.2f);
    }

    static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { Say("no active object named " + name); return; }
        Say(UnityEngine.UI.Button.Click(go) ? "clicked " + name : name + " did nothing");
        Host.Frame();
    }

    static void Objects(string tag)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            Say(go.name + " " + go.transform.position + " scale " + go.transform.localScale);
        Say(GameObject.FindGameObjectsWithTag(tag).Length + " " + tag);
    }
}
