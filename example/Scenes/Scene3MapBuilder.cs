/*
 * Builds the map scene: one button per level leading to that level's scene in firstScene, plus
 * fog, an input blocker, the candy panel, a shop button, the bonus bag and debug unlock buttons.
 * Each level button starts non-interactable and carries a Level component holding its lock, glow
 * and image; the Fog of levels 1 to 4 points back to that Level. BonusCandies shares the candy
 * panel's burst, and the bag's button calls its OpenBag.
 */
using PSV_Prototype;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The map: five levels opened by saved progress, their fog, the shop prompt, the candy panel, the
/// bonus bag, the shop button and the debug unlock buttons.
/// </summary>
public static class Scene3MapBuilder
{
    /// <summary>
    /// The index is both the level number and the button's target, so level 0 opens Scene1cartoon
    /// and level 4 opens Scene9cartoon.
    /// </summary>
    static readonly Scenes[] firstScene = { Scenes.Scene1cartoon, Scenes.Scene4minigame2, Scenes.Scene5cartoon, Scenes.Scene7cartoon, Scenes.Scene9cartoon };

    public static void Build()
    {
        Common.Camera();
        Transform canvas = Common.Canvas();
        for (int i = 0; i < firstScene.Length; i++)
        {
            Scenes scene = firstScene[i];
            Button button = Button("Level" + i, canvas).GoesTo(scene);
            button.interactable = false;
            GameObject glow = UI("Glow" + i, button.transform);
            glow.Add<Animator>();
            // A per-pass copy, because the lambda captures it and the loop variable i is one
            // variable shared by every pass.
            int index = i;
            Level level = button.gameObject.Add<Level>(l =>
            {
                l.levelIndex = index;
                l.lockObj = UI("Lock" + index, button.transform);
                l.glowObj = glow;
                l.buttonImage = button.transform.GetChild(0).GetComponent<RectTransform>();
                l.isLocked = index != 0;
            });
            if (i != 0) UI("Fog" + i, canvas).Add<Fog>(f => f.attachedLevel = level);
        }

        // A full-screen 1920 by 1080 image, fully transparent and inactive; a transparent Image
        // still takes raycasts by default, so switching it on blocks taps behind it.
        GameObject blocker = UI("MapBlocker", canvas, 0, 0, 1920, 1080).Inactive();
        blocker.Add<Image>(im => im.color = new Color(0, 0, 0, 0));
        Obj("Map").Add<Map>(m => m.blocker = blocker);

        CandyPanel candyPanel = Common.CandyPanel(canvas);
        Button("Shop", canvas).GoesTo(Scenes.Scene11shop);

        GameObject bonus = UI("Bonus", canvas);
        GameObject bag = UI("BonusBag", bonus.transform);
        bag.Add<Image>();
        Button bagButton = bag.Add<Button>();
        BonusCandies candies = bonus.Add<BonusCandies>(b =>
        {
            b.blocker = UI("BonusBlocker", bonus.transform);
            b.bonusBag = bag.Rect();
            b.vanishParticle = UI("Vanish", bonus.transform).Add<ParticleSystem>(p => p.loop = false);
            b.conffeti = UI("Confetti", bonus.transform).Add<ParticleSystem>(p => p.loop = false);
            b.openBag = new Sprite("openBag");
            b.shyningCircle = UI("ShiningCircle", bonus.transform).Inactive();
            b.canduBurst = candyPanel.candyBurst;
        });
        bagButton.onClick.AddListener(candies.OpenBag);

        // One debug button per level from 1 up; each calls Unlock with its index and goes to
        // Scene3Map, the map itself.
        TestUnlock unlock = Obj("TestUnlock").Add<TestUnlock>();
        for (int i = 1; i < firstScene.Length; i++)
        {
            int index = i;
            Button("TestUnlock" + i, canvas, () => unlock.Unlock(index)).GoesTo(Scenes.Scene3Map);
        }
    }
}
