using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static SkinTab Snails => ShopController.Instance.tabs[0].GetComponent<SkinTab>();

    static GameObject CandyTab => ShopController.Instance.tabs.Last();

    static int Mid => Snails.GetMidHolderSkin().index;

    /// <summary>Job 12: short of candies the candy tab shows; with free candies the locked skin is bought, applied and fired; swipes scroll; minigame 1 spawns the skin.</summary>
    [Fact]
    public void ShopBuysAppliesAndScrollsSkinsAndMinigame1SpawnsTheChosenSnail()
    {
        Play.Start("Scene11shop", 1);
        Play.Do("click ScrollLeft", "wait 1");
        Assert.Equal(1, Mid);
        Play.Do("click SkinMid", "click BuySkin");
        Assert.Contains("panel alert", Play.Log("anim"));
        Assert.True(CandyTab.activeSelf);
        Assert.False(Snails.gameObject.activeSelf);

        Play.Do("click FreeCandies", "wait 2", "click Tabsnail", "click SkinMid", "click BuySkin", "wait 1");
        Assert.Equal(400, Play.Pref("candiesNumber"));
        Assert.Equal(1, Play.Pref("snail_skin"));
        Assert.Contains("snail_skin=1", Play.Log("prefs"));
        Assert.Equal(new[] { "firework0 play", "firework1 play", "firework2 play" }, Play.Log("fx").Where(l => l.StartsWith("firework")));
        Assert.Equal(Color.white, Snails.skinHolders[1].GetChild(0).GetComponent<Image>().color);
        Assert.Equal(Snails.skinSelectionColor, Snails.skinHolders[0].GetChild(0).GetComponent<Image>().color);

        Play.Do("swipe left", "wait 1");
        Assert.Equal(2, Mid);
        Play.Do("swipe right", "wait 1", "click ScrollRight", "wait 1");
        Assert.Equal(0, Mid);

        Play.Do("click Back", "wait 1", "load Scene2minigame1", "wait 1");
        Assert.Equal(new[] { "Scene11shop", "Scene3Map", "Scene2minigame1" }, Play.Log("scene"));
        GameObject[] snails = GameObject.FindGameObjectsWithTag("snail");
        Assert.NotEmpty(snails);
        Assert.All(snails, s => Assert.Equal("Snail1(Clone)", s.name));
    }

    /// <summary>The saved skin starts in the middle; an open skin applies, a locked one is not applied but offered at its price.</summary>
    [Fact]
    public void OnlyAnOpenSkinIsAppliedALockedOneIsOffered()
    {
        Play.Start("Scene11shop", 1, "snail_skin=2", "snail_skin_2_unlocked=1");
        Assert.Equal(2, Mid);
        Assert.False(Snails.GetMidHolderSkin().locked);
        Assert.Equal(Snails.skinSelectionColor, Snails.skinHolders[0].GetChild(0).GetComponent<Image>().color);

        Play.Do("click ScrollRight", "wait 1");
        Assert.Equal(1, Mid);
        Play.Do("click SkinMid");
        Assert.Equal(2, Play.Pref("snail_skin"));
        Assert.True(ShopController.Instance.buyPanel.activeSelf);
        Assert.Equal("x100", ShopController.Instance.buyPanelText.text);

        Play.Do("click CloseBuyPanel", "click ScrollRight", "wait 1", "click SkinMid");
        Assert.Equal(0, Mid);
        Assert.Equal(0, Play.Pref("snail_skin"));
        Assert.False(ShopController.Instance.buyPanel.activeSelf);
    }

    /// <summary>A tab switched away from in the middle of a scroll settles its skins and takes swipes again.</summary>
    [Fact]
    public void ATabLeftMidScrollSettlesAndScrollsAgain()
    {
        Play.Start("Scene11shop", 1);
        Play.Do("swipe left", "click Tabcandy", "wait 1", "click Tabsnail");
        Assert.All(Snails.skins, s => Assert.Equal(Vector3.one, s.transform.localScale));
        Assert.All(Snails.skins, s => Assert.Equal(Vector3.zero, s.transform.localPosition));
        Assert.Equal(1, Mid);
        Play.Do("swipe left", "wait 1");
        Assert.Equal(2, Mid);
    }

    /// <summary>The store answers unpaid and nothing is added; only a test's paid answer adds the pack now in the middle.</summary>
    [Fact]
    public void UnpaidBillingAddsNothingAPaidPackAddsItsCandies()
    {
        Play.Start("Scene11shop", 1);
        Play.Do("click Tabcandy", "click ScrollLeft", "wait 1", "click PackMid", "wait 2");
        Assert.Equal(new[] { "Purchase candies_500: unpaid" }, Play.Log("log").Where(l => l.StartsWith("Purchase")));
        Assert.Equal(0, Play.Pref("candiesNumber"));
        try
        {
            BillingManager.SetPaidForTest(true);
            Play.Do("click PackMid", "wait 2");
        }
        finally
        {
            BillingManager.SetPaidForTest(false);
        }
        Assert.Contains("Purchase candies_500: paid", Play.Log("log"));
        Assert.Equal(500, Play.Pref("candiesNumber"));
    }
}
