using System;
using System.Linq;
using UnityEngine;
using velrovik;
using Xunit;

public class CaramelTests
{
    const string LeftCrate = "tap -6.4 -2.5", RightCrate = "tap 6.4 -2.5";

    static GameObject[] Items() => GameObject.FindGameObjectsWithTag("item");

    /// <summary>Drags an object from where it lies to a world point.</summary>
    static void Drag(GameObject go, float x, float y)
    {
        Vector3 p = go.transform.position;
        Play.Do(FormattableString.Invariant($"drag {p.x} {p.y} {x} {y} 0.3"), "wait 0.2");
    }

    static int Eaten() => Play.Log("audio").Count(l => l.Contains("monsterEat"));

    static int Lollipops() => Play.Log("spine").Count(l => l.StartsWith("Monster ledenec"));

    /// <summary>Job 7: intro, a crate's items fed to the monster, the lollipop scored, the end and the map.</summary>
    [Fact]
    public void CaramelMinigamePlaysThroughToTheMap()
    {
        Play.Start("Scene4minigame2", 1, "caramel_skin=1", "candiesNumber=5");
        Play.Do("wait 7.5", "click EndButton");
        Assert.Contains("Monster skin a", Play.Log("spine"));
        Assert.True(UnityEngine.Object.FindObjectOfType<Clock>().filler.fillAmount > 0);

        Play.Do(LeftCrate, "wait 1");
        Assert.Equal(5, Items().Length);
        foreach (GameObject item in Items()) Drag(item, 0, -1);
        Assert.Empty(Items());
        Assert.Equal(1, Lollipops());

        Play.Do("wait 1", "tap lollipop", "wait 2");
        Assert.Equal(1, ProgressBar.Instance.GetCandies());

        Play.Do(RightCrate, "wait 62");
        Assert.Empty(Items());
        Assert.Equal(Vector3.one, LevelProgress.instance.stars[2].localScale);
        Assert.Contains("candiesNumber=6", Play.Log("prefs"));

        Play.Do("click EndButton");
        Assert.Equal(1, Play.Pref("level_2_unlocked"));
        Assert.Equal(new[] { "Scene4minigame2", "Scene3Map" }, Play.Log("scene"));
    }

    /// <summary>A drop off the monster sends the item back to its spot; one on the monster is eaten.</summary>
    [Fact]
    public void ItemDroppedOffTheMonsterGoesBack()
    {
        Play.Start("Scene4minigame2", 2);
        Play.Do("wait 7.5", RightCrate, "wait 1");
        GameObject item = Items()[0];
        Vector3 spot = item.transform.position;

        Drag(item, 3, 2);
        Assert.Equal(spot, item.transform.position);
        Assert.Equal(0, Eaten());

        Drag(item, 0.5f, 0);
        Assert.True(item == null);
        Assert.Equal(1, Eaten());
        Assert.Equal(4, Items().Length);
    }

    /// <summary>
    /// Every fifth item eaten brings a lollipop, and a holder whose five items are gone brings a
    /// new crate of its side to the side's slot.
    /// </summary>
    [Fact]
    public void EveryFifthItemGivesALollipopAndAnEmptiedCrateComesBack()
    {
        Play.Start("Scene4minigame2", 3);
        Play.Do("wait 7.5", LeftCrate, "wait 1", RightCrate, "wait 1");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ItemContainer>());

        GameObject[] left = Items().Where(i => i.transform.position.x < 0).ToArray();
        GameObject[] right = Items().Where(i => i.transform.position.x > 0).ToArray();
        foreach (GameObject item in left.Take(4)) Drag(item, 0, -1);
        Assert.Equal(0, Lollipops());
        Drag(right[0], 0, -1);
        Assert.Equal(1, Lollipops());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<ItemContainer>());

        Drag(left[4], 0, -1);
        Play.Do("wait 2");
        ItemContainer crate = Assert.Single(UnityEngine.Object.FindObjectsOfType<ItemContainer>());
        Assert.IsType<ItemBox>(crate);
        Assert.Equal(ItemContainer.GetStartingPosition(ItemContainerType.BOX), crate.transform.position);

        foreach (GameObject item in right.Skip(1).Take(3)) Drag(item, 0, -1);
        Assert.Equal(1, Lollipops());
        Drag(right[4], 0, -1);
        Assert.Equal(2, Lollipops());
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ItemContainer>().Length);
    }
}
