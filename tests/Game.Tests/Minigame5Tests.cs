using System.Globalization;
using System.Linq;
using UnityEngine;
using velrovik;
using Xunit;

public class Minigame5Tests
{
    static void Tap(Vector3 at) =>
        Play.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", at.x, at.y));

    static velrovik.Pumpkin[] Pumpkins() =>
        Object.FindObjectOfType<PumpkinController>().pumpkinsHolder.GetComponentsInChildren<velrovik.Pumpkin>();

    /// <summary>Minigame 5 started with the world standing still, after its first frame.</summary>
    static velrovik.Pumpkin[] StandStill()
    {
        Play.Start("Scene10minigame5", 1);
        Object.FindObjectOfType<MyNormalParallax>().scrollSpeed = 0;
        Play.Do("wait 0.02");
        return Pumpkins();
    }

    static void Place(velrovik.Pumpkin pumpkin, float x, float y = -3.2f) => pumpkin.transform.position = new Vector3(x, y, 0);

    /// <summary>Job 11: scene 9 opens minigame 5; the player taps candies and awake pumpkins for 40 s; the score is paid and Continue opens the map.</summary>
    [Fact]
    public void Scene9OpensMinigame5WhoseScoreIsPaidAndContinueOpensTheMap()
    {
        Play.Start("Scene9cartoon", 3);
        Play.Do("wait 9");
        Assert.Equal(new[] { "Scene9cartoon", "Scene10minigame5" }, Play.Log("scene"));
        while (!MouseClickController.gameEnded)
        {
            foreach (var p in Pumpkins().Where(p => p.GetCurrentState() == velrovik.Pumpkin.State.AWAKE)) Tap(p.transform.position);
            foreach (var c in GameObject.FindGameObjectsWithTag("candy").Where(c => c.transform.position.y > 0 && c.transform.position.x < 8)) Tap(c.transform.position);
            Play.Do("wait 1");
        }
        Assert.True(Play.Log("audio").Count(a => a == "coin") >= 10);
        Assert.Contains("atention", Play.Log("audio"));
        Assert.Contains("candies", Play.Log("audio"));
        Assert.True(Object.FindObjectOfType<MyNormalParallax>().layers[3].layer.position.x < -40);
        Play.Do("wait 3");
        int score = ProgressBar.Instance.GetCandies();
        Assert.True(score > 0);
        Play.Do("wait 7", "click Continue");
        Assert.Equal(3, Play.Log("audio").Count(a => a == "star"));
        Assert.Equal(score, Play.Pref("candiesNumber"));
        Assert.Equal("Scene3Map", Play.Log("scene").Last());
    }

    /// <summary>Each scrolling layer and its copy, one tile wide each from their first child, keep the screen covered.</summary>
    [Fact]
    public void TheScrollingLayersKeepTheScreenCovered()
    {
        Play.Start("Scene10minigame5", 1);
        float half = Camera.main.orthographicSize * Camera.main.aspect;
        for (int i = 0; i < 80; i++)
        {
            Play.Do("wait 0.5");
            foreach (var layer in Object.FindObjectOfType<MyNormalParallax>().layers)
            {
                float[] lefts = { layer.layer.GetChild(0).position.x, GameObject.Find(layer.layer.name + "(Clone)").transform.GetChild(0).position.x };
                Assert.True(lefts.Min() <= -half && lefts.Max() + layer.tileSize >= half && lefts.Max() - lefts.Min() <= layer.tileSize + 0.01f);
            }
        }
    }

    /// <summary>Only a sleeping pumpkin more than 2 and less than 10 units ahead of the hero wakes, one each 3 or 4 s; a sleeping one never attacks.</summary>
    [Fact]
    public void OnlySleepingPumpkinsBetweenTwoAndTenUnitsAheadWake()
    {
        var pumpkins = StandStill();
        float hero = DgiController.GetInstance().GetPosition().x;
        float[] ahead = { -3, 2, 5, 9.5f, 10, 12 };
        for (int i = 0; i < pumpkins.Length; i++) Place(pumpkins[i], hero + (i < ahead.Length ? ahead[i] : 60));
        Play.Do("wait 2.9");
        Assert.DoesNotContain("atention", Play.Log("audio"));
        Play.Do("wait 9.6");
        var awake = pumpkins.Where(p => p.GetCurrentState() != velrovik.Pumpkin.State.SLEEP).ToArray();
        Assert.Equal(new[] { pumpkins[2], pumpkins[3] }, awake.OrderBy(p => p.transform.position.x));
        Assert.Equal(2, Play.Log("audio").Count(a => a == "atention"));
        Assert.DoesNotContain(Play.Log("audio"), a => a.StartsWith("boo"));
    }

    /// <summary>An awake pumpkin attacks within 3 units of the bag: the hero falls, two candies go (never below zero), it hops 9 units away and back to sleep, and a tap wakes it with its glow again.</summary>
    [Fact]
    public void AwakePumpkinAttacksWithinThreeUnitsOfTheBagAndCandiesNeverGoBelowZero()
    {
        var pumpkins = StandStill();
        DgiController dgi = DgiController.GetInstance();
        foreach (var p in pumpkins) Place(p, 60);
        Vector3 bag = dgi.GetBagPosition();
        var pumpkin = pumpkins[0];
        Place(pumpkin, bag.x + 3.05f, bag.y);
        pumpkin.AwakePumpkin();
        dgi.TakeCandy();
        Play.Do("wait 1");
        Assert.Equal(velrovik.Pumpkin.State.AWAKE, pumpkin.GetCurrentState());
        Place(pumpkin, bag.x + 2.95f, bag.y);
        float start = pumpkin.transform.localPosition.x;
        Play.Do("wait 0.04");
        Assert.Equal(velrovik.Pumpkin.State.ATTACK, pumpkin.GetCurrentState());
        Assert.Contains("Brother fall", Play.Log("anim"));
        Play.Do("wait 1");
        Assert.Contains("flyDeath", Play.Log("audio"));
        Assert.Contains(Play.Log("audio"), a => a.StartsWith("ep-hp-1"));
        Assert.Equal(-1, dgi.paralax.scrollSpeed);
        Play.Do("wait 4.2");
        Assert.Equal(start - 9, pumpkin.transform.localPosition.x, 3);
        for (int i = 0; i < 4; i++) dgi.TakeCandy();
        Assert.Equal(1, ProgressBar.Instance.GetCandies());
        Play.Do("wait 11.2");
        Assert.Equal(start, pumpkin.transform.localPosition.x, 3);
        Assert.Equal(velrovik.Pumpkin.State.SLEEP, pumpkin.GetCurrentState());

        int glows = Play.Log("fx").Count(l => l == "GroundGlow play");
        Tap(pumpkin.transform.position);
        Play.Do("wait 0.6");
        Assert.Equal(glows + 1, Play.Log("fx").Count(l => l == "GroundGlow play"));
    }
}
