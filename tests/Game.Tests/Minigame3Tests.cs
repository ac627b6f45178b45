/*
 * Drives minigame 3 and the scene-5 cartoon around it through Play commands, then checks the
 * audio, animation and scene logs, saved prefs and live scene objects. The helpers turn scene
 * objects into input. Taps hits one fly repeatedly. KillFlies taps flies until few enough remain.
 * Pull drags each numbered slime upward. The tests depend on the game's stage order of intro,
 * flies, slimes and pumpkins, so a test kills flies before it pulls slimes and pulls slimes before
 * it drags pumpkins.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static System.FormattableString;

public class Minigame3Tests
{
    static GameObject[] Flies() => GameObject.FindGameObjectsWithTag("fly");

    static void Taps(GameObject fly, float gap, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The position is read again on every pass because the fly can move between taps.
            Vector3 p = fly.transform.position;
            // Invariant keeps a dot as the decimal separator in any culture, so the command parser
            // gets "tap 1.5 2" and not "tap 1,5 2".
            Play.Do(Invariant($"tap {p.x} {p.y}"), Invariant($"wait {gap}"));
        }
    }

    static void KillFlies(int leave = 0)
    {
        // Each round sends three "tap fly" commands and waits 0.1 s. The loop stops once at most
        // leave flies remain, or after 100 rounds so a stuck fly cannot hang the test.
        for (int i = 0; i < 100 && Flies().Length > leave; i++) Play.Do("tap fly", "tap fly", "tap fly", "wait 0.1");
    }

    static void Pull(params int[] slimes)
    {
        foreach (int i in slimes)
        {
            Vector3 p = GameObject.Find("Slime" + i).transform.position;
            // TapToDie is read once, when the loop starts, and sets how many 6-unit upward drags
            // of 0.4 s are sent. Every drag starts at p, which is where the slime was first found.
            for (int k = GameObject.Find("Slime" + i).GetComponent<Slime>().TapToDie; k > 0; k--) Play.Do(Invariant($"drag {p.x} {p.y} {p.x} {p.y + 6} 0.4"));
        }
    }

    [Fact]
    public void Scene5IntroOpensMinigame3AndOutroTheMap()
    {
        Play.Start("Scene5cartoon");
        Play.Do("wait 2");
        Assert.Contains("Pumpkin close", Play.Log("anim"));
        Assert.Contains(Play.Log("audio"), a => a.StartsWith("cry"));
        Assert.Equal(0.4f, GameObject.Find("Brother").transform.localScale.x, 3);
        Play.Do("click ContinueButton");
        Assert.Equal("Scene6minigame3", Play.Log("scene").Last());

        // The second start uses seed 1 and saves Scene5Mode=0 before the first frame. With that
        // setting, Continue leads to the map and not to the minigame.
        Play.Start("Scene5cartoon", 1, "Scene5Mode=0");
        Play.Do("wait 2", "click ContinueButton");
        Assert.Equal("Scene3Map", Play.Log("scene").Last());
    }

    [Fact]
    public void FliesSlimesAndPumpkinsOpenLevel3AndTheOutro()
    {
        Play.Start("Scene6minigame3", 3, "fly_skin=2");
        Play.Do("wait 2.5", "click NextButton");
        Assert.All(Flies(), f => Assert.Equal("fly2", f.GetComponent<SpriteRenderer>().sprite.name));
        KillFlies();
        Assert.Contains("flyDeath", Play.Log("audio"));
        Assert.NotNull(GameObject.Find("HandHelper"));
        Pull(0, 1, 2);
        Play.Do("wait 2");

        var panel = Object.FindObjectOfType<PumpkinPanel>();
        GameObject first = panel.Pumpkins[panel.CurrentPumpkin];
        // This drop at (3, -1) is not near a matching place, and the test expects the pumpkin to
        // go back to its start at (0, -4).
        Play.Do("drag 0 -4 3 -1 0.5", "wait 0.6");
        Assert.True(first.transform.position == new Vector3(0, -4, 0));
        var places = Object.FindObjectsOfType<PumpkinPlace>();
        // At most four pumpkins are placed, and the loop stops early once the panel's list is
        // empty.
        for (int i = 0; i < 4 && panel.Pumpkins.Count > 0; i++)
        {
            GameObject pumpkin = panel.Pumpkins[panel.CurrentPumpkin];
            Vector3 to = places.First(p => p.id == pumpkin.GetComponent<Pumpkin>().id).transform.position;
            // The pumpkin is dropped one unit to the right of its matching place, and the test
            // expects it to snap exactly onto that place.
            Play.Do(Invariant($"drag 0 -4 {to.x + 1} {to.y} 0.5"), "wait 1.1");
            Assert.True(pumpkin.transform.position == to);
        }
        Play.Do("wait 4");
        Assert.Equal(3, Play.Log("audio").Count(a => a == "star"));
        Assert.Equal(20, Play.Pref("candiesNumber"));
        Assert.Equal(1, Play.Pref("level_3_unlocked"));

        Play.Do("click NextButton", "wait 2", "click ContinueButton");
        Assert.Equal(new[] { "Scene6minigame3", "Scene5cartoon", "Scene3Map" }, Play.Log("scene"));
    }

    [Fact]
    public void TapsCountOnlyWithinAThirdOfASecond()
    {
        Play.Start("Scene6minigame3", 3);
        Play.Do("wait 2.2");
        GameObject slow = Flies()[0];
        // Three taps arrive 0.3 s apart, just outside the window named in the test.
        Taps(slow, 0.3f, 3);
        // Unity's overloaded != treats a destroyed object as null, so this checks that the fly is
        // still alive.
        Assert.True(slow != null);
        Assert.Equal(3, Play.Log("audio").Count(a => a == "snailKill"));
        Assert.Equal(2, Scene6minigame3Controller.instance.FliesCount);
    }

    [Fact]
    public void FliesSplitUpToMaxFliesThenNoMore()
    {
        Play.Start("Scene6minigame3", 3);
        // After 26 s of splitting, the fly count is expected to be at its cap of six.
        Play.Do("wait 26");
        var game = Scene6minigame3Controller.instance;
        Assert.Equal(6, Flies().Length);
        Assert.Equal(6, game.FliesCount);
        Assert.True(game.EnoughFlies);
        // KillFlies(5) leaves five flies, and the 20 s wait checks that no new split brings the
        // count back up.
        KillFlies(5);
        Play.Do("wait 20");
        Assert.Equal(5, Flies().Length);
        Assert.Equal(5, game.FliesCount);
    }

    [Fact]
    public void StagesComeInOrderIntroFliesSlimesPumpkins()
    {
        Play.Start("Scene6minigame3", 3);
        Play.Do("wait 1.5");
        Assert.Empty(Flies());
        Pull(0);
        // TapToDie is still 2 after the pull, so pulls made during the intro do not count.
        Assert.Equal(2, GameObject.Find("Slime0").GetComponent<Slime>().TapToDie);
        Play.Do("wait 1");
        Assert.NotEmpty(Flies());
        Assert.Null(GameObject.Find("HandHelper"));
        Assert.DoesNotContain("hp-23", Play.Log("audio"));

        KillFlies();
        Assert.True(GameObject.Find("Slime0").GetComponent<Collider2D>().enabled);
        Pull(0, 1);
        Play.Do("wait 2");
        Assert.Null(GameObject.Find("HelpPumpkins"));
        Assert.DoesNotContain("hp-25", Play.Log("audio"));
        Pull(2);
        Play.Do("wait 1");
        Assert.NotNull(GameObject.Find("HelpPumpkins"));
        Assert.Contains("hp-25", Play.Log("audio"));
    }
}
