/*
 * Play-through tests for the menu, map, intro, music, camera and pause. Each test starts a scene
 * with Play.Start, drives it with Play.Do commands such as waits, clicks and scene loads, and then
 * checks live objects, PlayerPrefs and the per-channel lines that Play.Log returns. Several tests
 * write a pref or a field on a static instance and only then reload the scene, so that the new
 * scene reads what was written.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuMapIntroTests
{
    [Fact]
    public void MenuPlaysItsAnimalsAndPlayOpensTheMap()
    {
        Play.Start("Scene0menu");
        float snailX = GameObject.Find("MenuSnail").transform.position.x;
        Play.Do("wait 2.5");
        // The snail should move 1.75 units left in 2.5 seconds, about 0.7 units a second, checked
        // to one decimal place.
        Assert.Equal(snailX - 1.75f, GameObject.Find("MenuSnail").transform.position.x, 1);
        Play.Do("wait 20");
        // Assert.Subset takes the superset first, so each listed sound must have been logged at
        // least once, and other sounds may be logged too.
        Assert.Subset(Play.Log("audio").ToHashSet(), new[] { "musicmenu", "owl", "skeleton", "handGorund", "smash", "bats", "lolSnail" }.ToHashSet());
        Assert.Contains("Hand smash", Play.Log("anim"));
        Play.Do("click Play", "wait 0.1");
        Assert.Equal("Scene3Map", Play.Log("scene").Last());
    }

    [Fact]
    public void MapOpensLevelsFromProgressAndGlowsTheNewOne()
    {
        Play.Start("Scene3Map");
        Assert.True(GameObject.Find("Level0").GetComponent<Button>().interactable);
        Assert.False(GameObject.Find("Level1").GetComponent<Button>().interactable);
        Assert.NotNull(GameObject.Find("Fog1"));

        // Both writes have to come before the reload: the map reads the unlock pref when it loads,
        // and lastUnlockedLevel picks which level glows.
        PlayerPrefs.SetInt("level_1_unlocked", 1);
        LevelController.Instance.lastUnlockedLevel = 1;
        Play.Do("load Scene3Map", "wait 0.1");
        Assert.True(GameObject.Find("Level1").GetComponent<Button>().interactable);
        Assert.Null(GameObject.Find("Fog1"));
        Assert.Contains("Glow1 glow=true", Play.Log("anim"));
        // The map resets lastUnlockedLevel to -1 once it has shown the glow, so a later load does
        // not glow the same level again.
        Assert.Equal(-1, LevelController.Instance.lastUnlockedLevel);

        Play.Do("click TestUnlock3", "wait 0.1");
        Assert.Equal(1, Play.Pref("level_3_unlocked"));
        Assert.True(GameObject.Find("Level3").GetComponent<Button>().interactable);

        Play.Do("click Level1", "wait 0.1");
        Assert.Equal("Scene4minigame2", Play.Log("scene").Last());
    }

    [Fact]
    public void ShopPromptComesAtMostTwiceAndNotBackFromTheShop()
    {
        Play.Start("Scene3Map");
        Play.Do("wait 3");
        // The shop prompt "hp-34" plays once on the first map visit.
        Assert.Single(Play.Log("audio"), a => a == "hp-34");
        LevelController.Instance.IsMapLastScene = true;
        // With IsMapLastScene set, this reload adds no prompt. The six further reloads bring the
        // total to exactly two, and shopAd ends at 0.
        Play.Do("load Scene3Map", "wait 3");
        Assert.Single(Play.Log("audio"), a => a == "hp-34");
        for (int i = 0; i < 6; i++) Play.Do("load Scene3Map", "wait 3");
        Assert.Equal(2, Play.Log("audio").Count(a => a == "hp-34"));
        Assert.Equal(0, Play.Pref("shopAd"));
    }

    [Fact]
    public void BonusBagOpensOnceAndAddsItsCandies()
    {
        Play.Start("Scene3Map");
        // The second click, eight seconds after the first, adds nothing, so the total stays at the
        // 50 candies from the first opening.
        Play.Do("wait 2", "click BonusBag", "wait 8", "click BonusBag", "wait 8");
        Assert.Equal(50, Play.Pref("candiesNumber"));
        Assert.False(GameObject.Find("BonusBlocker") != null);
        // Host.Lines keeps each raw line with its channel tag, while Play.Log gives the lines of a
        // single channel.
        Assert.Contains("[prefs] candiesNumber=50", Host.Lines);
    }

    [Fact]
    public void IntroPlaysItsTimelineAndOpensMinigameOne()
    {
        Play.Start("Scene3Map");
        Play.Do("click Level0", "wait 45");
        var sounds = Play.Log("audio").ToList();
        int last = -1;
        foreach (string s in new[] { "hp-2", "explosion", "ghost", "tikva", "slime2", "hp-3", "hp-4", "hp-5" })
        {
            // FindIndex returns -1 for a missing sound. Because last starts at -1, a missing sound
            // fails the order check as well.
            int at = sounds.FindIndex(x => x.StartsWith(s));
            Assert.True(at > last, s + " out of order");
            last = at;
        }
        Assert.Equal(new[] { "Scene3Map", "Scene1cartoon", "Scene2minigame1" }, Play.Log("scene").ToArray());
    }

    [Fact]
    public void MusicFollowsTheSceneAndSoundsOffMutesIt()
    {
        Play.Start("Scene3Map");
        Assert.Contains("musicMap", Play.Log("audio"));
        // With the pref at 0 and MusicMute called, the next scene still swaps the clip, but it
        // plays muted and is left out of the audio log.
        PlayerPrefs.SetInt("sounds_on", 0);
        BackMusic.Instance.MusicMute();
        Play.Do("click Level0");
        AudioSource music = BackMusic.Instance.GetComponent<AudioSource>();
        Assert.Equal("musicCartoon", music.clip.name);
        Assert.True(music.mute);
        Assert.DoesNotContain("musicCartoon", Play.Log("audio"));
        Play.Do("load Scene8minigame4", "wait 0.1");
        Assert.Contains("cleaner (muted)", Play.Log("audio"));
    }

    [Fact]
    public void CameraZoomFitsSixteenByNineAndFourByThree()
    {
        Play.Start("Scene0menu");
        Assert.Equal(5f, Camera.main.orthographicSize);
        Assert.Equal(2.5f, GameObject.Find("Logo").transform.position.y, 3);
        // At 1024×768 (4:3) the camera size grows from 5 to 6.67, a factor of about 1.333, which
        // equals (16/9) ÷ (4/3). The logo moves up to y 3.3 and shrinks to a scale of 0.9.
        Screen.width = 1024;
        Screen.height = 768;
        Play.Do("load Scene0menu");
        Assert.Equal(6.67f, Camera.main.orthographicSize);
        Assert.Equal(3.3f, GameObject.Find("Logo").transform.position.y, 3);
        Assert.Equal(0.9f, GameObject.Find("Logo").transform.localScale.x, 3);
    }
}

/// <summary>
/// Pausing sets timeScale to 0 and pauses AudioListener, so the snail and Time.time both stay fixed
/// through a two-second wait.
/// </summary>
public class PauseTests
{
    [Fact]
    public void PauseHaltsTheSceneTheBlockerResumesAndRestartReloads()
    {
        Play.Start("Scene2minigame1", 3);
        Play.Do("wait 1");
        GameObject snail = GameObject.FindWithTag("snail");
        Vector3 at = snail.transform.position;
        float time = Time.time;
        Play.Do("click PauseButton", "wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.Equal(at, snail.transform.position);
        Assert.Equal(time, Time.time);
        Play.Do("click pauseBlocker", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(at, snail.transform.position);
        // Restart reloads the same scene and has to restore timeScale to 1 and unpause audio.
        // Within three seconds "hp-8" must not be logged.
        Play.Do("click PauseButton", "click RestartButton", "wait 3");
        Assert.Equal(new[] { "Scene2minigame1", "Scene2minigame1" }, Play.Log("scene").ToArray());
        Assert.DoesNotContain("hp-8", Play.Log("audio"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
    }
}
