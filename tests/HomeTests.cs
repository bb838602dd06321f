/*
 * Runs the home scene on a fresh PlayerPrefs file. It checks the first-start name prompt, the
 * daily gift, the coin balance and its counter, and the ad-video flag. It also checks that sounds
 * play through the SoundManager and that dress-up still works without one. What should survive a
 * run is checked after Restart, which saves PlayerPrefs before booting again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
    const string NamePopUp = "Canvas/PopUps/PopUpEnterYourName";
    const string NameBody = NamePopUp + "/AnimationHolder/Body/";
    const string Gift = "Canvas/PopUps/PopUpGift";

    [Fact]
    public void FirstStartAsksForTheNameAndEntersThePlayerInTheRanking()
    {
        Start("HomeScene");
        // The name prompt shows within a second of the first start, and OK stays disabled while
        // the field is empty.
        Do("wait", "1");
        Assert.True(Shown(NamePopUp));
        Assert.False(Find(NameBody + "ButtonOk").GetComponent<UnityEngine.UI.Button>().interactable);

        Do("type", NameBody + "InputField/Text", "Lin", "click", NameBody + "ButtonOk");

        Assert.False(Shown(NamePopUp));
        Assert.Equal("Lin", PlayerPrefs.GetString("PlayerName"));
        Assert.Contains(GlobalRanking.entries, e => e.name == "Lin" && e.score == 0);
        Assert.Equal(GlobalRanking.entries.Count, PlayerPrefs.GetInt("RankingCount"));
        Restart("HomeScene");
        Do("wait", "1");
        Assert.False(Shown(NamePopUp));
        Assert.Contains(GlobalRanking.entries, e => e.name == "Lin");
    }

    [Fact]
    public void OkIsInteractableOnlyWhileTheNameFieldHoldsText()
    {
        Start("HomeScene");
        // Typing a name and then clearing it must turn OK off again.
        Do("wait", "1", "type", NameBody + "InputField/Text", "Lin", "type", NameBody + "InputField/Text", "");
        Assert.False(Find(NameBody + "ButtonOk").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void TheFirstGiftPaysTheFirstStartRewardAndStoresTheClaim()
    {
        Start("HomeScene");
        Do("wait", "1");
        Assert.True(Shown(Gift));

        Do("click", Gift + "/AnimationHolder/Body/GiftsHolder/Gift2", "wait", "2");

        Assert.False(Shown(Gift));
        Assert.Equal(100, GameBalance.currentCoins);
        Assert.Equal("你得到 100 金币.", TextAt("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Message"));
        // The claim time is stored as text that DateTime.Parse reads back, and it must lie within
        // a minute of now.
        Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("DailyRewardClaimed"))).TotalMinutes < 1);
    }

    [Fact]
    public void TheDailyGiftReturnsOnlyAfterTwentyFourHours()
    {
        // 23.9 hours since the last claim is too soon; at 24.1 hours the gift returns, and Gift1
        // pays 50, 100 or 150 coins.
        PlayerPrefs.SetString("DailyRewardClaimed", DateTime.Now.AddHours(-23.9).ToString());
        Start("HomeScene");
        Do("wait", "1");
        Assert.False(Shown(Gift));

        PlayerPrefs.SetString("DailyRewardClaimed", DateTime.Now.AddHours(-24.1).ToString());
        Restart("HomeScene");
        Do("wait", "1", "click", Gift + "/AnimationHolder/Body/GiftsHolder/Gift1");
        Assert.Contains(GameBalance.currentCoins, new[] { 50, 100, 150 });
        Assert.False(Shown(Gift));
    }

    [Fact]
    public void TheCoinDisplayCountsToTheNewBalanceAndHidesWithoutGameBalance()
    {
        PlayerPrefs.SetInt("Coins", 40);
        Start("HomeScene");
        Assert.Equal("40", TextAt("Canvas/Coins/Text"));

        // The label counts up rather than jumping: half a second in it sits strictly between 40
        // and 140, and by 2.5 seconds it reads 140.
        GameBalance.Instance.AddCoins(100);
        Do("wait", "0.5");
        int halfway = int.Parse(TextAt("Canvas/Coins/Text"));
        Assert.InRange(halfway, 41, 139);
        Do("wait", "2");
        Assert.Equal("140", TextAt("Canvas/Coins/Text"));

        UnityEngine.Object.Destroy(GameBalance.Instance.gameObject);
        // Reloading the scene without a GameBalance object hides the coin display instead of
        // failing.
        Do("scene", "HomeScene");
        Assert.False(Shown("Canvas/Coins"));
    }

    [Fact]
    public void CoinsAreEarnedSpentAndKeptToTheNextRun()
    {
        PlayerPrefs.SetInt("Coins", 50);
        Start("HomeScene");

        // With no argument AddCoins pays 200, so 50 becomes 250; SpendCoins refuses more than the
        // balance and leaves it untouched, but may spend it all.
        GameBalance.Instance.AddCoins();
        Assert.Equal(250, GameBalance.currentCoins);
        Assert.False(GameBalance.Instance.SpendCoins(251));
        Assert.Equal(250, GameBalance.currentCoins);
        Assert.True(GameBalance.Instance.SpendCoins(250));
        Assert.Equal(0, GameBalance.currentCoins);
        GameBalance.Instance.AddCoins(30);

        // The 30 left over is saved by Restart and shown on the label in the next run.
        Restart("HomeScene");
        Assert.Equal(30, GameBalance.currentCoins);
        Assert.Equal("30", TextAt("Canvas/Coins/Text"));
    }

    [Fact]
    public void TheAdButtonResetsTheFlagAndAFinishedVideoSetsIt()
    {
        // Starting the home scene clears the flag to 0, and a finished video from ButtonAD sets it
        // to 10.
        PlayerPrefs.SetInt("isAdVideo", 10);
        Start("HomeScene");
        Assert.Equal(0, PlayerPrefs.GetInt("isAdVideo"));

        Do("click", "Canvas/ButtonAD");
        Assert.Equal(10, PlayerPrefs.GetInt("isAdVideo"));
    }

    [Fact]
    public void SoundsPlayWhenThereIsASoundManagerAndCallersWorkWithoutOne()
    {
        Start("DressUpScene");
        AudioSource source = SoundManager.Instance.GetComponent<AudioSource>();
        SoundManager.Instance.Play_DressUpButtonClick();
        SoundManager.Instance.Play_MakeUpButtonClick();
        SoundManager.Instance.Play_ActionCompleted1Sound();
        SoundManager.Instance.Play_RandomPhrase();
        // The first three calls play fixed clips; the random phrase plays one whose name starts
        // with Phrase.
        Assert.Equal(new[] { "DressUpClick", "MakeUpClick", "ActionCompleted1" }, source.played.Take(3).Select(c => c.name));
        Assert.StartsWith("Phrase", source.played[3].name);

        UnityEngine.Object.Destroy(SoundManager.Instance.gameObject);
        // With the SoundManager destroyed, choosing a shoe must still wear it.
        Do("scene", "DressUpScene", "click", "Canvas/DressUp/ScrollHolder/CategoryScrollView/Viewport/Content/ShoesCategory", "wait", "0.5");
        Do("click", "Canvas/DressUp/ScrollHolder/SelectionScrollView/Viewport/Content/#0");
        Assert.NotNull(GlobalVariables.currentOutfit.shoes);
    }
}
