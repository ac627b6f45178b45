// Stand-in for the Unity engine (UnityEngine): the host's handle on the engine (scenes, frames, log).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>What the program that plays the engine's part (the example, the tests) calls.</summary>
    public static class Host
    {
        public const float FrameStep = 0.02f;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<string> Lines = new List<string>();
        public static Action<string> Output = Console.WriteLine;

        public static void Log(string category, string text)
        {
            string line = "[" + category + "] " + text;
            Lines.Add(line);
            Output?.Invoke(line);
        }

        /// <summary>A scene's builder: creates the objects the scene file would hold.</summary>
        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Loads a scene now (outside a frame) or at the end of the current frame.</summary>
        public static void LoadScene(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Builds objects as a scene file holds them: their Awake and OnEnable run at the end.</summary>
        public static void Build(Action builder)
        {
            Engine.BeginBuild();
            try { builder(); }
            finally { Engine.EndBuild(); }
        }

        /// <summary>Marks a builder-made object as a prefab: a template that gets no messages.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void Frame() => Engine.Frame(FrameStep);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameStep); i > 0; i--) Frame();
        }

        public static IEnumerable<string> Prefs => PlayerPrefs.Dump();

        /// <summary>A fresh engine: no objects, time 0, empty prefs in memory, seeded Random.</summary>
        public static void Reset(int seed = 0)
        {
            Engine.ResetAll();
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.UseFile(null);
            Random.InitState(seed);
            Screen.width = 1920;
            Screen.height = 1080;
            DG.Tweening.DOTween.ResetStatics();
            Input.ResetStatics();
            EasyTouch.ResetStatics();
            PathologicalGames.PoolManager.ResetStatics();
            AudioListener.ResetStatics();
            Lines.Clear();
        }
    }
}
