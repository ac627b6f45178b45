using System.Collections.Generic;
using PSV_Prototype;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The parts that several scenes hold: the persistent objects, the camera, the canvas, the candy
/// panel, the result stars, the progress bar, the clock and the pause and restart buttons.
/// </summary>
public static class Common
{
    /// <summary>
    /// LevelController and BackMusic, kept across scenes; the first scene the game opens holds them.
    /// </summary>
    public static void Persistent()
    {
        if (LevelController.Instance != null) return;
        Obj("LevelController").Add<LevelController>();
        var music = Obj("BackMusic").Add<BackMusic>(m => m.musicVolume = 0.5f);
        music.gameObject.Add<AudioSource>(s => s.loop = true);
        music.sceneMusic = new List<SceneTrack>();
        foreach (Scenes scene in System.Enum.GetValues(typeof(Scenes)))
        {
            string track = scene.ToString().Contains("minigame") ? "musicGame" : scene.ToString().Contains("cartoon") ? "musicCartoon" : "music" + scene.ToString().Substring(6);
            music.sceneMusic.Add(new SceneTrack { sceneName = scene.ToString(), sceneTrack = Resources.Load<AudioClip>("Music/" + track) });
        }
    }

    /// <summary>The main camera, fitted by CameraAspectBehaviour to 16:9 or 4:3.</summary>
    public static Camera Camera(params Resize[] toResize)
    {
        Camera cam = MainCamera();
        cam.gameObject.Add<CameraAspectBehaviour>(c =>
        {
            c.camToResize = cam;
            c.cameraZoom16_9 = 5f;
            c.cameraZoom4_3 = 6.67f;
            c.toResize = toResize;
        });
        return cam;
    }

    public static Transform Canvas() => UI("Canvas", null, 0, 0, 1920, 1080).transform;

    /// <summary>The candy panel with MoneyManager, the count text, the glaring icon, the blow particles and the burst.</summary>
    public static CandyPanel CandyPanel(Transform canvas)
    {
        GameObject root = UI("CandyPanel", canvas, 760, 480, 400, 120);
        root.Add<MoneyManager>();
        GameObject panel = UI("panel", root.transform, 400, 0, 400, 120);
        panel.Add<Animator>();
        GameObject icon = UI("icon", panel.transform, -120, 0, 80, 80);
        icon.Add<Image>();
        icon.Add<Animator>(a => a.enabled = false);
        icon.Add<CoinGlare>(g => { g.minGlareDelay = 2; g.maxGlareDelay = 5; });
        icon.Add<AnimationDelay>();
        Text text = UI("text", panel.transform, 40, 0, 200, 100).Add<Text>();
        ParticleSystem blow = UI("candyBlow", icon.transform).Add<ParticleSystem>(p => p.loop = false);
        UI("candyBlowStars", blow.transform).Add<ParticleSystem>(p => p.loop = false);
        blow.gameObject.Add<CFX_ShurikenThreadFix>();
        GameObject burst = UI("candyBurst", canvas, 0, 0, 1920, 1080);
        for (int i = 0; i < 10; i++) UI("burstCandy" + i, burst.transform).transform.localScale = Vector3.zero;
        burst.Add<CandyBurst>(b => b.endWaypoint = icon.transform);
        burst.SetActive(false);
        return root.Add<CandyPanel>(c =>
        {
            c.panel = panel.Rect();
            c.text = text;
            c.icon = icon.Rect();
            c.candyBlow = blow;
            c.candyBurst = burst;
            c.candyAddingEvent = new UnityEngine.Events.UnityEvent();
            c.onComplite = new UnityEngine.Events.UnityEvent();
        });
    }

    /// <summary>The result panel: three stars shown one a second with their fireworks.</summary>
    public static LevelProgress LevelProgress(Transform canvas)
    {
        GameObject root = UI("LevelProgress", canvas);
        var stars = new RectTransform[3];
        var fireworks = new ParticleSystem[3];
        for (int i = 0; i < 3; i++)
        {
            stars[i] = UI("star" + i, root.transform, (i - 1) * 200, 0).Rect();
            stars[i].localScale = Vector3.zero;
            fireworks[i] = UI("firework" + i, root.transform, (i - 1) * 200, 100).Add<ParticleSystem>(p => p.loop = false);
        }
        return root.Add<LevelProgress>(p =>
        {
            p.blocker = UI("resultBlocker", root.transform).Inactive();
            p.stars = stars;
            p.fireworks = fireworks;
            p.onComplete = new UnityEngine.Events.UnityEvent();
        });
    }

    public static ProgressBar ProgressBar(Transform canvas)
    {
        GameObject bar = UI("ProgressBar", canvas, 0, 480, 600, 40);
        bar.Add<Slider>(s => { s.minValue = 0; s.maxValue = 100; });
        return bar.Add<ProgressBar>(p => p.maxPoints = 100);
    }

    public static Clock Clock(Transform canvas)
    {
        GameObject clock = UI("Clock", canvas, -800, 400);
        Image filler = UI("filler", clock.transform).Add<Image>(i => i.fillAmount = 0);
        return clock.Add<Clock>(c => { c.filler = filler; c.arrow = UI("arrow", clock.transform).Rect(); });
    }

    /// <summary>The pause button with its panel and blocker, and the restart button on the panel.</summary>
    public static PauseButton PauseAndRestart(Transform canvas)
    {
        GameObject blocker = UI("pauseBlocker", canvas, 0, 0, 1920, 1080);
        blocker.Add<MyCanvasBlocker>();
        GameObject panel = UI("pausePanel", canvas, 0, 0, 600, 400);
        Build.Button("RestartButton", panel.transform).gameObject.Add<RestartButton>();
        Button pause = Build.Button("PauseButton", canvas);
        PauseButton pb = pause.gameObject.Add<PauseButton>(p =>
        {
            p.panel = panel.Rect();
            p.blocker = blocker.GetComponent<MyCanvasBlocker>();
            p.animDuration = 0.2f;
        });
        pause.onClick.AddListener(pb.OpenPanel);
        return pb;
    }

    /// <summary>The button's next listener opens the scene through the game's own SkipCutScene on it.</summary>
    public static Button GoesTo(this Button button, Scenes scene)
    {
        button.onClick.AddListener(button.gameObject.Add<velrovik.SkipCutScene>().Set("sceneGoTo", scene).GoToScene);
        return button;
    }
}
