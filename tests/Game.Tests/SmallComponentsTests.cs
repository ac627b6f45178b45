/*
 * Checks small components where scenes place them: a pointer test and a names list in the menu,
 * and a candy effect and an icon animation started late on the map. It then builds a GameTimer by
 * hand on the running menu scene to check its minute:second text, its pause and resume, and that
 * its end event fires only once.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using velrovik;
using Xunit;

public class SmallComponentsTests
{
    [Fact]
    public void SmallComponentsWorkWhereTheyArePlaced()
    {
        Play.Start("Scene0menu");
        Play.Do("click PointerTest", "wait 0.1");
        Assert.Contains("Down", Play.Log("log"));
        Assert.Contains(Play.Log("log"), l => l.StartsWith("Clicked + "));
        Assert.Equal(System.Enum.GetNames(typeof(PSV_Prototype.Scenes)), Object.FindObjectOfType<Test2>().names);

        Play.Do("load Scene3Map", "wait 0.1");
        Assert.Contains("candyBlow play", Play.Log("fx"));
        // The icon's Animator starts off and is expected to be turned on by the 9 s mark.
        Assert.False(GameObject.Find("icon").GetComponent<Animator>().enabled);
        Play.Do("wait 9");
        Assert.True(GameObject.Find("icon").GetComponent<Animator>().enabled);
        Assert.Contains("icon glare", Play.Log("anim"));
    }

    [Fact]
    public void GameTimerCountsDownWholeSecondsAndEndsOnce()
    {
        Play.Start("Scene0menu");
        int ended = 0;
        Text text = null;
        GameTimer timer = null;
        // Host.Build creates the object, and Build.Set fills the timer's timerText and GAME_TIME
        // fields before its first frame.
        Host.Build(() =>
        {
            var go = new GameObject("timer");
            text = go.AddComponent<Text>();
            timer = go.AddComponent<GameTimer>();
            Build.Set(timer, "timerText", text);
            Build.Set(timer, "GAME_TIME", 65f);
        });
        timer.OnGameEnded += () => ended++;
        // 65 s is shown as "1:05", and the text does not change until StartTimer is called.
        Assert.Equal("1:05", text.text);
        Play.Do("wait 2");
        Assert.Equal("1:05", text.text);
        timer.StartTimer();
        Play.Do("wait 1.1");
        Assert.Equal("1:04", text.text);
        timer.Pause();
        Play.Do("wait 3");
        Assert.Equal("1:04", text.text);
        timer.Resume();
        // ForceEndGame is called right after Resume. The 5 s wait that follows must not raise
        // OnGameEnded a second time.
        timer.ForceEndGame();
        Play.Do("wait 5");
        Assert.Equal("0:00", text.text);
        Assert.Equal(1, ended);
    }
}
