using System.Linq;
using PSV_Prototype;
using Xunit;

public class SceneListTests
{
    /// <summary>Test2's names, built from Scenes, hold every scene the code switches to.</summary>
    [Fact]
    public void SceneNamesHoldEverySceneTheCodeSwitchesTo()
    {
        var test2 = new UnityEngine.GameObject("names").AddComponent<Test2>();
        test2.NamedArrayAttribute();
        foreach (string scene in new[] { "Scene2minigame1", "Scene3Map", "Scene5cartoon", "Scene6minigame3", "Scene8minigame4", "Scene10minigame5" })
            Assert.Contains(scene, test2.names);
        Assert.Equal(System.Enum.GetNames(typeof(Scenes)), test2.names);
    }
}
