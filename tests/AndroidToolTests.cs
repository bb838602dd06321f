/*
 * Checks the AndroidTool singleton against the phone side the test host supplies, reading the
 * phone's replies from the console log that GameTest captures. The tests cover three things: that
 * each call reaches a named phone method, that a finished rewarded video runs the callback given
 * to CallAdEvent while a success with no registered callback throws, and which of the KeFu and
 * MoreGame buttons each channel leaves shown.
 */
using System;
using UnityEngine;
using Xunit;

public class AndroidToolTests : GameTest
{
    [Fact]
    public void EachCallReachesThePhoneAndAFinishedVideoRunsItsCallback()
    {
        AndroidTool tool = AndroidTool.single;
        tool.Ad2Func();
        tool.Ad3Func();
        tool.AdBanner();
        tool.ShowYs();
        tool.KeFu();
        tool.MoreGame();
        tool.ExitCallBack();
        tool.TimerAD();
        tool.DeleteAllAD();
        foreach (string method in new[] { "ChaPing", "BtnChaPing", "ShowBanner", "showPrivacy", "KeFu", "MoreGame", "U3DToAndroidExit", "TimerAD", "DeleteAllAD" })
        {
            Assert.Contains("[phone] " + method + ": shows the ", log.ToString());
        }
        int paid = 0;
        // The video finishes before CallAdEvent returns, so the callback has already run once
        // here.
        tool.CallAdEvent(AndroidToolEnum.VideoClick, () => paid++);
        Assert.Equal(1, paid);
        Assert.Contains("[phone] GameVideo1: rewarded video 1 played to the end", log.ToString());
    }

    [Fact]
    public void ASuccessWithNoCallbackOrARemovedOneThrows()
    {
        AndroidTool tool = AndroidTool.single;
        GameObject phoneSide = GameObject.Find("AndroidObj");
        Assert.Throws<Exception>(() => phoneSide.SendMessage("AdSuccessCallBack", "0"));

        int paid = 0;
        AndroidTool.AdCallBack pay = () => paid++;
        tool.CallAdEvent(AndroidToolEnum.VideoClick, pay);
        tool.RemoveEvent(AndroidToolEnum.VideoClick, pay);
        // With the callback removed the success throws, and paid stays at the 1 from the earlier
        // payout.
        Assert.Throws<Exception>(() => phoneSide.SendMessage("AdSuccessCallBack", "1"));
        Assert.Equal(1, paid);
    }

    [Fact]
    public void ThePhoneAnswersItsChannelAndTheButtonsFollowIt()
    {
        // AD_CHANNEL is the channel the phone side reports, and IniVersion must carry it into
        // GetVersion.
        Environment.SetEnvironmentVariable("AD_CHANNEL", "Oppo");
        Start("HomeScene");
        AndroidTool.single.IniVersion();
        Assert.Equal("Oppo", AndroidTool.single.GetVersion());

        var shown = new System.Collections.Generic.List<string>();
        foreach (string channel in new[] { "Vivo", "Oppo", "Other", "Huawei" })
        {
            Restart("HomeScene");
            AndroidTool.single.SetVersion(channel);
            AndroidTool.single.UpdateVersion(Find("Canvas/KeFu"), Find("Canvas/MoreGame"));
            shown.Add(channel + (Shown("Canvas/KeFu") ? " KeFu" : "") + (Shown("Canvas/MoreGame") ? " MoreGame" : ""));
        }
        Assert.Equal(new[] { "Vivo KeFu", "Oppo KeFu MoreGame", "Other", "Huawei" }, shown);
    }
}
