/*
 * Tests for the snail minigame. Snails paint spots, taps on a snail kill it or make it fall, spots
 * are dragged off to a side border to be washed, helpers are bought with candies, and clearing the
 * level pays out. Small helpers turn positions into invariant-culture "x y" text for the tap and
 * drag commands, so a decimal comma never reaches the command parser.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class Minigame1Tests
{
    const string Scene = "Scene2minigame1";

    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    static string At(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "{0} {1}", p.x, p.y);

    /// <summary>
    /// With a gap of 0 the taps follow one another with no wait in between, which the tests use as
    /// quick taps; a positive gap puts a wait of that many seconds before every tap after the
    /// first.
    /// </summary>
    static void Taps(GameObject snail, int count, float gap)
    {
        for (int i = 0; i < count; i++)
        {
            if (i > 0 && gap > 0) Play.Do("wait " + gap.ToString(CultureInfo.InvariantCulture));
            Play.Do("tap " + At(snail.transform.position));
        }
    }

    static bool Painting(GameObject snail) => snail != null && snail.GetComponent<Snail>().IsPainting;

    /// <summary>Drags the first spot into the side border nearest to it.</summary>
    static void SweepSpot(GameObject spot)
    {
        Vector3 p = spot.transform.position;
        // A spot at x > 0 goes to x 8.7, any other spot goes to x -8.7, and its y stays the same;
        // the drag lasts 0.3 seconds.
        Play.Do("drag " + At(p) + " " + (p.x > 0 ? "8.7 " : "-8.7 ") + p.y.ToString(CultureInfo.InvariantCulture) + " 0.3");
    }

    [Fact]
    public void SnailsPaintQuickTapsKillSlowTapsFellAndTheCleanerSplashesSpots()
    {
        Play.Start(Scene, 3);
        // Clicking MapButton this early must not leave the scene.
        Play.Do("wait 3", "click MapButton");
        Assert.DoesNotContain("Scene3Map", Play.Log("scene"));
        Assert.True(Tagged("paint").Length > 10);

        GameObject victim = Tagged("snail")[0];
        // Three taps with no wait kill the snail, so the scene goes from four snails to three.
        Taps(victim, 3, 0);
        Play.Do("wait 1.5");
        Assert.Contains("snailKill", Play.Log("audio"));
        Assert.True(victim == null);
        Assert.Equal(3, Tagged("snail").Length);

        GameObject faller = Tagged("snail")[0];
        // Taps half a second apart knock the snail below y -4 and stop its painting. Nine seconds
        // later it is back above y -3.3, on layer 9 and painting again.
        Taps(faller, 3, 0.5f);
        Play.Do("wait 1.5");
        Assert.True(faller.transform.position.y < -4 && !Painting(faller));
        Play.Do("wait 9");
        Assert.True(faller.transform.position.y > -3.3f && Painting(faller) && faller.layer == 9);

        // Keeps only spots more than 0.8 units from every snail, then orders by -|x| so the spot
        // nearest a side border comes first.
        GameObject spot = Tagged("paint").Where(s => Tagged("snail").All(n => (n.transform.position - s.transform.position).magnitude > 0.8f))
            .OrderBy(s => -Mathf.Abs(s.transform.position.x)).First();
        SweepSpot(spot);
        Play.Do("wait 1");
        Assert.Contains("wash", Play.Log("audio"));
        Assert.Contains(spot.name + " play", Play.Log("fx"));
        Assert.False(spot.activeSelf);
    }

    [Fact]
    public void HelpersAreBoughtWithCandiesAndTheBuyButtonComesBack()
    {
        // Starting from 25 candies, the trail helper brings the total to 15 and the snail eater to
        // 0. This puts the trail at 10 and the eater at 15.
        Play.Start(Scene, 3, "candiesNumber=25");
        Play.Do("wait 3", "click BuyButton", "click AcceptTrail");
        var buyButton = GameObject.Find("BuyButton").GetComponent<UnityEngine.UI.Button>();
        Assert.Equal(15, Play.Pref("candiesNumber"));
        Assert.False(buyButton.interactable);
        bool washed = false;
        // Polls up to 150 times at 0.1 seconds, 15 seconds in all, for any spot whose x-scale has
        // dropped below 0.3 while it is being washed.
        for (int i = 0; i < 150 && !washed; i++)
        {
            Play.Do("wait 0.1");
            washed = Tagged("paint").Any(s => s.transform.localScale.x < 0.3f);
        }
        Assert.True(washed);
        Play.Do("wait 24");
        Assert.True(buyButton.interactable);

        Play.Do("click BuyButton", "click AcceptSnail", "wait 6");
        Assert.Equal(0, Play.Pref("candiesNumber"));
        Assert.Equal("0", CandyPanel.Instance.text.text);
        Assert.Contains("body eat", Play.Log("anim"));
        Assert.Equal(2, Tagged("snail").Length);

        // At 0 candies, accepting the trail only shows the panel alert and leaves the total
        // unchanged.
        Play.Do("click AcceptTrail");
        Assert.Contains("panel alert", Play.Log("anim"));
        Assert.Equal(0, Play.Pref("candiesNumber"));
    }

    /// <summary>Space between two eats of a hunt starts no second hunt: the snail eater still eats its two.</summary>
    [Fact]
    public void SpaceDuringAHuntStartsNoSecondHunt()
    {
        Play.Start(Scene, 3, "candiesNumber=15");
        // The 2.6-second wait is meant to put the Space press between the eater's two eats.
        Play.Do("wait 3", "click BuyButton", "click AcceptSnail", "wait 2.6", "key Space", "wait 6");
        Assert.Equal(2, Tagged("snail").Length);
    }

    [Fact]
    public void TheClearedLevelGivesStarsCandiesLevelOneAndTheMap()
    {
        Play.Start(Scene, 3, "candiesNumber=7");
        Play.Do("wait 2");
        // At most 40 rounds. Each round taps the first painting snail three times in quick
        // succession, then waits 1.2 seconds for the kill.
        for (int i = 0; i < 40 && Tagged("snail").Length > 0; i++)
        {
            GameObject snail = Tagged("snail").FirstOrDefault(Painting);
            if (snail != null) Taps(snail, 3, 0);
            Play.Do("wait 1.2");
        }
        for (int i = 0; i < 100 && Tagged("paint").Length > 0; i++) SweepSpot(Tagged("paint")[0]);
        Play.Do("wait 2");
        Assert.Equal(3, Play.Log("audio").Count(a => a == "star"));
        Assert.True(CandyPanel.Instance.candyBurst.activeSelf);
        Assert.Equal(1, Play.Pref("level_1_unlocked"));
        Play.Do("wait 4");
        // The pref ends at 27, which is the starting 7 plus 20 earned in this run.
        Assert.Contains("candiesNumber=27", Play.Log("prefs"));
        Assert.Equal("27", CandyPanel.Instance.text.text);
        Assert.Equal(400, CandyPanel.Instance.panel.localPosition.x, 1);
        Play.Do("click MapButton", "wait 1");
        Assert.Contains("Scene3Map", Play.Log("scene"));
    }

    [Fact]
    public void MoneyRefusesAPriceAboveTheTotalAndThePanelSavesWhatItCounts()
    {
        Play.Start(Scene, 3, "candiesNumber=10");
        Play.Do("wait 0.1");
        // AddCandies saves the new total at once, while the panel text counts up to it over
        // roughly 1.5 seconds. The panel then ends back at x 400.
        CandyPanel.Instance.AddCandies(5, true);
        Play.Do("wait 0.5");
        Assert.Equal(15, Play.Pref("candiesNumber"));
        Assert.NotEqual("15", CandyPanel.Instance.text.text);
        Play.Do("wait 1");
        Assert.Equal("15", CandyPanel.Instance.text.text);
        Play.Do("wait 2");
        Assert.Equal(400, CandyPanel.Instance.panel.localPosition.x, 1);

        Assert.False(MoneyManager.Instance.BuySomething(16));
        Assert.Equal(15, Play.Pref("candiesNumber"));
        // A price equal to the whole total is accepted and leaves 0, while a price one above the
        // total is refused and spends nothing.
        Assert.True(MoneyManager.Instance.BuySomething(15));
        Assert.Equal(0, Play.Pref("candiesNumber"));
    }
}
