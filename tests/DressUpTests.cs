/*
 * Drives the dress-up scene through clicks on category tabs and item cells. It checks the girl's
 * visible meshes, GlobalVariables.currentOutfit and itemsUsed, the lock badges and coin or video
 * unlocks, the stylist button and arrow scrolling. Cells are addressed by position as "#n", and
 * cell n shows item n of the category.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressUpTests : GameTest
{
    const string Tabs = "Canvas/DressUp/ScrollHolder/CategoryScrollView/Viewport/Content/";
    const string Cells = "Canvas/DressUp/ScrollHolder/SelectionScrollView/Viewport/Content/";
    const string Dialog = "Canvas/PopUps/PopUpDialog/AnimationHolder/Body/";
    const string NoCoins = "Canvas/PopUps/PopUpDialogNoCoins/AnimationHolder/Body/";

    /// <summary>
    /// Clicks the tab, then lets half a second of simulated time pass before the cells are
    /// inspected.
    /// </summary>
    void Open(string tab)
    {
        Do("click", Tabs + tab, "wait", "0.5");
    }

    [Fact]
    public void EachCategoryListsItsItemsWithBadgesAndMarksOnlyItsTab()
    {
        Start("DressUpScene");
        var categories = new[] { ("DressCategory", "Dresses"), ("PantsCategory", "Pants"), ("SkirtCategory", "Skirts"), ("ShirtCategory", "Shirts"), ("ShoesCategory", "Shoes") };
        foreach ((string tab, string items) in categories)
        {
            // The list is first scrolled off the top, so the y check below proves that opening a
            // tab returns it to 1.
            Find("Canvas/DressUp/ScrollHolder/SelectionScrollView").GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 0.3f);
            Open(tab);
            Transform content = Find(Cells.TrimEnd('/')).transform;
            // Every category has four cells: the first two free, the third locked behind a video
            // and the fourth behind 250 coins.
            Assert.Equal(4, content.childCount);
            Assert.Equal(Enumerable.Range(0, 4).Select(i => items + "Icon" + i), content.OfType<Transform>().Select(c => c.GetChild(0).GetComponent<Image>().sprite.name));
            Assert.Equal(new[] { false, false, true, false }, content.OfType<Transform>().Select(c => c.Find("LockedVideo").gameObject.activeSelf));
            Assert.Equal(new[] { false, false, false, true }, content.OfType<Transform>().Select(c => c.Find("LockedCoins").gameObject.activeSelf));
            Assert.Equal("250", TextAt(Cells + "#3/LockedCoins/Text"));
            Assert.Equal(new[] { tab }, categories.Select(c => c.Item1).Where(t => Shown(Tabs + t + "/Selected")));
            Assert.Equal(1, Find("Canvas/DressUp/ScrollHolder/SelectionScrollView").GetComponent<ScrollRect>().normalizedPosition.y);
        }
    }

    [Fact]
    public void WearingADressShowsItsMeshAndHidesTheRest()
    {
        Start("DressUpScene");
        Open("DressCategory");
        Do("click", Cells + "#1");

        Assert.True(Shown("Girl/Dresses/DressesMesh1"));
        Assert.Equal("DressesMaterial1", Find("Girl/Dresses/DressesMesh1").GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.False(Shown("Girl/Pants") || Shown("Girl/Shirts") || Shown("Girl/Skirts"));
        Assert.Equal(OutfitType.Dress, GlobalVariables.currentOutfit.type);
        Assert.Equal("DressesMaterial1", GlobalVariables.currentOutfit.dress.material.name);
        Assert.Equal(1, GlobalVariables.itemsUsed);
        // Each particle system under FullParticle has played exactly once after this single
        // choice.
        Assert.All(Find("FullParticle").transform.OfType<Transform>(), p => Assert.Equal(1, p.GetComponent<ParticleSystem>().timesPlayed));
        // A cell's second child is its worn marker, active only on cell 1.
        Assert.Equal(new[] { false, true, false, false }, Find(Cells.TrimEnd('/')).transform.OfType<Transform>().Select(c => c.GetChild(1).gameObject.activeSelf));
    }

    [Fact]
    public void TheSlotRulesKeepTheOutfitWhole()
    {
        Start("DressUpScene");
        Open("DressCategory");
        // Pants replace the dress and bring the default shirt, mesh 0, so two items count: pants
        // and shirt.
        Do("click", Cells + "#0");
        Open("PantsCategory");
        Do("click", Cells + "#1");
        Assert.Equal(OutfitType.PantsAndShirt, GlobalVariables.currentOutfit.type);
        Assert.True(GlobalVariables.currentOutfit.shirt.isDefault);
        Assert.True(Shown("Girl/Shirts/ShirtsMesh0") && Shown("Girl/Pants/PantsMesh1") && !Shown("Girl/Dresses"));
        Assert.Equal(2, GlobalVariables.itemsUsed);
        Open("ShirtCategory");
        // Swapping the shirt fills no new slot, so the count stays at two.
        Do("click", Cells + "#1");
        Assert.Equal(2, GlobalVariables.itemsUsed);
        Open("DressCategory");
        // A dress takes the whole outfit, and the count drops to one.
        Do("click", Cells + "#1");
        Assert.Equal(1, GlobalVariables.itemsUsed);
        Open("PantsCategory");
        // Pants after a dress bring back the shirt worn before it, mesh 1, not the default.
        Do("click", Cells + "#1");
        Assert.True(Shown("Girl/Shirts/ShirtsMesh1"));
        Assert.Equal(2, GlobalVariables.itemsUsed);
        Open("SkirtCategory");
        Do("click", Cells + "#1");
        // A shirt over a skirt keeps the skirt and hides the pants; pants chosen afterwards hide
        // the skirt.
        Open("ShirtCategory");
        Do("click", Cells + "#0");
        Assert.Equal(OutfitType.SkirtAndShirt, GlobalVariables.currentOutfit.type);
        Assert.False(Shown("Girl/Pants"));
        Open("PantsCategory");
        Do("click", Cells + "#0");
        Assert.False(Shown("Girl/Skirts"));
        Assert.Equal(2, GlobalVariables.itemsUsed);

        Restart("DressUpScene");
        // GameTest resets GlobalVariables only when a test is constructed, never in Restart, so
        // the count is zeroed here.
        GlobalVariables.itemsUsed = 0;
        Open("SkirtCategory");
        Do("click", Cells + "#1");
        Assert.Equal(2, GlobalVariables.itemsUsed);
        Open("ShirtCategory");
        Do("click", Cells + "#1");
        // A skirt alone already counts two items; a shirt chosen next turns the outfit into
        // PantsAndShirt, with default pants, mesh 0, under it.
        Assert.Equal(OutfitType.PantsAndShirt, GlobalVariables.currentOutfit.type);
        Assert.True(GlobalVariables.currentOutfit.pants.isDefault);
        Assert.True(Shown("Girl/Pants/PantsMesh0"));

        Restart("DressUpScene");
        GlobalVariables.itemsUsed = 0;
        Open("ShirtCategory");
        Do("click", Cells + "#1");
        Assert.True(Shown("Girl/Pants/PantsMesh0"));
        Assert.Equal(2, GlobalVariables.itemsUsed);
    }

    [Fact]
    public void LockedItemsUnlockByCoinsOrVideoAndTheUnlocksLastByIndex()
    {
        PlayerPrefs.SetInt("Coins", 300);
        Start("DressUpScene");
        Open("ShoesCategory");
        // With 300 coins, buying the fourth shoe for 250 leaves 50 and saves a list of unlocked
        // indices, each one followed by a comma.
        Do("click", Cells + "#3", "click", Dialog + "ButtonYes");
        Assert.Equal(50, GameBalance.currentCoins);
        Assert.Equal("0,1,3,", PlayerPrefs.GetString("Shoes未解锁"));

        Restart("DressUpScene");
        Open("ShoesCategory");
        Assert.True(Shown(Cells + "#2/LockedVideo"));
        Assert.False(Shown(Cells + "#3/LockedCoins"));
        // After the restart the coin lock stays off. The video cell is clicked, Yes plays the
        // video, and a second click wears it; index 2 joins the list in order, between 1 and 3.
        Do("click", Cells + "#2", "click", Dialog + "ButtonYes", "click", Cells + "#2");
        Assert.False(Shown(Cells + "#2/LockedVideo"));
        Assert.Equal("ShoesMaterial2", GlobalVariables.currentOutfit.shoes.material.name);
        Assert.Equal("0,1,2,3,", PlayerPrefs.GetString("Shoes未解锁"));
    }

    [Fact]
    public void TooFewCoinsOfferAVideoThatPaysTwoHundred()
    {
        PlayerPrefs.SetInt("Coins", 100);
        Start("DressUpScene");
        Open("PantsCategory");
        // With 100 of the 250 needed, Yes opens the no-coins dialog and the item stays locked.
        Do("click", Cells + "#3", "click", Dialog + "ButtonYes");
        Assert.True(Shown(NoCoins.TrimEnd('/')));
        Assert.True(Shown(Cells + "#3/LockedCoins"));

        // That dialog's video pays 200, so 100 + 200 = 300, and the dialog closes.
        Do("click", NoCoins + "ButtonYes");
        Assert.Equal(300, GameBalance.currentCoins);
        Assert.False(Shown("Canvas/PopUps/PopUpDialogNoCoins"));
    }

    [Fact]
    public void HiringAStylistLoadsTheSalon()
    {
        Start("DressUpScene");
        Do("click", "Canvas/DressUp/ButtonHireStylist");
        // The old scene's DressUpManager is gone, and HireStylist brings a MakeUpManager.
        Assert.Equal("HireStylist", Host.activeScene);
        Assert.NotNull(Find("MakeUpManager").GetComponent<MakeUpManager>());
        Assert.Null(GameObject.Find("DressUpManager"));
    }

    [Fact]
    public void HoldingAnArrowScrollsOneUnitASecondUntilTheEnd()
    {
        Start("DressUpScene");
        ScrollRect scroll = Find("Canvas/DressUp/ScrollHolder/SelectionScrollView").GetComponent<ScrollRect>();
        // Holding an arrow moves the list one unit a second from y = 1: 0.5 s gives about 0.5, two
        // more seconds stop it at 0, and 0.3 s up gives about 0.3.
        Do("hold", "Canvas/DressUp/ArrowDown", "0.5");
        Assert.InRange(scroll.normalizedPosition.y, 0.45f, 0.55f);
        Do("hold", "Canvas/DressUp/ArrowDown", "2");
        Assert.InRange(scroll.normalizedPosition.y, -0.05f, 0f);
        Do("hold", "Canvas/DressUp/ArrowUp", "0.3");
        Assert.InRange(scroll.normalizedPosition.y, 0.25f, 0.35f);
    }
}
