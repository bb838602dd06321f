/*
 * Plays the contest scene on the simulated clock, checking the vote count-up, the placing, the
 * coin reward and the ranking update, then the leaderboard popup by itself. The player's picture
 * is Pic2, and GlobalVariables.itemsUsed decides its place.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ContestTests : GameTest
{
    const string Contest = "Canvas/Contest/";

    int[] Votes()
    {
        return new[] { "Pic1", "Pic2", "Pic3" }.Select(p => int.Parse(TextAt(Contest + p + "/LikesHolder/Text"))).ToArray();
    }

    [Fact]
    public void TheContestRanksThePlayerPaysTheRewardAndOpensTheLeaderboard()
    {
        PlayerPrefs.SetString("PlayerName", "Lin");
        Start("ContestScene");
        GlobalRanking.entries.Add(new NameAndScore { name = "Lin", score = 10 });
        GlobalVariables.itemsUsed = 5;
        Assert.NotEqual(Find(Contest + "Pic1").GetComponent<UnityEngine.UI.RawImage>().texture, Find(Contest + "Pic3").GetComponent<UnityEngine.UI.RawImage>().texture);

        // Six seconds in, the counts are running; 3.5 seconds later Pic2's count has risen and its
        // upscale animation has played, but no coins are paid yet.
        Do("wait", "6");
        int[] counting = Votes();
        Do("wait", "3.5");
        Assert.True(Votes()[1] > counting[1]);
        Assert.Equal("Pic2Upscale", Find(Contest.TrimEnd('/')).GetComponent<Animator>().lastState);
        Assert.Equal(0, GameBalance.currentCoins);

        // By twelve seconds the round is over and first place has paid 300 coins.
        Do("wait", "2.5");
        Assert.Equal(300, GameBalance.currentCoins);
        Assert.Equal("第一名", TextAt(Contest + "Pic2/PlaceText"));
        Assert.Equal(new[] { "第三名", "第二名" }, new[] { TextAt(Contest + "Pic1/PlaceText"), TextAt(Contest + "Pic3/PlaceText") });
        Assert.Equal("第 1. 名", TextAt("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Title"));
        // Lin started at 10, so the contest added 500 to 699 points; Anna, at 1200 before, gains
        // exactly one and still tops the board.
        int lin = GlobalRanking.entries.Single(e => e.name == "Lin").score;
        Assert.InRange(lin - 10, 500, 699);
        Assert.Equal(1201, GlobalRanking.entries.Single(e => e.name == "Anna").score);
        Do("click", "Canvas/PopUps/PopUpMessage/AnimationHolder/Body/ButtonOk");
        Assert.False(Shown("Canvas/PopUps/PopUpMessage"));
        Assert.True(Shown("Canvas/PopUps/PopUpLeaderboard"));
        Assert.Equal("1201", TextAt("Canvas/PopUps/PopUpLeaderboard/AnimationHolder/Body/Rows/Row0/Score"));
    }

    [Fact]
    public void ThePlaceFollowsTheItemsUsed()
    {
        var places = new List<string>();
        foreach (int used in new[] { 2, 3, 4, 5 })
        {
            Restart("ContestScene");
            GlobalVariables.itemsUsed = used;
            Do("wait", "13");
            places.Add(TextAt("Canvas/PopUps/PopUpMessage/AnimationHolder/Body/Title") + GameBalance.currentCoins);
            // Restart saves PlayerPrefs, so coins would carry over; spending them all keeps each
            // entry to that round's reward alone.
            GameBalance.Instance.SpendCoins(GameBalance.currentCoins);
        }
        // Two used items give third place and 100 coins, three or four give second and 200, and
        // five give first and 300.
        Assert.Equal(new[] { "第 3. 名100", "第 2. 名200", "第 2. 名200", "第 1. 名300" }, places);
    }

    [Fact]
    public void TheLeaderboardShowsTheHighestScoreFirst()
    {
        Start("HomeScene");
        GlobalRanking.entries.Add(new NameAndScore { name = "Lin", score = 800 });
        Do("click", "Canvas/ButtonLeaderboard");
        const string Rows = "Canvas/PopUps/PopUpLeaderboard/AnimationHolder/Body/Rows/";
        Assert.Equal(new[] { "1 Anna 1200", "2 Mia 950", "3 Lin 800", "4 Lily 700", "5 Zoe 400" }, Enumerable.Range(0, 5).Select(i => TextAt(Rows + "Row" + i + "/Place") + " " + TextAt(Rows + "Row" + i + "/Name") + " " + TextAt(Rows + "Row" + i + "/Score")));
        // Only five rows are filled, highest score first; the sixth stays hidden.
        Assert.False(Shown(Rows + "Row5"));
    }
}
