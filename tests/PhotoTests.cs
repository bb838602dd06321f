/*
 * Drives the location chooser and photo shoot scenes, and also unit-tests ColorFilter on a small
 * texture. The coin balance is seeded through PlayerPrefs before Start. Browsing moves through
 * three locations in a cycle, and buying one deducts its price and moves to the shoot. Without
 * enough coins the no-coins popup appears instead, and its Yes button leaves the balance at 200.
 */
using UnityEngine;
using Xunit;

public class PhotoTests : GameTest
{
    static string Shown()
    {
        // Joins the location sprite and the price text so that one assert checks both.
        return Find("Canvas/Location").GetComponent<UnityEngine.UI.Image>().sprite.name + " " + TextAt("Canvas/Price");
    }

    [Fact]
    public void ChoosingALocationSpendsItsPriceAndGoesToThePhotoShoot()
    {
        PlayerPrefs.SetInt("Coins", 320);
        Start("ChooseLocationScene");
        Assert.Equal("Beach 已拥有", Shown());
        Do("click", "Canvas/ButtonNext");
        // City costs 300, so 320 coins leaves 20 after choosing it.
        Assert.Equal("City 花费: 300 金币解锁.", Shown());

        Do("click", "Canvas/ButtonChoose");
        Assert.Equal(20, GameBalance.currentCoins);
        Assert.Equal("City", GlobalVariables.shootingLocation.name);
        Assert.Equal("PhotoShootingScene", Host.activeScene);
    }

    [Fact]
    public void TooFewCoinsForALocationOfferAVideo()
    {
        Start("ChooseLocationScene");
        // Prev from Beach wraps to Studio, whose price of 500 the balance can't cover, so the
        // scene doesn't change.
        Do("click", "Canvas/ButtonPrev", "click", "Canvas/ButtonChoose");
        Assert.Equal("ChooseLocationScene", Host.activeScene);
        Do("click", "Canvas/PopUps/PopUpDialogNoCoins/AnimationHolder/Body/ButtonYes");
        Assert.Equal(200, GameBalance.currentCoins);
        Assert.Null(GlobalVariables.shootingLocation);
    }

    [Fact]
    public void TheLocationsWrapBothWays()
    {
        Start("ChooseLocationScene");
        Do("click", "Canvas/ButtonPrev");
        Assert.Equal("Studio 花费: 500 金币解锁.", Shown());
        Do("click", "Canvas/ButtonNext");
        Assert.Equal("Beach 已拥有", Shown());
        // Three presses of Next from Beach pass City and Studio and return to Beach.
        Do("click", "Canvas/ButtonNext", "click", "Canvas/ButtonNext", "click", "Canvas/ButtonNext");
        Assert.Equal("Beach 已拥有", Shown());
    }

    [Fact]
    public void TheCameraIconFlipsOnTheAnimationEvents()
    {
        Start("PhotoShootingScene");
        const string Icons = "Canvas/AnimationHolder/BottomUI/ChangeCamera/";
        // The camera messages are sent directly to PhotoCamera, and each one must leave exactly
        // one icon visible.
        Do("send", "PhotoCamera", "SelfieCamera");
        Assert.True(Shown(Icons + "Icon2") && !Shown(Icons + "Icon"));
        Do("send", "PhotoCamera", "RearCamera");
        Assert.True(Shown(Icons + "Icon") && !Shown(Icons + "Icon2"));
    }

    [Fact]
    public void TheColourFilterMovesEveryPixelAndClampsIt()
    {
        var texture = new Texture2D(2, 1, TextureFormat.ARGB32, false);
        texture.SetPixel(0, 0, new Color(0.9f, 0.1f, 0.5f, 0.4f));
        texture.SetPixel(1, 0, new Color(0.2f, 0.6f, 0.05f, 1f));

        // The offsets are added per channel and clamped to 0–1, and alpha is kept. Pixel 0 becomes
        // (0.9+0.2→1, 0.1−0.3→0, 0.6) and pixel 1 becomes (0.4, 0.3, 0.15).
        Filter filter = new ColorFilter(0.2f, -0.3f, 0.1f);
        filter.Execute(texture);

        Assert.Equal(new Color(1f, 0f, 0.6f, 0.4f).ToString(), texture.GetPixel(0, 0).ToString());
        Assert.Equal(new Color(0.4f, 0.3f, 0.15f, 1f).ToString(), texture.GetPixel(1, 0).ToString());
        // The three extra arguments shift the pixel: (1, 0, 0.6) plus (−1, 1, −1) clamps to (0, 1,
        // 0).
        new ColorFilter(0, 0, 0).Execute(texture, -1f, 1f, -1f);
        Assert.Equal(new Color(0f, 1f, 0f, 0.4f).ToString(), texture.GetPixel(0, 0).ToString());
    }
}
