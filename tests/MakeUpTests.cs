/*
 * Drives the makeup salon scene through the GameTest helpers and checks its state after each step.
 * Do takes action and target pairs, and Find, Shown and TextAt read the scene afterwards. The
 * tests cover the palette each category lists and where its locks sit, how a brush becomes
 * draggable, the sounds that play, video unlocks that survive a restart, and the dress chosen in
 * the dress-up scene showing up in the salon. Paths ending in "#n" address the n-th entry of the
 * selection list.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MakeUpTests : GameTest
{
    const string Tabs = "Canvas/MakeUpSalon/ScrollHolder/CategoryScrollView/Viewport/Content/";
    const string Choices = "Canvas/MakeUpSalon/ScrollHolder/SelectionScrollView/Viewport/Content/";
    const string Dialog = "Canvas/PopUps/PopUpDialog/AnimationHolder/Body/";

    /// <summary>
    /// Clicks a category tab, then waits 0.6 so the tab switch can take effect before the test
    /// reads the selection list.
    /// </summary>
    void Open(string tab)
    {
        Do("click", Tabs + tab, "wait", "0.6");
    }

    static string[] Played()
    {
        // Lists the names of the clips the sound manager's AudioSource has played, oldest first,
        // so Last() gives the most recent sound.
        return SoundManager.Instance.GetComponent<AudioSource>().played.Select(c => c.name).ToArray();
    }

    [Fact]
    public void EachCategoryListsItsPaletteWithTheRemoverWhereItHasOne()
    {
        Start("HireStylist");
        // Each pair is a tab and whether its list starts with a remover entry. A remover adds one
        // child, so the count is 5 instead of 4 and every shade shifts down one index.
        var removers = new[] { ("EyeShadowCategory", true), ("LipstickCategory", true), ("BlushesCategory", false), ("EyeLinerCategory", true), ("EyeBrowscategory", false), ("EyeLashesCategory", false), ("EyeColorCategory", false), ("FacePaintCategory", true) };
        foreach ((string tab, bool remover) in removers)
        {
            Open(tab);
            Transform content = Find(Choices.TrimEnd('/')).transform;
            Assert.Equal(remover ? 5 : 4, content.childCount);
            Assert.Equal(remover, content.GetChild(0).name.StartsWith("MakeUpRemover"));
            // For example, EyeShadow has a remover, so first is 1: the video-locked shade is #3
            // (first + 2) and the coin-locked one is #4 (first + 3).
            int first = remover ? 1 : 0;
            Assert.Equal(new[] { false, false, true, false }, content.OfType<Transform>().Skip(first).Select(c => c.Find("LockedVideo").gameObject.activeSelf));
            Assert.True(content.GetChild(first + 3).Find("LockedCoins").gameObject.activeSelf);
            // Exactly one tab may show its Selected marker, and it must be the tab just opened.
            Assert.Equal(new[] { tab }, removers.Select(r => r.Item1).Where(t => Shown(Tabs + t + "/Selected")));
        }
        // The loop ends on FacePaintCategory, which has a remover, so #4 is its coin-locked shade
        // and #1 is its first paint.
        Assert.Equal("150", TextAt(Choices + "#4/LockedCoins/Text"));
        Assert.Equal("FacePaintsIcon0", Find(Choices + "#1/Icon").GetComponent<Image>().sprite.name);
        Open("LipstickCategory");
        // The colours are compared as formatted strings rather than as raw floats.
        Assert.Equal(new Color(0.3f, 0.5f, 0.9f).ToString(), Find(Choices + "#2/LipstickBody/Color").GetComponent<Image>().color.ToString());
        Open("LipGlossCategory");
        // LipGloss is not in the table above and lists only two entries.
        Assert.Equal(2, Find(Choices.TrimEnd('/')).transform.childCount);
    }

    [Fact]
    public void ChoosingAShadeReadiesTheBrushAndCountsTheKindOnce()
    {
        Start("HireStylist");
        Open("EyeShadowCategory");
        Assert.False(Find(Choices + "#1/Brush").GetComponent<ItemDrag>().isDraggable);
        // Clicking two shades of the same kind must count that kind only once in itemsUsed.
        Do("click", Choices + "#1", "click", Choices + "#2");

        Assert.True(Find(Choices + "#1/Brush").GetComponent<ItemDrag>().isDraggable);
        Assert.Equal(1, GlobalVariables.itemsUsed);
        Assert.True(Shown("Canvas/MakeUpTutorial/EyeShadows"));
        Assert.Equal("MakeUpClick", Played().Last());

        Open("EyeColorCategory");
        Do("click", Choices + "#1", "click", "Canvas/ButtonNext");
        Assert.Equal("EyeColors1", GlobalVariables.eyesTexture.name);
        Assert.Equal("ChooseLocationScene", Host.activeScene);
    }

    [Fact]
    public void DraggingABrushEndsWithTheHintHiddenAndTheCompletedSound()
    {
        Start("HireStylist");
        Open("EyeLinerCategory");
        // Going by the first test's layout, #3 is the video-locked liner, so dragging its brush
        // must not play the completed sound.
        Do("click", Choices + "#3", "drag", Choices + "#3/Brush");
        Assert.DoesNotContain("ActionCompleted1", Played());

        Do("click", Choices + "#1");
        Assert.True(Shown("Canvas/MakeUpTutorial/EyeLiners"));
        Do("drag", Choices + "#1/Brush");
        Assert.False(Shown("Canvas/MakeUpTutorial/EyeLiners"));
        Assert.Equal("ActionCompleted1", Played().Last());

        // Dragging the remover, #0, logs the prompt after a one-second wait.
        Do("drag", Choices + "#0/Icon", "wait", "1");
        Assert.Contains("OPEN EYES!", log.ToString());

        // The button is re-enabled by hand, and the click must then add exactly one click sound.
        Find(Choices + "#2").GetComponent<Button>().enabled = true;
        int clicks = Played().Count(c => c == "MakeUpClick");
        Do("click", Choices + "#2");
        Assert.Equal(clicks + 1, Played().Count(c => c == "MakeUpClick"));
    }

    [Fact]
    public void LockedShadesUnlockByVideoAndTheUnlockLasts()
    {
        Start("HireStylist");
        Open("LipstickCategory");
        Do("click", Choices + "#3", "click", Dialog + "ButtonYes");
        Assert.False(Shown(Choices + "#3/LockedVideo"));
        Open("BlushesCategory");
        // Blushes has no remover, so its video-locked shade is #2 rather than #3.
        Do("click", Choices + "#2", "click", Dialog + "ButtonYes");

        // After the restart the video unlocks must persist, while the coin lock on lipstick #4
        // stays.
        Restart("HireStylist");
        Open("LipstickCategory");
        Assert.False(Shown(Choices + "#3/LockedVideo"));
        Assert.True(Shown(Choices + "#4/LockedCoins"));
        Open("BlushesCategory");
        Assert.False(Shown(Choices + "#2/LockedVideo"));
    }

    [Fact]
    public void TheOutfitChosenInDressUpShowsInTheSalon()
    {
        Start("HireStylist");
        // Before the dress-up scene runs, neither the first dress nor the first shirt mesh is
        // visible.
        Assert.False(Shown("Girl/Dresses/DressesMesh0") || Shown("Girl/Shirts/ShirtsMesh0"));

        Do("scene", "DressUpScene", "click", "Canvas/DressUp/ScrollHolder/CategoryScrollView/Viewport/Content/DressCategory", "wait", "0.5");
        Do("click", "Canvas/DressUp/ScrollHolder/SelectionScrollView/Viewport/Content/#1", "click", "Canvas/DressUp/ButtonHireStylist");
        Assert.True(Shown("Girl/Dresses/DressesMesh1"));
        Assert.False(Shown("Girl/Shirts"));
        Assert.Equal("DressesMaterial1", Find("Girl/Dresses/DressesMesh1").GetComponent<SkinnedMeshRenderer>().material.name);
    }
}
