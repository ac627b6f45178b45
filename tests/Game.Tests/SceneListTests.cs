using PSV_Prototype;
using Xunit;

public class SceneListTests
{
    /// <summary>The menu's Test2 names, built from Scenes, hold every scene the code switches to.</summary>
    [Fact]
    public void SceneNamesHoldEverySceneTheCodeSwitchesTo()
    {
        Play.Start("Scene0menu");
        string[] names = UnityEngine.Object.FindObjectOfType<Test2>().names;
        foreach (string scene in new[] { "Scene2minigame1", "Scene3Map", "Scene5cartoon", "Scene6minigame3", "Scene8minigame4", "Scene10minigame5" })
            Assert.Contains(scene, names);
        Assert.Equal(System.Enum.GetNames(typeof(Scenes)), names);
    }
}
