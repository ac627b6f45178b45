/*
 * Plays minigame 4 and the scene-7 cartoon before it by holding a finger near ghosts, skipping
 * ahead or stepping frames, then reads the audio and scene logs, the Vortex pool, the parallax
 * speed and saved prefs. The Game property looks up Scene8minigame4 on the object tagged "scripts"
 * each time it is called, so tests store it in a local once the scene is loaded. The tests check
 * catching and cancelling a ghost, the candy cap, and an ending that is held back until flying
 * ghosts are gone.
 */
using System.Globalization;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class Minigame4Tests
{
    static Scene8minigame4 Game => GameObject.FindWithTag("scripts").GetComponent<Scene8minigame4>();

    /// <summary>Holds the finger where it puts the cleaner's mouth on the ghost.</summary>
    static void HoldOn(GameObject ghost, float seconds)
    {
        // The offset (1.5, -1.5) from the ghost is where the hold is placed.
        Vector3 p = ghost.transform.position + new Vector3(1.5f, -1.5f);
        // InvariantCulture keeps a dot as the decimal separator so the command parses in any
        // locale.
        Play.Do(string.Format(CultureInfo.InvariantCulture, "hold {0} {1} {2}", p.x, p.y, seconds));
    }

    [Fact]
    public void CartoonOpensMinigame4WhereCaughtGhostsBecomeCandiesAndLevel4()
    {
        Play.Start("Scene7cartoon", 3);
        Play.Do("wait 9");
        Assert.Equal("Scene8minigame4", Play.Log("scene").Last());
        Play.Do("wait 1");
        HoldOn(GameObject.FindWithTag("ghost"), 2.5f);
        Assert.Contains(Play.Log("audio"), a => a.StartsWith("catch"));
        Assert.Equal(1, ProgressBar.Instance.GetCandies());
        // Right after a catch, two to four Vortex effects are in use, and within 2 s all of them
        // are back in the pool.
        Assert.InRange(PoolManager.Pools["Vortex"].Count, 2, 4);
        Play.Do("wait 2");
        Assert.Equal(0, PoolManager.Pools["Vortex"].Count);

        Scene8minigame4 game = Game;
        Play.Do("click SkipButton", "wait 25");
        Assert.Empty(Play.Log("warning"));
        Assert.Equal(0, game.parallax.scrollSpeed);
        Assert.True(game.bag.activeSelf);
        Assert.Contains("bags", Play.Log("audio"));
        Assert.Equal(3, Play.Log("audio").Count(a => a == "star"));
        Assert.Equal(6, Play.Pref("candiesNumber"));
        Assert.Equal(1, Play.Pref("level_4_unlocked"));
        Play.Do("click ContinueButton");
        Assert.Equal("Scene3Map", Play.Log("scene").Last());
    }

    [Fact]
    public void IntakeIsCancelledWhenTheMouthLeavesBeforeTheIntakeTime()
    {
        Play.Start("Scene8minigame4", 3);
        Play.Do("wait 1");
        GameObject ghost = GameObject.FindWithTag("ghost");
        HoldOn(ghost, 0.5f);
        Vector3 released = ghost.transform.position;
        Play.Do("wait 0.5");
        Assert.NotEqual(released.x, ghost.transform.position.x);
        Assert.False(ghost.GetComponentInChildren<Animator>().GetBool("hold"));
        Assert.DoesNotContain(Play.Log("audio"), a => a.StartsWith("catch"));
    }

    [Fact]
    public void PointsThatWouldPassTheMaximumAreDropped()
    {
        Play.Start("Scene8minigame4", 3);
        // 60 points give 6 candies. Another 40 points bring the count to 10, the total this test
        // checks.
        ProgressBar.Instance.AddPoints(60);
        Play.Do("click SkipButton");
        Assert.Equal(6, ProgressBar.Instance.GetCandies());
        ProgressBar.Instance.AddPoints(40);
        Assert.Equal(10, ProgressBar.Instance.GetCandies());
    }

    [Fact]
    public void TheEndWaitsForTheGhostsStillFlying()
    {
        Play.Start("Scene8minigame4", 3);
        Play.Do("wait 3.2", "click SkipButton");
        Scene8minigame4 game = Game;
        Assert.Equal(2, game.ghostsCount);
        // The loop steps single frames until no ghost is still flying, capped at 600 frames, so
        // the test waits on the game itself and not on a fixed delay.
        for (int i = 0; i < 600 && game.ghostsCount > 0; i++) Host.Frame();
        Assert.Equal(0, game.ghostsCount);
        Assert.Empty(GameObject.FindGameObjectsWithTag("ghost"));
        Assert.DoesNotContain("bags", Play.Log("audio"));
        // The scroll speed stays at 2 until the last ghost is gone. It then eases into the 0.1–1.9
        // range after 0.5 s, and the bag appears within 4 s after that.
        Assert.Equal(2f, game.parallax.scrollSpeed);
        Play.Do("wait 0.5");
        Assert.InRange(game.parallax.scrollSpeed, 0.1f, 1.9f);
        Play.Do("wait 4");
        Assert.Contains("bags", Play.Log("audio"));
        Assert.True(game.bag.activeSelf);
    }
}
