/*
 * Checks the numbers the job tests rest on: each girl's running total per tap, which side the
 * fireworks land, the spacing of interstitials and what onAdClose stores per reward id.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: score tables, the fireworks' comparison, the interstitial's
/// window and the ad-close rewards.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Words pair a tap with the total read straight after it, with no wait, so points change on
    /// the tap's own frame.
    /// </summary>
    [Theory]
    [InlineData(1, 64, "Hair1_6 62 Dress1_14 71 Shoe1_3 77 Ear1_7 90 Neck1_2 99 Purse1_2 113 Purse1_1 99")]
    [InlineData(2, 66, "Hair2_5 68 Dress2_12 78 Shoe2_6 83 Ear2_4 93 Neck2_2 106 Purse2_3 115 Ear2_1 105")]
    public void ScoresFollowEachGirlsTable(int girl, int first, string tapsAndTotals)
    {
        ToGame(girl);
        Assert.Equal(first, Total(girl));
        string[] words = tapsAndTotals.Split(' ');
        for (int i = 0; i < words.Length; i += 2)
        {
            Do("tap " + words[i]);
            Assert.Equal(int.Parse(words[i + 1]), Total(girl));
        }
    }

    static int Total(int girl)
    {
        return girl == 1 ? Find<girl1>("Girl1").totalp : Find<girl2>("Girl2").totalp;
    }

    [Theory]
    [InlineData(1, "Dress1_9", -4.25f)]
    [InlineData(2, "Dress2_4", 4.25f)]
    public void FireworksStayLeftOnlyWhenGirl1ScoresStrictlyMore(int first, string dress, float x)
    {
        // Girl 1 first: dress 9 lifts her to 75 over 66, fireworks left; girl 2 first: girl 1
        // keeps 64, fireworks right.
        ToGame(first);
        Do("tap " + dress, "send Girl" + first + " DoneChange", "wait 3.6", "send Girl" + (3 - first) + " DoneChange", "wait 8.6");
        Assert.True(Shows("fireworks"));
        Assert.Equal(x, Position("fireworks").x);
    }

    [Fact]
    public void AnInterstitialIsShownAtMostOncePerMinuteAndReinitialisedASecondLater()
    {
        ToMenu(true);
        Printed();
        // From the first request: shown by 0.95, set up again by 1.05, refused at 59.95, shown at
        // 60.05.
        Do("send SDKManager AdShowRequest_Unity Ad", "wait 0.95");
        Assert.Contains("ShowInterAD", Printed());
        Do("wait 0.1");
        Assert.Contains("InitInterAD", Printed());
        Do("wait 58.9", "send SDKManager AdShowRequest_Unity Ad");
        Assert.DoesNotContain("ShowInterAD", Printed());
        Do("wait 0.1", "send SDKManager AdShowRequest_Unity Ad");
        Assert.Contains("ShowInterAD", Printed());
    }

    [Fact]
    public void OnAdCloseCopiesRewardIdsOneToSevenIntoOffClickAd()
    {
        ToMenu();
        for (int id = 1; id <= 8; id++)
        {
            Time.timeScale = 0.5f;
            PlayerPrefs.SetInt("ID", id);
            Do("send SDKManager onAdClose ad");
            // Id 8 leaves the 7 from the pass before; only id 1 restores time scale 1.
            Assert.Equal(id < 8 ? id : 7, PlayerPrefs.GetInt("OffClickAd"));
            Assert.Equal(id == 1 ? 1 : 0.5f, Time.timeScale);
        }
    }
}
